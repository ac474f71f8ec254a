// The example: does Unity's part for the game's scripts on the engine's stand-in in stubs/. It builds what the
// scenes and prefabs would hold (art is blank placeholders), loads MainMenu, then runs the commands it reads
// from standard input, one a line (see the README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Runs start once, then treats each line of standard input as a command until input ends. A
	/// command that throws prints an error line and the loop goes on to the next line.
	/// </summary>
	public static void Main(){
		start();
		for(string line = Console.ReadLine(); line != null; line = Console.ReadLine()){
			try{
				command(line);
			}catch(Exception e){
				// Failures inside methods called by reflection arrive wrapped in a
				// TargetInvocationException, so the inner exception's message is shown when there
				// is one.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// A new game: nothing saved, UFE's roster, the prefabs, and the scene MainMenu.
	public static void start(){
		// Clearing matters when start runs again. Every object is destroyed, including the
		// DontDestroyOnLoad music, and a destroyed object compares equal to null. So a static
		// instance such as BackgroundMusicController's lets the next copy take over.
		Scene.clear();
		// With nothing saved, getters such as GameConstants.getCoins and getHealth fall back to
		// their defaults.
		PlayerPrefs.DeleteAll();
		UFE.config.characters = new CharacterInfoEditor.CharacterInfo[22];
		// The roster and prefabs are made inside Scene.build so no script on them wakes while they
		// are put together. Resources.add then moves each prefab out of the scene, so the wake
		// pass at the end of build skips them.
		Scene.build(() => {
			for(int i = 0; i < 22; i++){
				CharacterInfoEditor.CharacterInfo character = new CharacterInfoEditor.CharacterInfo();
				character.characterName = "Fighter" + i;
				// Each character's prefab is registered under "Characters/" plus its name, so
				// "Fighter5" is at roster index 5.
				character.characterPrefab = prefab("Characters/" + character.characterName, new GameObject(character.characterName));
				character.lifePoints = 1000;
				character.maxGaugePoints = 500;
				UFE.config.characters[i] = character;
			}
			prefabs();
		});
		load("MainMenu");
	}

	public static void load(string scene){
		// Only these two scene names are known; any other throws, and Main prints it as an error
		// line.
		Action build = scene == "MainMenu" ? mainMenu : scene == "Football_Match" ? (Action)footballMatch : null;
		if(build == null) throw new ArgumentException("no scene " + scene);
		Scene.load(scene, build);
	}

	public static void command(string line){
		// Splits into at most three words: an object, type or keyword; a method or member; and the
		// rest kept whole as the value. For example "Foo m a b" gives the value "a b".
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		string value = words.Length > 2 ? words[2] : null;
		// The keywords are checked first, then an active scene object of that name, and only then
		// a type of that name.
		GameObject target = GameObject.Find(words[0]);
		if(words[0] == "load"){
			load(words[1]);
		}else if(words[0] == "spawn"){
			// Resources.Load gives null for an unregistered path, and the copy then fails with an
			// error line.
			Object.Instantiate(Resources.Load(words[1]));
		}else if(words[0] == "wait"){
			// The value is seconds of game time. For example "wait 1" runs ceil(1 / 0.02 − 0.001)
			// = 50 frames.
			Scene.run(float.Parse(words[1], CultureInfo.InvariantCulture));
		}else if(target != null){
			// Calls the named parameterless method on each script of that object; any further
			// words are ignored.
			target.SendMessage(words[1]);
		}else{
			// The name is tried as written in the assembly that holds UFE, then with
			// "UnityEngine." in front, so "PlayerPrefs" reaches UnityEngine.PlayerPrefs.
			Type type = typeof(UFE).Assembly.GetType(words[0]) ?? typeof(UFE).Assembly.GetType("UnityEngine." + words[0]);
			if(type == null) throw new ArgumentException("no object or type " + words[0]);
			staticMember(type, words[1], value);
		}
	}

	// Calls a static method and prints what it returns, sets or prints a static field, or adds a handler to
	// an event that prints when it is raised.
	static void staticMember(Type type, string name, string value){
		// Takes the first member of that name that reflection returns; a name with no member
		// throws InvalidOperationException.
		MemberInfo member = type.GetMember(name).First();
		if(member is FieldInfo){
			FieldInfo field = (FieldInfo)member;
			// With a value the field is set before it is printed. For example "GameConstants
			// MapLevelNo 3" prints "GameConstants.MapLevelNo = 3".
			if(value != null) field.SetValue(null, convert(value, field.FieldType));
			Console.WriteLine(type.Name + "." + name + " = " + show(field.GetValue(null)));
		}else if(member is MethodInfo){
			MethodInfo method = (MethodInfo)member;
			// Values are split on spaces and matched to parameters by position. For example
			// "GameConstants setHealth 2 700" calls setHealth(2, 700). Fewer values than
			// parameters throws; extra ones are ignored.
			string[] values = value == null ? new string[0] : value.Split(' ');
			object result = method.Invoke(null, method.GetParameters().Select((p, i) => convert(values[i], p.ParameterType)).ToArray());
			if(method.ReturnType != typeof(void)) Console.WriteLine(type.Name + "." + name + " = " + show(result));
		}else{
			EventInfo e = (EventInfo)member;
			// Any other member is taken as an event, and the handler is the parameterless raised
			// method. CreateDelegate therefore only binds for event types whose delegate takes no
			// arguments.
			e.AddEventHandler(null, Delegate.CreateDelegate(e.EventHandlerType, typeof(Program).GetMethod("raised", BindingFlags.NonPublic | BindingFlags.Static)));
		}
	}

	static void raised(){
		Console.WriteLine("event raised");
	}

	static object convert(string value, Type type){
		// Enums parse by member name, such as "KnockoutMode". All else goes through Convert with
		// the invariant culture, so "0.5" always reads with a decimal point.
		return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static string show(object value){
		// A collection prints its items joined by ", ", so the team array shows as "Brazil,
		// Germany, …". A string or any other value prints as itself, and null prints as empty.
		return value is IEnumerable && !(value is string) ? string.Join(", ", ((IEnumerable)value).Cast<object>()) : "" + value;
	}

	static GameObject prefab(string path, GameObject root){
		// Registering takes the object and its current children out of the scene. Children added
		// afterwards would stay in the scene, so every part must be made first.
		Resources.add(path, root);
		return root;
	}

	/// <summary>
	/// Objects start at the scene root unless given a parent. The tag matters because scripts look
	/// objects up by tag, as UFEBridgeScript does with "MainCamera".
	/// </summary>
	static GameObject make(string name, GameObject parent = null, string tag = "Untagged"){
		GameObject g = new GameObject(name);
		g.tag = tag;
		if(parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static GameObject point(string name, GameObject parent, float x, float y, float z){
		GameObject g = make(name, parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject[] points(string name, GameObject parent, float x, float z){
		// Ten points in a row, 3 apart along x at height 0. For example points("Walk1_", g, -30,
		// -40) gives Walk1_0 at x −30 through Walk1_9 at x −3, all at z −40.
		return Enumerable.Range(0, 10).Select(i => point(name + i, parent, x + 3 * i, 0, z)).ToArray();
	}

	/// <summary>
	/// Each component gets its own child object named after it, and a Text or Slider prints its
	/// value under that name.
	/// </summary>
	static T part<T>(string name, GameObject parent) where T : Component, new() {
		return make(name, parent).AddComponent<T>();
	}

	static AudioClip clip(string name){
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	static AudioSource source(string name, GameObject parent){
		AudioSource s = part<AudioSource>(name, parent);
		s.clip = clip(name);
		return s;
	}

	static void mainMenu(){
		// The camera must be made before UFEBridgeScript, whose Awake finds it by the MainCamera
		// tag. Inside Scene.build everything wakes only after the whole scene exists, in creation
		// order.
		make("Main Camera", null, "MainCamera").AddComponent<Camera>().gameObject.AddComponent<CutSceneCamera>();
		make("UI", null, "UI").AddComponent<AdController>();
		GameObject header = make("Header", null, "Header");
		header.AddComponent<HeaderMenuListener>().coinsText = part<Text>("Coins", header);
		make("UFEBridge").AddComponent<UFEBridgeScript>().HeaderMenu = header;
		music();
		slidingMenu();
		make("StoreButton").AddComponent<OpenUrlOnButtonClick>().androidURL = "com.example.app";
		GameObject menu = make("VersusMenu");
		VersusMenuListener versus = menu.AddComponent<VersusMenuListener>();
		versus.player1Name = part<Text>("Player1Name", menu);
		versus.player2Name = part<Text>("Player2Name", menu);
		versus.instructionText = part<Text>("Instruction", menu);
		versus.instruction = versus.instructionText.gameObject;
		versus.ownhealth = part<Slider>("OwnHealth", menu);
		versus.enemyHealth = part<Slider>("EnemyHealth", menu);
		versus.ownGauge = part<Slider>("OwnGauge", menu);
		versus.enemyGauge = part<Slider>("EnemyGauge", menu);
	}

	static void footballMatch(){
		make("Joystick", null, "MobileJoystick");
		// Music is built again here. If the MainMenu copy survived through DontDestroyOnLoad, this
		// copy's Awake destroys its own object.
		slidingMenu();
		music();
		GameObject effects = make("SoundEffects");
		// The object's own AudioSource is the one GetComponent finds on it; the named sources
		// below sit on separate child objects.
		effects.AddComponent<AudioSource>();
		SoundEffectManager sounds = effects.AddComponent<SoundEffectManager>();
		sounds.crowdSoundBG = source("CrowdLoop", effects);
		sounds.crowdCheeringVictory = source("VictoryCheer", effects);
		sounds.heartBeatSound = source("HeartBeat", effects);
		sounds.deathSoundClip = new AudioClip[]{clip("Death1"), clip("Death2")};
		sounds.bellSoundClip = clip("Bell");
		make("TournamentManager").AddComponent<TorunametManagerScript>();
	}

	static void music(){
		GameObject g = make("Music");
		g.AddComponent<AudioSource>();
		BackgroundMusicController music = g.AddComponent<BackgroundMusicController>();
		music.BMSound = clip("MenuMusic");
		music.CrowedSound = clip("CrowdMusic");
	}

	static void slidingMenu(){
		GameObject g = make("SlidingMenu");
		MoreGamesSlidingMenuManager menu = g.AddComponent<MoreGamesSlidingMenuManager>();
		menu.slidingBackground = make("Panel", g);
		menu.transparentBackgroudImage = make("Backdrop", g);
		menu.facebookButton = make("FacebookButton", menu.slidingBackground);
		menu.rateUsButton = make("RateUsButton", menu.slidingBackground);
	}

	/// <summary>
	/// Builds the objects that are only used as copies through Resources.Load. Each is registered
	/// only after all its parts exist.
	/// </summary>
	static void prefabs(){
		GameObject warmUp = make("WarmUpPlayersMenu");
		WarmUpPlayersMenuListener w = warmUp.AddComponent<WarmUpPlayersMenuListener>();
		w.warmupCamera = part<Camera>("WarmupCamera", warmUp);
		w.PlayerNewPosition = points("Walk1_", warmUp, -30, -40);
		w.PlayerNewPosition2 = points("Walk2_", warmUp, 0, -40);
		// Team1 and Team2 get ten empty slots each, as many as each row of walk and stand points.
		w.Team1 = new GameObject[10];
		w.Team2 = new GameObject[10];
		w.Player1StandPose = points("Stand1_", warmUp, -30, 20);
		w.Player2StandPose = points("Stand2_", warmUp, 0, 20);
		w.Player1LocationOrg = point("Player1Start", warmUp, -10, 0, -40);
		w.Player2LocationOrg = point("Player2Start", warmUp, 10, 0, -40);
		w.target = point("Target", warmUp, 10, 0, 30).transform;
		w.target1 = point("Target1", warmUp, 10, 0, 0).transform;
		w.target2 = point("Target2", warmUp, -10, 0, 0).transform;
		w.target3 = point("Target3", warmUp, -10, 0, 30).transform;
		w.player1StandOrg = point("Player1Stand", warmUp, -10, 0, 20);
		w.player2StandOrg = point("Player2Stand", warmUp, 10, 0, 20);
		w.startMarker = point("StartMarker", warmUp, 0, 10, -60).transform;
		w.endMarker = point("EndMarker", warmUp, 0, 10, -20).transform;
		w.speed = 2;
		prefab("SubMenus/WarmUpPlayersMenu", warmUp);

		GameObject coins = make("CoinsAlertDialog");
		coins.AddComponent<CoinsAlertDialog>().descriptionLabel = part<Text>("CoinsDescription", coins);
		prefab("SubMenus/CoinsAlertDialog", coins);

		GameObject alert = make("AlertDialog");
		AlertDialogManager dialog = alert.AddComponent<AlertDialogManager>();
		dialog.descriptionLabel = part<Text>("Description", alert);
		dialog.closeButton = make("CloseButton", alert);
		dialog.alertBoxBody = make("Body", alert);
		prefab("SubMenus/AlertDialog", alert);

		// The rest are bare placeholders, each named after the part of the path after the first
		// '/'. For example "Patch/Stage1" gives an object "Stage1".
		foreach(string path in new string[]{"SubMenus/MainMenu", "SubMenus/KnockoutModeMenu", "SubMenus/MapModeMenu", "Patch/Stage1", "Patch/Stage2", "Patch/Stage3"}){
			prefab(path, make(path.Substring(path.IndexOf('/') + 1)));
		}
	}
}
