/*
 * Tests the game by driving it the way a player would: the constructor resets the static settings
 * that tests change, starts a new game, and sends all console output into a buffer. Each test then
 * feeds text commands through Program.command, waits in simulated seconds, and checks scene
 * objects, static fields and printed lines. The scripts share static state, so the tests run one
 * at a time. Each test therefore starts from the defaults set here rather than from whatever the
 * previous test left.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new game in the example and drives it with the example's own commands.
public class JobTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets its own empty buffer of
	/// printed text.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Puts back the static settings that some tests change, then restarts the game so it begins
	/// from these values: versus mode, no tournament, map level 0, no close button on alerts, no
	/// banner in matches.
	/// </summary>
	public JobTests(){
		Console.SetOut(output);
		UFE.gameMode = GameMode.VersusMode;
		ControllerScript.isTorunament = false;
		GameConstants.MapLevelNo = 0;
		AlertDialogManager.enableCloseButton = false;
		AdConstants.shouldBannerShowInMatch = 0;
		Program.start();
	}

	// Runs the commands and returns what they print, which must hold no error.
	string run(params string[] commands){
		// Marks where this call's output begins. If 120 characters were already printed,
		// Substring(120) returns only what these commands print.
		int from = output.GetStringBuilder().Length;
		foreach(string c in commands) Program.command(c);
		string printed = output.ToString().Substring(from);
		// A command that fails prints "error:", so this fails the test even when the caller
		// ignores the returned text.
		Assert.DoesNotContain("error:", printed);
		return printed;
	}

	/// <summary>
	/// Expects the object to exist; use gone to check that an object is absent.
	/// </summary>
	static T find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool gone(string name){
		return GameObject.Find(name) == null;
	}

	// --- the jobs ---

	[Fact]
	public void alertDialogShowsTheTextPopsInAndOkRunsTheConfirmAction(){
		// The counter is local, so handlers added by other tests never change this count.
		int confirmed = 0;
		AlertDialogManager.AlertDialogConfirmButtonClicked += () => confirmed++;
		// The text is set before spawning so the new dialog shows it. No close button appears
		// because the constructor turned it off.
		run("AlertDialogManager descriptionText Quit?", "spawn SubMenus/AlertDialog");
		Assert.Equal("Quit?", find<Text>("Description").text);
		Assert.True(gone("CloseButton"));
		// The body pops in: its x scale is 0 right after spawning and 1 after one simulated
		// second.
		Assert.Equal(0, GameObject.Find("Body").transform.localScale.x);
		run("wait 1");
		Assert.Equal(1, GameObject.Find("Body").transform.localScale.x);
		run("AlertDialog okButtonClicked");
		Assert.Equal(1, confirmed);
		Assert.True(gone("AlertDialog"));
	}

	[Fact]
	public void tournamentRulesGiveTitlesSkillLevelsAndFourOpponents(){
		// Match numbers 0 to 3 give the four round titles in order.
		Assert.Equal(new[]{"Qualifying", "First Round", "Semi Final", "Final"}, Enumerable.Range(0, 4).Select(GameModeManager.tournamentMatchTitle));
		Assert.InRange(int.Parse(GameModeManager.tournamentTeamsSkillLevelPercentage(2).TrimEnd('%')), 80, 88);
		// The team draw is random, so it is repeated. Each draw must give four different teams
		// without team1, and the reset must clear both the list and the match number.
		for(int draw = 0; draw < 20; draw++){
			GameModeManager.tournamentMatchNumber = 3;
			GameModeManager.tournamentRandomTeamSelection();
			string[] opponents = GameModeManager.tornamentPlayingTeams.Cast<string>().ToArray();
			Assert.Equal(4, opponents.Distinct().Count());
			Assert.DoesNotContain(ControllerScript.team1, opponents);
			GameModeManager.tournamentQuitAndResetStaticVariables();
			Assert.Empty(GameModeManager.tornamentPlayingTeams);
			Assert.Equal(0, GameModeManager.tournamentMatchNumber);
		}
	}

	[Fact]
	public void slidingMenuOpensWithTimePausedAndClosesAgain(){
		MoreGamesSlidingMenuManager menu = find<MoreGamesSlidingMenuManager>("SlidingMenu");
		Assert.False(menu.facebookButton.activeSelf);
		run("SlidingMenu knobArrowButtonClicked");
		// Opening the menu sets timeScale to 0, yet the background still slides during the wait,
		// so the slide cannot depend on scaled time.
		Assert.Equal(0, Time.timeScale);
		Assert.False(menu.rateUsButton.activeSelf);
		run("wait 1");
		Assert.Equal(28.18f, menu.slidingBackground.transform.localPosition.x, 3);
		Assert.True(menu.facebookButton.activeSelf && menu.rateUsButton.activeSelf);
		// Rating prints an open command for the store page and stores UserRatedApp as 1.
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.app", run("SlidingMenu rateusButtonClicked"));
		Assert.Equal(1, PlayerPrefs.GetInt("UserRatedApp", 0));
		// A second knob click closes the menu, sets time back to 1 and hides both buttons.
		run("SlidingMenu knobArrowButtonClicked");
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.facebookButton.activeSelf || menu.rateUsButton.activeSelf);
	}

	[Fact]
	public void storeButtonOpensTheStorePageOfItsAppId(){
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.app", run("StoreButton OnClick"));
	}

	[Fact]
	public void matchSoundsStopTheMenuMusicAndPlay(){
		// The short wait gives the match scene its first frames, in which it stops the menu music
		// and starts the crowd loop.
		string printed = run("load Football_Match", "wait 0.1");
		Assert.Contains("Music: stop MenuMusic", printed);
		Assert.Contains("CrowdLoop: play CrowdLoop", printed);
		Assert.Same(find<SoundEffectManager>("SoundEffects"), SoundEffectManager.instance);
		Assert.Contains("SoundEffects: play Bell", run("SoundEffects playBellSoundClip"));
		Assert.Contains("VictoryCheer: play", run("SoundEffects playCrowdCheeringVictory"));
		Assert.Contains("HeartBeat: play", run("SoundEffects playHeartBeatSound"));
		Assert.Contains("HeartBeat: stop", run("SoundEffects stopHeartBeatSound"));
		printed = run("SoundEffects playPlayerDeathSound");
		Assert.Contains("VictoryCheer: play", printed);
		// The death clip is Death1 or Death2, so the test matches either one.
		Assert.Matches("SoundEffects: play Death[12]", printed);
	}

	[Fact]
	public void tournamentManagerDrawsAnOpponentOtherThanTeam1AndStays(){
		for(int draw = 0; draw < 10; draw++){
			// The game is restarted for each draw so each match load picks a new random opponent.
			// team2 indexes getArrayOfTeams and must not be team1's entry.
			Program.start();
			run("ControllerScript isTorunament true", "load Football_Match");
			Assert.InRange(ControllerScript.team2, 0, 8);
			Assert.NotEqual(ControllerScript.team1, ControllerScript.getArrayOfTeams()[ControllerScript.team2]);
		}
		TorunametManagerScript manager = TorunametManagerScript.instance;
		// Loading the match again keeps the same manager instance and object.
		run("load Football_Match");
		Assert.Same(manager, TorunametManagerScript.instance);
		Assert.Same(manager.gameObject, GameObject.Find("TournamentManager"));
	}

	[Fact]
	public void versusMenuOpensWithBothPlayersBarsAndMusic(){
		// The bars are value over cap: health 2500/5000 = 0.5 and stamina 1000/2000 = 0.5. The
		// enemy has 1000/5000 = 0.2 and 500/2000 = 0.25.
		string printed = run("PlayerPrefs SetInt Health13 2500", "PlayerPrefs SetInt Stamina13 1000", "load MainMenu");
		Assert.Equal("Player", find<Text>("Player1Name").text);
		Assert.Equal("Fighter1", find<Text>("Player2Name").text);
		Assert.Equal("VERSUS MENU", find<Text>("Instruction").text);
		Assert.Same(UFE.config.characters[13], UFE.config.player1Character);
		Assert.Equal("Fighter13", GameObject.FindGameObjectWithTag("Player1").name);
		Assert.Equal("Fighter1", GameObject.FindGameObjectWithTag("Player2").name);
		Assert.Equal(new[]{0.5f, 0.5f, 0.2f, 0.25f}, new[]{"OwnHealth", "OwnGauge", "EnemyHealth", "EnemyGauge"}.Select(s => find<Slider>(s).value));
		Assert.Contains("Music: play MenuMusic", printed);
	}

	[Fact]
	public void versusMenuGoesBackByModeOnToTheWarmUpAndChangesTheEnemy(){
		// The enemy index starts at 1. Up gives 2, then down twice gives 0.
		run("VersusMenu changeEnemyIndexUp");
		Assert.Equal("Fighter2", find<Text>("Player2Name").text);
		Assert.Equal("Fighter2", GameObject.FindGameObjectWithTag("Player2").name);
		run("VersusMenu changeEnemyIndexDown", "VersusMenu changeEnemyIndexDown");
		Assert.Equal("Fighter0", find<Text>("Player2Name").text);
		// Back returns to the menu that matches the current mode and removes both fighters.
		foreach(string[] back in new[]{new[]{"VersusMode", "MainMenu"}, new[]{"KnockoutMode", "KnockoutModeMenu"}, new[]{"MapMode", "MapModeMenu"}}){
			run("UFE gameMode " + back[0], "load MainMenu", "VersusMenu backButtonClicked");
			Assert.False(gone(back[1]));
			Assert.True(gone("VersusMenu"));
			Assert.Null(GameObject.FindGameObjectWithTag("Player1") ?? GameObject.FindGameObjectWithTag("Player2"));
		}
		run("load MainMenu", "VersusMenu nextMatchButtonClicked");
		Assert.False(gone("WarmUpPlayersMenu"));
		Assert.True(gone("VersusMenu"));
	}

	[Fact]
	public void shopSellsHealthAndPowerForCoins(){
		// Health costs 50 coins and adds 100, so 1000 becomes 1100 and the bar reads 1100/5000 =
		// 0.22. Power costs 100 and adds 20, so 500 becomes 520 and the bar reads 520/2000 = 0.26.
		run("GameConstants updateCoins 500", "VersusMenu addHealth");
		Assert.Equal(new[]{450, 1100}, new[]{GameConstants.getCoins(), GameConstants.getHealth(13)});
		Assert.Equal("450", find<Text>("Coins").text);
		Assert.Equal(0.22f, find<Slider>("OwnHealth").value, 3);
		run("VersusMenu addPower");
		Assert.Equal(new[]{350, 520}, new[]{GameConstants.getCoins(), GameConstants.getStamina(13)});
		Assert.Equal("350", find<Text>("Coins").text);
		Assert.Equal(0.26f, find<Slider>("OwnGauge").value, 3);
	}

	[Fact]
	public void warmUpPlaysTheCutsceneThenStartsTheFight(){
		// The timeline: the warm-up starts within 0.1 s, then the fighters walk and turn, warm-up
		// animation 5 plays after about 14 s, and the fight starts by about 31 s.
		string printed = run("VersusMenu nextMatchButtonClicked", "wait 0.1");
		Assert.False(UFEBridgeScript.instance.HeaderMenu.activeSelf);
		Assert.Contains("Music: stop MenuMusic", printed);
		Assert.Contains("Music: play CrowdMusic", printed);
		Assert.False(gone("Stage1"));
		WarmUpPlayersMenuListener warmUp = WarmUpPlayersMenuListener.Share;
		Assert.True(warmUp.warmupCamera.transform.localPosition.z > -80);
		Transform player1 = GameObject.FindGameObjectWithTag("Player1").transform;
		run("wait 1");
		Assert.True(warmUp.Team1.All(t => t.name == "Fighter13") && warmUp.Team2.All(t => t.name == "Fighter1"));
		float z = player1.position.z;
		Quaternion facing = player1.rotation;
		run("wait 6");
		Assert.True(player1.position.z > z);
		Assert.NotEqual(facing, player1.rotation);
		facing = player1.rotation;
		run("wait 5");
		Assert.NotEqual(facing, player1.rotation);
		Assert.Contains("Fighter13: animation WarmupAnimation5", run("wait 2"));
		Assert.Same(warmUp.player1StandOrg.transform, player1.parent);
		printed = run("wait 17");
		Assert.Matches("created Stage[123]", printed);
		// The banner stays up because the constructor set shouldBannerShowInMatch to 0.
		Assert.DoesNotContain("banner ad hidden", printed);
		Assert.Contains("ad state OnPlaying", printed);
		Assert.Contains("fight starts: Fighter13 vs Fighter1", printed);
		Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		Assert.Equal(new[]{25f, 10f, 500f}, new[]{camera.fieldOfView, camera.nearClipPlane, camera.farClipPlane});
		Assert.False(camera.GetComponent<CutSceneCamera>().enabled);
		Assert.True(gone("WarmUpPlayersMenu") && gone("Fighter13") && gone("Fighter1"));
	}

	// --- the rules the jobs rest on ---

	[Fact]
	public void enemyIndexAndLifeFollowTheMode(){
		// In versus mode, CurrentPlayer 20 gives enemy index 8. In map mode the enemy follows the
		// map level, 5 gives 5, and level 14 gives 8.
		run("PlayerPrefs SetInt CurrentPlayer 20", "load MainMenu");
		Assert.Equal(8, UFEBridgeScript.instance.enemyIndex);
		run("UFE gameMode MapMode", "GameConstants MapLevelNo 5", "load MainMenu");
		Assert.Equal(5, UFEBridgeScript.instance.enemyIndex);
		Assert.Equal(1600, UFE.config.characters[5].lifePoints);
		Assert.Null(find<Text>("Instruction").text);
		run("GameConstants MapLevelNo 14", "load MainMenu");
		Assert.Equal(8, UFEBridgeScript.instance.enemyIndex);
		run("UFE gameMode KnockoutMode", "PlayerPrefs SetInt KnockoutMatchNumber 2");
		UFEBridgeScript.instance.enemyIndex = 4;
		GameObject menu = GameObject.Find("VersusMenu");
		// Copying the menu and destroying the original makes the menu set itself up again, now in
		// knockout mode at match 2. The enemy index keeps the 4 set above, so the enemy has 1900
		// life, and 1900/5000 = 0.38.
		UnityEngine.Object.Instantiate(menu);
		UnityEngine.Object.Destroy(menu);
		Assert.Equal(4, UFEBridgeScript.instance.enemyIndex);
		Assert.Equal(1900, UFE.config.characters[4].lifePoints);
		Assert.Equal(0.38f, find<Slider>("EnemyHealth").value, 3);
	}

	[Fact]
	public void tooFewCoinsOpenTheCoinsAlertAndChangeNothing(){
		// With 30 coins, health (50) is 20 short and power (100) is 70 short. The alert shows the
		// shortfall, and coins, health, stamina and the bar all stay unchanged.
		run("GameConstants updateCoins 30", "VersusMenu addHealth", "wait 0.1");
		Assert.Equal("You need 20 more coins", find<Text>("CoinsDescription").text);
		run("CoinsAlertDialog closeButtonClicked", "VersusMenu addPower", "wait 0.1");
		Assert.Equal("You need 70 more coins", find<Text>("CoinsDescription").text);
		Assert.Equal(new[]{30, 1000, 500}, new[]{GameConstants.getCoins(), GameConstants.getHealth(13), GameConstants.getStamina(13)});
		Assert.Equal(0.2f, find<Slider>("OwnHealth").value);
	}

	[Fact]
	public void shopStopsAtTheCaps(){
		// The first health purchase takes 4950 to 5050. The second one and the power purchase at
		// 2000 are refused without an alert, so only 50 coins are spent.
		run("PlayerPrefs SetInt Health13 4950", "PlayerPrefs SetInt Stamina13 2000", "load MainMenu", "GameConstants updateCoins 500");
		run("VersusMenu addHealth", "VersusMenu addHealth", "VersusMenu addPower");
		Assert.Equal(new[]{450, 5050, 2000}, new[]{GameConstants.getCoins(), GameConstants.getHealth(13), GameConstants.getStamina(13)});
		Assert.True(gone("CoinsAlertDialog"));
	}

	[Fact]
	public void closeDropsTheConfirmActionWhileOkKeepsIt(){
		int confirmed = 0;
		AlertDialogManager.AlertDialogConfirmButtonClicked += () => confirmed++;
		// With the close button on, two OK clicks count twice. After the dialog is closed once, OK
		// no longer counts.
		run("AlertDialogManager enableCloseButton true", "spawn SubMenus/AlertDialog");
		Assert.False(gone("CloseButton"));
		run("AlertDialog okButtonClicked", "spawn SubMenus/AlertDialog", "AlertDialog okButtonClicked");
		Assert.Equal(2, confirmed);
		run("spawn SubMenus/AlertDialog", "AlertDialog closeButtonClicked", "spawn SubMenus/AlertDialog", "AlertDialog okButtonClicked");
		Assert.Equal(2, confirmed);
	}

	[Fact]
	public void slidingMenuHidesTheJoystickOnlyInFootballMatch(){
		// The menu is opened and closed once in the main menu, then tested in the match, where
		// opening it hides the joystick and closing it shows the joystick again.
		run("SlidingMenu knobArrowButtonClicked", "SlidingMenu knobArrowButtonClicked", "load Football_Match");
		GameObject joystick = GameObject.FindGameObjectWithTag("MobileJoystick");
		run("SlidingMenu knobArrowButtonClicked");
		Assert.False(joystick.activeSelf);
		run("SlidingMenu knobArrowButtonClicked");
		Assert.True(joystick.activeSelf);
	}

	[Fact]
	public void nothingPlaysWhenSoundIsOff(){
		// With SoundOn set to 0, no sound command prints a play line.
		string printed = run("PlayerPrefs SetInt SoundOn 0", "load Football_Match", "wait 0.1", "SoundEffects playBellSoundClip",
			"SoundEffects playCrowdCheeringVictory", "SoundEffects playHeartBeatSound", "SoundEffects playPlayerDeathSound");
		Assert.DoesNotContain(": play", printed);
	}

	[Fact]
	public void tournamentManagerRemovesItselfOutsideTournamentMode(){
		// Outside tournament mode, the manager removes its own object when the match loads.
		run("load Football_Match");
		Assert.True(gone("TournamentManager"));
	}

	[Fact]
	public void storyModeOpensTheStoryScreenAndTheBannerHidesWhenSet(){
		// In story mode, starting the match shows the story screen instead of a fight. Because
		// shouldBannerShowInMatch is set to 1, the banner is hidden.
		run("UFE gameMode StoryMode", "AdConstants shouldBannerShowInMatch 1", "VersusMenu nextMatchButtonClicked");
		string printed = run("wait 31");
		Assert.Contains("story mode opening screen starts", printed);
		Assert.DoesNotContain("fight starts", printed);
		Assert.Contains("banner ad hidden", printed);
	}
}
