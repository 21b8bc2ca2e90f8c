// Stand-in for the Unity engine (namespace UnityEngine): not a rebuilt Unity, only the members that
// src/ calls, on plain .NET. There is no renderer, device or sound card: art, animations and sounds
// are named placeholders. Engine, at the end, is the plumbing host/ drives: it loads a scene, runs
// frames and feeds a tap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool (Object obj) {
			// An object that Destroy has removed still converts to true in this stub, unlike
			// Unity, where a destroyed object also tests false.
			return (object)obj != null;
		}

		public static void Destroy (Object obj) {
			// Only a GameObject can be destroyed in this stub: a component makes the cast throw,
			// whereas Unity removes just that component. The object also leaves the list at once,
			// not at the end of the frame as in Unity.
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Engine.objects.Remove (gameObject);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The copy's components are shallow member copies and its Transform is new: position
			// is set, while scale and the rotation argument are dropped. Unity copies the
			// transform, its rotation and any child objects too.
			GameObject copy = new GameObject (original.name + "(Clone)");
			foreach (Component component in ((GameObject)original).GetComponents<Component> ()) {
				copy.components.Add (component.CopyTo (copy));
			}
			copy.transform.position = position;
			Engine.Awake (copy);
			return copy;
		}

		/// <summary>
		/// The first active object's component of type T, in the scene or kept across scenes.
		/// </summary>
		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject gameObject in Engine.objects) {
				T found = gameObject.GetComponent<T> ();
				if (gameObject.activeSelf && found != null) {
					return found;
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		public Transform transform = new Transform ();
		public bool activeSelf { get; private set; } = true;
		/// <summary>Kept across scene loads by DontDestroyOnLoad.</summary>
		public bool kept { get; internal set; }
		internal bool destroyed;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add (this);
		}

		/// <summary>
		/// The object's transform is not among its components, so GetComponent&lt;Transform&gt;
		/// gives null in this stub, unlike Unity, which always has one. An added RectTransform
		/// stays separate from transform.
		/// </summary>
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SetActiveRecursively (bool state) {
			activeSelf = state;
		}

		/// <summary>
		/// A name that no component defines does nothing in this stub. Unity's default options log
		/// an error when no receiver is found.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach (Component component in GetComponents<Component> ()) {
				Engine.Call (component, methodName);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject copy) {
			Component component = (Component)MemberwiseClone ();
			component.gameObject = copy;
			return component;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) {
			Debug.Log (message);
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Routine started = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add (started);
			Engine.Step (started);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.repeats.Add (new Engine.Repeat { owner = this, methodName = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public void Translate (Vector3 translation) {
			position = new Vector3 (position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class SerializeField : Attribute {
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	/// <summary>
	/// An animation placeholder. A clip with an animation event calls endEvent on its object when
	/// it has played for length seconds.
	/// </summary>
	public class RuntimeAnimatorController : Object {
		public float length;
		public string endEvent;
	}

	public class Animator : Behaviour {
		private RuntimeAnimatorController controller;
		private float playTime;

		public RuntimeAnimatorController runtimeAnimatorController {
			get { return controller; }
			set { controller = value; playTime = 0; }
		}

		void Update () {
			if (controller == null || controller.endEvent == null) {
				return;
			}
			playTime += Time.deltaTime;
			if (playTime >= controller.length) {
				playTime = 0;
				gameObject.SendMessage (controller.endEvent);
			}
		}
	}

	/// <summary>
	/// No sound card: each sound started, and each stopped while playing, is written as one line.
	/// </summary>
	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("sound: " + gameObject.name + " plays");
		}

		public void Stop () {
			if (isPlaying) {
				Console.WriteLine ("sound: " + gameObject.name + " stops");
			}
			isPlaying = false;
		}
	}

	public class Collider2D : Behaviour {
		public float radius = 0.5f;
	}

	public class Camera : Behaviour {
		public static Camera main = new Camera ();

		/// <summary>No projection here: a screen point is the world point.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint (Vector2 point) {
			foreach (GameObject gameObject in Engine.objects) {
				Collider2D collider = gameObject.GetComponent<Collider2D> ();
				Vector3 position = gameObject.transform.position;
				if (gameObject.activeSelf && collider != null && collider.enabled
					&& Math.Pow (point.x - position.x, 2) + Math.Pow (point.y - position.y, 2) <= collider.radius * collider.radius) {
					return collider;
				}
			}
			return null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool tapped;

		public static bool GetMouseButtonDown (int button) {
			return tapped && button == 0;
		}
	}

	public static class Time {
		public static float time {
			// deltaTime is a fixed 0.02 s in this stub, so time is frameCount × 0.02 (for example,
			// 250 frames give 5 s). In Unity both come from the real frame durations.
			get { return Engine.frameCount * deltaTime; }
		}

		public static float deltaTime {
			get { return 0.02f; }
		}
	}

	public static class Random {
		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Screen {
		/// <summary>
		/// These values are fixed here; in Unity they come from the device.
		/// </summary>
		public static int width = 1080;
		public static float dpi = 480;
	}

	public class TextAsset : Object {
		public string text { get; private set; }

		public TextAsset (string text) {
			this.text = text;
		}
	}

	public static class Resources {
		/// <summary>
		/// Reads path, with any file ending, from the Resources folder beside the program.
		/// </summary>
		public static Object Load (string path) {
			// A missing folder throws DirectoryNotFoundException in this stub, whereas Unity's
			// Load returns null for a missing path. Every file found comes back as a TextAsset
			// whatever its type, while Unity returns the asset's own type.
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.GetFiles (folder, Path.GetFileName (path) + ".*").FirstOrDefault ();
			if (file == null) {
				return null;
			}
			return new TextAsset (File.ReadAllText (file)) { name = Path.GetFileName (path) };
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "honey-bear");

		public static void LoadLevel (string name) {
			Engine.nextLevel = name;
		}

		/// <summary>No renderer: the screenshot is a blank 1x1 PNG.</summary>
		public static void CaptureScreenshot (string filename) {
			Directory.CreateDirectory (persistentDataPath);
			File.WriteAllBytes (Path.Combine (persistentDataPath, filename), Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
		}
	}

	/// <summary>
	/// Kept in memory; written to a file in persistentDataPath on Save and read back at the next start.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, int> ints = new Dictionary<string, int> ();
		private static Dictionary<string, string> strings = new Dictionary<string, string> ();

		private static string file {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return ints.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			string value;
			return strings.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			strings [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
			strings.Clear ();
		}

		public static void Save () {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (file, new string[] { JsonSerializer.Serialize (ints), JsonSerializer.Serialize (strings) });
		}

		internal static void Load () {
			DeleteAll ();
			if (File.Exists (file)) {
				string[] lines = File.ReadAllLines (file);
				ints = JsonSerializer.Deserialize<Dictionary<string, int>> (lines [0]);
				strings = JsonSerializer.Deserialize<Dictionary<string, string>> (lines [1]);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A real download; a coroutine that yields it goes on when it is done.
	/// </summary>
	public class WWW {
		private static HttpClient client = new HttpClient ();
		private Task<string> download;

		public WWW (string url) {
			download = client.GetStringAsync (url);
		}

		public bool isDone {
			get { return download.IsCompleted; }
		}

		public string text {
			get { return download.Result; }
		}
	}

	/// <summary>
	/// What Unity does around the scripts: scene loads, the life cycle called by name (Awake, Start,
	/// FixedUpdate, Update), coroutines and InvokeRepeating, one 0.02 s frame at a time.
	/// </summary>
	public static class Engine {
		/// <summary>Creates the named scene's objects; host/ sets it.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>Every live object in creation order: kept ones, then the scene's.</summary>
		public static List<GameObject> objects = new List<GameObject> ();
		internal static string nextLevel;
		internal static int frameCount;
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Repeat> repeats = new List<Repeat> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
			public WWW download;
		}

		internal class Repeat {
			public MonoBehaviour owner;
			public string methodName;
			public float next;
			public float rate;
		}

		/// <summary>A fresh start: saved PlayerPrefs read back, then the first scene.</summary>
		public static void Boot (string scene) {
			objects.Clear ();
			routines.Clear ();
			repeats.Clear ();
			frameCount = 0;
			PlayerPrefs.Load ();
			nextLevel = scene;
			Load ();
		}

		public static void Quit () {
			PlayerPrefs.Save ();
		}

		/// <summary>A touch at this point during the next frame.</summary>
		public static void Tap (Vector3 point) {
			Input.mousePosition = point;
			Input.tapped = true;
		}

		/// <summary>Runs one frame; true when a scene was loaded at its end.</summary>
		public static bool Frame () {
			foreach (Behaviour behaviour in Behaviours ()) {
				if (Runs (behaviour) && !behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (string method in new string[] { "FixedUpdate", "Update" }) {
				foreach (Behaviour behaviour in Behaviours ()) {
					if (Runs (behaviour) && behaviour.started) {
						Call (behaviour, method);
					}
				}
			}
			foreach (Repeat repeat in repeats.ToList ()) {
				if (Runs (repeat.owner) && Time.time >= repeat.next) {
					repeat.next += repeat.rate;
					Call (repeat.owner, repeat.methodName);
				}
			}
			foreach (Routine routine in routines.ToList ()) {
				if (Runs (routine.owner) && routine.frame < frameCount && Time.time >= routine.until
					&& (routine.download == null || routine.download.isDone)) {
					Step (routine);
				}
			}
			Input.tapped = false;
			frameCount++;
			if (nextLevel == null) {
				return false;
			}
			Load ();
			return true;
		}

		internal static void Step (Routine routine) {
			routine.frame = frameCount;
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = wait == null ? 0 : Time.time + wait.seconds;
			routine.download = routine.body.Current as WWW;
		}

		internal static void Awake (GameObject gameObject) {
			foreach (Behaviour behaviour in gameObject.GetComponents<Behaviour> ()) {
				if (Runs (behaviour)) {
					Call (behaviour, "Awake");
				}
			}
		}

		internal static void Call (Component component, string method) {
			MethodInfo found = component.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (found != null) {
				found.Invoke (component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		/// <summary>
		/// At the end of a frame: every object not kept goes, and the named scene comes.
		/// </summary>
		private static void Load () {
			foreach (GameObject gameObject in objects.Where (gameObject => !gameObject.kept)) {
				gameObject.destroyed = true;
			}
			objects.RemoveAll (gameObject => gameObject.destroyed);
			routines.RemoveAll (routine => routine.owner.gameObject.destroyed);
			repeats.RemoveAll (repeat => repeat.owner.gameObject.destroyed);
			Application.loadedLevelName = nextLevel;
			nextLevel = null;
			int first = objects.Count;
			sceneBuilder (Application.loadedLevelName);
			foreach (GameObject gameObject in objects.Skip (first).ToList ()) {
				Awake (gameObject);
			}
		}

		private static List<Behaviour> Behaviours () {
			return objects.SelectMany (gameObject => gameObject.GetComponents<Behaviour> ()).ToList ();
		}

		private static bool Runs (Behaviour behaviour) {
			return behaviour.enabled && behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed;
		}
	}
}
