// Stand-in for the Unity engine, which is not rebuilt here: objects, behaviours, coroutines,
// level loads, saved settings and the frame loop, just enough to run the game's scripts.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			System.Action<GameObject> contents;
			if (Resources.prefabs.TryGetValue (original.name, out contents)) {
				contents (clone);
			}
			return clone;
		}

		public static void Destroy (Object obj, float t = 0) {
			GameObject go = (GameObject) obj;
			go.destroyAt = Time.now + t;
			if (t <= 0) {
				go.Kill ();
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject) target).kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> live = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		internal double destroyAt = double.MaxValue;

		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			live.Add (this);
			transform = AddComponent<Transform> ();
		}

		// Hiding an object ends the coroutines of its behaviours, as in Unity.
		public void SetActive (bool value) {
			activeSelf = value;
			if (!value) {
				components.ForEach (c => (c as MonoBehaviour)?.routines.Clear ());
			}
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			(component as MonoBehaviour)?.Call ("Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return (T) components.Find (c => c is T);
		}

		// Calls the method on each of this object's behaviours that has it, as the host does for
		// OnTriggerEnter and OnCollisionEnter.
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ()) {
				(c as MonoBehaviour)?.Call (methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return live.Find (go => go.activeSelf && go.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return live.Find (go => go.activeSelf && go.tag == tag);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag (tag);
		}

		internal void Kill () {
			destroyed = true;
			components.ForEach (c => c.destroyed = true);
			live.Remove (this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;
		internal List<(string name, IEnumerator routine, double due)> routines = new List<(string, IEnumerator, double)> ();

		internal void Call (string method, params object[] args) {
			GetType ().GetMethod (method, Any)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs the named IEnumerator method up to its first yield; the frame loop resumes it once
		// the WaitForSeconds it yielded has passed.
		public void StartCoroutine (string methodName) {
			Step (methodName, (IEnumerator) GetType ().GetMethod (methodName, Any).Invoke (this, null));
		}

		public void StartCoroutine (IEnumerator routine) {
			Step (null, routine);
		}

		public void StopCoroutine (string methodName) {
			routines.RemoveAll (r => r.name == methodName);
		}

		void Step (string name, IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add ((name, routine, Time.now + ((WaitForSeconds) routine.Current).seconds));
			}
		}

		internal void Resume () {
			foreach (var r in routines.ToArray ()) {
				if (r.due <= Time.now && routines.Remove (r)) {
					Step (r.name, r.routine);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		internal static double now;

		public static float deltaTime { get; private set; }

		// Host: runs one frame of dt seconds. Start comes before a behaviour's first update;
		// coroutines end when their object is hidden or destroyed.
		public static void RunFrame (float dt) {
			deltaTime = dt;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				b.Call ("FixedUpdate");
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				b.Call ("Update");
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				b.Resume ();
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				b.Call ("LateUpdate");
			}
			now += dt;
			GameObject.live.FindAll (go => go.destroyAt <= now).ForEach (go => go.Kill ());
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			foreach (GameObject go in GameObject.live.ToArray ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour b && !go.destroyed && go.activeSelf) {
						yield return b;
					}
				}
			}
		}
	}

	public static class Application {
		// Host: builds each level by name, as its scene file would in Unity.
		public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action> ();

		public static void LoadLevel (string name) {
			GameObject.live.FindAll (go => !go.kept).ForEach (go => go.Kill ());
			levels [name] ();
		}
	}

	public static class Resources {
		// Host: what a prefab holds, added to each clone of it; the art itself is not here.
		public static Dictionary<string, System.Action<GameObject>> prefabs = new Dictionary<string, System.Action<GameObject>> ();

		public static Object Load (string path) {
			return new Object { name = path };
		}
	}

	// Kept in a small text file in the working directory, so the values last across runs.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		static PlayerPrefs () {
			if (File.Exists (file)) {
				foreach (string line in File.ReadAllLines (file)) {
					string[] pair = line.Split ('=');
					values [pair [0]] = int.Parse (pair [1]);
				}
			}
		}

		public static int GetInt (string key) {
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values) {
				lines.Add (pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines (file, lines);
		}
	}
}
