// Stand-in for the Unity engine, which is not rebuilt here: only the members the scripts call,
// with the frame loop, coroutines and scene loading that Unity does for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only a null test. In Unity a destroyed object also converts to false; here an object
		/// removed by DestroyImmediate still gives true.
		/// </summary>
		public static implicit operator bool (Object obj) {
			return obj != null;
		}
		/// <summary>
		/// Makes an empty object with the original's name and position. Unlike Unity, it copies no
		/// components, ignores the rotation and adds no "(Clone)" to the name.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			return new GameObject (original.name) { position = position };
		}
		/// <summary>
		/// Takes only a GameObject and casts to it, where Unity accepts any Object.
		/// </summary>
		public static void DestroyImmediate (Object obj) {
			GameObject gameObject = (GameObject)obj;
			GameObject.all.Remove (gameObject);
			foreach (Component component in gameObject.components.ToArray ())
				component.Call ("OnDestroy");
		}
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject> ();
		public List<Component> components = new List<Component> ();
		public bool activeSelf = true;
		public bool kept;
		public Vector3 position;

		public GameObject (string name) {
			this.name = name;
			all.Add (this);
		}
		public static GameObject Find (string name) {
			return all.Find (g => g.activeSelf && g.name == name);
		}
		/// <summary>
		/// Only sets the flag. Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}
		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			component.Call ("Awake");
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
		// Unity calls the scripts' private Awake, Start, Update and OnDestroy by name.
		public void Call (string method) {
			MethodInfo info = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke (this, null);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>> ();
		public bool started;

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine. As in Unity, the first step runs at
		/// once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add (new KeyValuePair<MonoBehaviour, IEnumerator> (this, routine));
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static int loadedLevel = -1;
		// The start builds scene n in code through this hook: Unity's scene files are not in this code.
		public static Action<int> sceneBuilder;
		static int pending = -1;

		public static void LoadLevel (int index) {
			pending = index;
		}
		// One frame: Update on each enabled behaviour of each active object (Start before its first Update),
		// then the waiting coroutines, then a pending scene load.
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			KeyValuePair<MonoBehaviour, IEnumerator>[] waiting = MonoBehaviour.routines.ToArray ();
			Each ("Update");
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in waiting) {
				WaitForSeconds wait = routine.Value.Current as WaitForSeconds;
				if (!GameObject.all.Contains (routine.Key.gameObject) || (wait == null || (wait.seconds -= Time.deltaTime) <= 0) && !routine.Value.MoveNext ())
					MonoBehaviour.routines.Remove (routine);
			}
			Input.keyDown = KeyCode.None;
			Input.touches = new Touch[0];
			if (pending < 0)
				return;
			loadedLevel = pending;
			pending = -1;
			foreach (GameObject gameObject in GameObject.all.ToArray ())
				if (!gameObject.kept)
					Object.DestroyImmediate (gameObject);
			sceneBuilder (loadedLevel);
			Each (null);
		}
		static void Each (string method) {
			foreach (GameObject gameObject in GameObject.all.ToArray ())
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour> ().ToArray ())
					if (gameObject.activeSelf && behaviour.enabled && GameObject.all.Contains (gameObject)) {
						if (!behaviour.started) {
							behaviour.started = true;
							behaviour.Call ("Start");
						}
						if (method != null)
							behaviour.Call (method);
					}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// What is pressed or touched holds for one frame.
	public static class Input {
		public static KeyCode keyDown;
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}
		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}
	}

	// Values by key; Save writes them to a plain text file, key=value a line, that the next run reads.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => p[1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}
		public static void SetInt (string key, int value) {
			Prefs[key] = value.ToString (CultureInfo.InvariantCulture);
		}
		public static void SetFloat (string key, float value) {
			Prefs[key] = value.ToString (CultureInfo.InvariantCulture);
		}
		public static int GetInt (string key) {
			return HasKey (key) ? int.Parse (Prefs[key], CultureInfo.InvariantCulture) : 0;
		}
		public static float GetFloat (string key) {
			return HasKey (key) ? float.Parse (Prefs[key], CultureInfo.InvariantCulture) : 0;
		}
		public static bool HasKey (string key) {
			return Prefs.ContainsKey (key);
		}
		public static void Save () {
			File.WriteAllLines (path, Prefs.Select (p => p.Key + "=" + p.Value));
		}
		public static void DeleteAll () {
			prefs = new Dictionary<string, string> ();
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	// There is no audio device: playing writes one line naming the clip.
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play () {
			Console.WriteLine ("Sound: " + clip.name);
		}
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;

		public bool HitTest (Vector2 screenPosition) {
			return pixelInset.Contains (screenPosition);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}
}
