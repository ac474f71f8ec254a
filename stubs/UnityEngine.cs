// Stand-in for the Unity engine (UnityEngine), not Unity: plain C# objects with only the members that the
// game's scripts call, and Scene and Resources.add, Unity's own part for the example and the tests (load a
// scene, register a prefab, run frames). What a player would see or hear change is printed, a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		static bool dead(Object o){ return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b){ return dead(a) ? dead(b) : (object)a == (object)b; }
		public static bool operator !=(Object a, Object b){ return !(a == b); }

		/// <summary>
		/// Takes effect at once here: the object is gone and already compares equal to null when
		/// Destroy returns. Unity instead delays the actual destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object o){
			if(dead(o)) return;
			if(o is Component){
				((Component)o).gameObject.comps.Remove((Component)o);
				((Component)o).kill();
				return;
			}
			Console.WriteLine("destroyed " + o.name);
			((GameObject)o).destroy();
		}

		/// <summary>
		/// Only a GameObject can be copied here; anything else fails on the cast, and a null
		/// original gives a NullReferenceException. Unity also copies a component or any other
		/// Object, and throws an ArgumentException for a null original.
		/// </summary>
		public static Object Instantiate(Object original){
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.localPosition, t.localRotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).clone(map);
			copy.transform.p = null;
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			// References inside the copied hierarchy point at the copies.
			foreach(Object o in map.Values.Where(v => v is MonoBehaviour)){
				foreach(FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)){
					object v = f.GetValue(o);
					if(v is Object[]){
						Object[] a = (Object[])((Object[])v).Clone();
						for(int i = 0; i < a.Length; i++){
							if((object)a[i] != null && map.ContainsKey(a[i])) a[i] = map[a[i]];
						}
						f.SetValue(o, a);
					}else if(v is Object && map.ContainsKey((Object)v)){
						f.SetValue(o, map[(Object)v]);
					}
				}
			}
			Console.WriteLine("created " + copy.name);
			copy.wake();
			return copy;
		}

		public static void DontDestroyOnLoad(Object o){
			((GameObject)o).keep = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> comps = new List<Component>();
		internal bool active = true, prefab, keep;

		public GameObject(string name){
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			comps.Add(transform);
			Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.p == null || transform.p.gameObject.activeInHierarchy); } }
		internal bool live { get { return !destroyed && !prefab && !Scene.building && activeInHierarchy; } }

		public void SetActive(bool value){
			if(destroyed || active == value) return;
			active = value;
			Console.WriteLine(name + (value ? " shown" : " hidden"));
			wake();
		}

		public T GetComponent<T>() where T : Component {
			return comps.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			comps.Add(c);
			// Awake waits here while a scene is being built or the object is not live. Unity runs
			// Awake inside AddComponent whenever the object is active.
			if(live) c.awake();
			return c;
		}

		/// <summary>
		/// Any tag is accepted here, and an unknown one just gives null. Unity throws a
		/// UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag){
			return Scene.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject Find(string name){
			return Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		// Calls the method on every script of this object, public or private.
		public void SendMessage(string method){
			// A message that no script receives throws here. Unity's default only logs an error
			// and carries on.
			if(comps.OfType<MonoBehaviour>().Count(b => b.call(method)) == 0){
				throw new MissingMethodException(name + " has no " + method);
			}
		}

		internal void wake(){
			if(!live) return;
			foreach(Component c in comps.ToArray()) c.awake();
			foreach(Transform t in transform.kids.ToArray()) t.gameObject.wake();
		}

		internal void destroy(){
			foreach(Transform t in transform.kids.ToArray()) t.gameObject.destroy();
			destroyed = true;
			Scene.objects.Remove(this);
			foreach(Component c in comps.ToArray()) c.kill();
		}

		internal void makePrefab(){
			prefab = true;
			Scene.objects.Remove(this);
			foreach(Transform t in transform.kids) t.gameObject.makePrefab();
		}

		internal GameObject clone(Dictionary<Object, Object> map){
			GameObject g = (GameObject)MemberwiseClone();
			map[this] = g;
			g.prefab = g.keep = false;
			g.comps = comps.Select(c => c.clone(g, map)).ToList();
			g.transform = (Transform)map[transform];
			g.transform.kids = new List<Transform>();
			foreach(Transform t in transform.kids){
				Transform k = t.gameObject.clone(map).transform;
				k.p = g.transform;
				g.transform.kids.Add(k);
			}
			Scene.objects.Add(g);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual void awake(){}
		internal virtual void kill(){ destroyed = true; }

		internal virtual Component clone(GameObject g, Dictionary<Object, Object> map){
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			map[this] = c;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoke, started;

		internal bool alive { get { return awoke && enabled && !destroyed && gameObject.live; } }

		internal override void awake(){
			if(awoke) return;
			awoke = true;
			call("Awake");
		}

		internal override void kill(){
			base.kill();
			if(awoke) call("OnDestroy");
		}

		internal override Component clone(GameObject g, Dictionary<Object, Object> map){
			MonoBehaviour b = (MonoBehaviour)base.clone(g, map);
			b.awoke = b.started = false;
			return b;
		}

		// Runs one of the script's methods by its exact name, as Unity does; an error is printed, not thrown.
		internal bool call(string method){
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if(m == null) return false;
			try{
				m.Invoke(this, null);
			}catch(TargetInvocationException e){
				Console.WriteLine("error: " + e.InnerException);
			}
			return true;
		}

		public void StartCoroutine(IEnumerator routine){
			Scene.resume(this, routine);
		}

		public void Invoke(string method, float time){
			StartCoroutine(invokeLater(method, time));
		}

		IEnumerator invokeLater(string method, float time){
			yield return new WaitForSeconds(time);
			call(method);
		}
	}

	public class Transform : Component {
		internal List<Transform> kids = new List<Transform>();
		internal Transform p;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return p; }
			// Setting the parent here keeps localPosition and localRotation, so the world position
			// can change. Unity's parent setter keeps the world position and rotation instead.
			set {
				if(p != null) p.kids.Remove(this);
				p = value;
				if(p != null) p.kids.Add(this);
			}
		}
		public Transform root { get { return p == null ? this : p.root; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index){ return kids[index]; }

		public Quaternion rotation {
			get { return p == null ? localRotation : p.rotation * localRotation; }
			set { localRotation = p == null ? value : p.rotation.inverse * value; }
		}
		public Vector3 position {
			get { return p == null ? localPosition : p.position + p.rotation * localPosition; }
			set { localPosition = p == null ? value : p.rotation.inverse * (value - p.position); }
		}

		public void Translate(Vector3 move){ position = position + rotation * move; }
		public void Translate(float x, float y, float z){ Translate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z){ localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target){
			Vector3 d = target.position - position;
			rotation = Quaternion.Euler(-deg(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), deg(Math.Atan2(d.x, d.z)), 0);
		}

		static float deg(double radians){ return (float)(radians * 180 / Math.PI); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k){ return new Vector3(a.x * k, a.y * k, a.z * k); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance){
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistance ? target : current + d * (maxDistance / length);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		// Degrees about z, then x, then y, as Unity turns them.
		public static Quaternion Euler(float x, float y, float z){
			return about(0, 1, 0, y) * about(1, 0, 0, x) * about(0, 0, 1, z);
		}

		static Quaternion about(float ax, float ay, float az, float degrees){
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.inverse;
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
	}

	public class Animator : Behaviour {
		public void Play(string state){ Console.WriteLine(name + ": animation " + state); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play(){ Console.WriteLine(name + ": play " + clip?.name); }
		public void Stop(){ Console.WriteLine(name + ": stop " + clip?.name); }
		public void PlayOneShot(AudioClip oneShot){ Console.WriteLine(name + ": play " + oneShot.name); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static void OpenURL(string url){ Console.WriteLine("open " + url); }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, unscaledDeltaTime, time;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max){ return random.Next(min, max); }
	}

	// Saved values, kept in memory.
	public static class PlayerPrefs {
		static Dictionary<string, object> saved = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue){ return saved.ContainsKey(key) ? (int)saved[key] : defaultValue; }
		public static void SetInt(string key, int value){ saved[key] = value; }
		public static string GetString(string key, string defaultValue){ return saved.ContainsKey(key) ? (string)saved[key] : defaultValue; }
		public static void DeleteAll(){ saved.Clear(); }
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static Object Load(string path){ return prefabs.ContainsKey(path) ? prefabs[path] : null; }

		// A prefab is not in the scene and runs nothing; its copies do.
		public static void add(string path, GameObject prefab){
			prefabs[path] = prefab;
			prefab.makePrefab();
		}
	}

	// Unity's own part: the objects of the scene, its loading and its frames.
	public static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static List<Tuple<MonoBehaviour, float, IEnumerator>> waiting = new List<Tuple<MonoBehaviour, float, IEnumerator>>();

		// Objects made by build wake once all of them are there, in the order they were made.
		public static void build(Action make){
			building = true;
			make();
			building = false;
			foreach(GameObject g in objects.ToArray()) g.wake();
		}

		// Destroys all but the DontDestroyOnLoad objects, then builds the scene.
		public static void load(string name, Action make){
			foreach(GameObject g in objects.ToArray()){
				if(g.transform.p == null && !g.keep) g.destroy();
			}
			Application.loadedLevelName = name;
			build(make);
		}

		// Destroys every object and every waiting routine and starts game time again.
		public static void clear(){
			foreach(GameObject g in objects.ToArray()) g.destroy();
			waiting.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Runs frames for a span of game time at a fixed step: Start before the first Update, then the
		// routines whose wait is over.
		public static void run(float seconds, float step = 0.02f){
			for(int frame = (int)Math.Ceiling(seconds / step - 0.001); frame > 0; frame--){
				Time.unscaledDeltaTime = step;
				Time.deltaTime = step * Time.timeScale;
				Time.time += Time.deltaTime;
				MonoBehaviour[] scripts = objects.ToArray().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
				foreach(MonoBehaviour b in scripts.Where(b => b.alive && !b.started)){
					b.started = true;
					b.call("Start");
				}
				foreach(MonoBehaviour b in scripts){
					if(b.alive && b.started) b.call("Update");
				}
				foreach(Tuple<MonoBehaviour, float, IEnumerator> w in waiting.ToArray()){
					if(w.Item2 > Time.time) continue;
					waiting.Remove(w);
					if(!w.Item1.destroyed) resume(w.Item1, w.Item3);
				}
			}
		}

		internal static void resume(MonoBehaviour owner, IEnumerator routine){
			try{
				if(!routine.MoveNext()) return;
			}catch(Exception e){
				Console.WriteLine("error: " + e);
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add(Tuple.Create(owner, Time.time + (wait == null ? 0 : wait.seconds), routine));
		}
	}
}
