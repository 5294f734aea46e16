// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, .SceneManagement, .SocialPlatforms): a
// plain engine that plays frames, sends the scripts' messages and loads scenes built in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

#pragma warning disable 660, 661

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	/// <summary>
	/// This Color has no alpha channel. Unity's Color has a fourth component, a, which its
	/// three-argument constructor sets to 1.
	/// </summary>
	public struct Color {
		public float r, g, b;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
	}

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// Each frame is a fixed 0.02 s scaled by timeScale, so a frame at timeScale 0 passes no
		/// time. In Unity, deltaTime follows the real frame time.
		/// </summary>
		public static float deltaTime => Engine.frame * timeScale;
		public static float fixedDeltaTime => Engine.frame;
	}

	public static class Mathf {
		public static int FloorToInt (float f) => (int)Math.Floor (f);
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (max - min) * random.Next (0, 1000001) / 1000000f;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application {
		static string dataPath;
		public static string persistentDataPath {
			get { Directory.CreateDirectory (dataPath); return dataPath; }
			set { dataPath = value; }
		}
		public static string loadedLevelName => Engine.scene;
		public static void LoadLevel (string name) => Engine.pending = name;
		public static void Quit () { Console.WriteLine ("(the game quits)"); Engine.quit = true; }
		/// <summary>
		/// This only prints the address, while Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("(opens " + url + ")");
	}

	// Ints and strings kept in a file in persistentDataPath, read on first use, written on each set.
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;
		internal static string file;

		static Dictionary<string, string> Prefs () {
			string path = Path.Combine (Application.persistentDataPath, "prefs.txt");
			if (path != file) {
				file = path;
				prefs = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
			}
			return prefs;
		}

		public static bool HasKey (string key) => Prefs ().ContainsKey (key);
		public static int GetInt (string key) => Prefs ().TryGetValue (key, out string value) && int.TryParse (value, out int i) ? i : 0;
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());
		public static void SetString (string key, string value) {
			Prefs () [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public enum KeyCode { Space, Escape, LeftArrow, RightArrow }
	public enum TouchPhase { Began }
	public struct Touch { public TouchPhase phase; }

	// A pressed key is down, held and up in one frame; all input clears after the frame.
	public static class Input {
		static readonly HashSet<KeyCode> pressed = new ();
		static bool tapped, clicked;

		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);
		public static bool GetKeyUp (KeyCode key) => pressed.Contains (key);
		public static bool GetKey (KeyCode key) => pressed.Contains (key);
		public static bool GetMouseButtonDown (int button) => button == 0 && clicked;
		public static int touchCount => tapped ? 1 : 0;
		/// <summary>
		/// The index is ignored and the phase is always Began, whereas Unity returns that touch
		/// with its real phase.
		/// </summary>
		public static Touch GetTouch (int index) => new Touch { phase = TouchPhase.Began };

		// Fed by the start and the tests.
		public static void Press (KeyCode key) => pressed.Add (key);
		public static void Tap () => tapped = true;
		public static void Click () => clicked = true;
		internal static void Clear () {
			pressed.Clear ();
			tapped = clicked = false;
		}
	}

	public class Object {
		public string name;
		internal virtual bool Dead => false;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// The copy's behaviours are reset to unawoken and get Awake at the next frame's Begin,
		/// while Unity sends Awake during Instantiate when the copy is active. Components are
		/// copied field by field, so their reference fields still point where the original's did.
		/// </summary>
		public static GameObject Instantiate (GameObject original) {
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag, active = original.active };
			copy.components.Clear ();
			foreach (var c in original.components) {
				var component = (Component)c.MemberwiseClone ();
				component.gameObject = copy;
				if (component is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add (component);
			}
			return copy;
		}

		public static void Destroy (GameObject go) => Engine.doomed.Add (go);
		public static void DontDestroyOnLoad (GameObject go) => go.kept = true;
		public static T[] FindObjectsOfType<T> (bool includeInactive = false) => Engine.objects.Where (g => includeInactive || g.active).SelectMany (g => g.components.OfType<T> ()).ToArray ();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new ();
		internal bool active = true, kept, destroyed;
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		internal override bool Dead => destroyed;
		public Transform transform => (Transform)components [0];
		/// <summary>
		/// With no parents, this is only the object's own flag. Unity also needs every parent to be
		/// active.
		/// </summary>
		public bool activeInHierarchy => active;
		/// <summary>
		/// No Awake is sent here; the next frame's Begin sends it. Unity sends Awake during
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public bool CompareTag (string tag) => this.tag == tag;
		/// <summary>
		/// Deactivating sends no OnDisable, unlike Unity. Activating sends OnEnable, and also Awake
		/// at once if the object was never awoken.
		/// </summary>
		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			if (value) Engine.Wake (this, true);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool Dead => gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public bool CompareTag (string tag) => gameObject.CompareTag (tag);
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public void Translate (Vector3 translation) => position = position + translation;
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// This is a plain field, so switching it sends no OnEnable or OnDisable, which Unity would
		/// send.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;
		public void Invoke (string methodName, float time) => Engine.Later (this, methodName, null, time);
		public void StartCoroutine (IEnumerator routine) => Engine.Step (this, routine);
	}

	public class Camera : Component {
		public float orthographicSize = 5f;
		/// <summary>
		/// This returns the first camera found, whatever its tag. Unity's Camera.main needs the
		/// MainCamera tag.
		/// </summary>
		public static Camera main => FindObjectsOfType<Camera> ().FirstOrDefault ();
		internal float halfWidth => orthographicSize * Screen.width / Screen.height;
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x * 2 / Screen.width - 1) * halfWidth, c.y + (p.y * 2 / Screen.height - 1) * orthographicSize, c.z + p.z);
		}
	}

	public static class Screen {
		public static int width => 480;
		public static int height => 800;
	}

	public class SpriteRenderer : Component {
		public Color color;
		internal bool visible;
	}

	public class Animator : Component {
		readonly Dictionary<string, int> values = new ();
		public void SetInteger (string name, int value) => values [name] = value;
		public int GetInteger (string name) => values.GetValueOrDefault (name);
	}

	public class AudioClip : Object {
	}

	// The console is the speaker: it prints what is played.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; Console.WriteLine ("(plays " + clip.name + ")"); }
		public void Pause () { isPlaying = false; Console.WriteLine ("(pauses " + clip.name + ")"); }
		public void PlayOneShot (AudioClip sound) => Console.WriteLine ("(plays " + sound.name + " once)");
	}

	public class Texture2D : Object {
	}

	// Loads file:// addresses at once; texture is null when there is no file.
	public class WWW {
		public Texture2D texture;
		public WWW (string url) {
			if (url.StartsWith ("file://") && File.Exists (url.Substring (7))) texture = new Texture2D ();
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
		public void AddForce (Vector2 force) {
			velocity.x += force.x * Time.fixedDeltaTime;
			velocity.y += force.y * Time.fixedDeltaTime;
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D> ();
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1), offset;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
	}

	// What the start and the tests drive: frames, scene loads and a fresh engine.
	public static class Engine {
		public const float frame = 0.02f;
		public static bool quit;
		internal static string scene, pending;
		internal static readonly List<GameObject> objects = new (), doomed = new ();
		static readonly List<Pending> later = new ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new ();
		static HashSet<(Collider2D, Collider2D)> touching = new ();

		// An Invoke (method) or a coroutine (routine) waiting for its time.
		record Pending (MonoBehaviour owner, string method, IEnumerator routine) {
			public float wait;
		}

		public static void Play (float seconds) {
			for (int i = (int)Math.Round (seconds / frame); i > 0 && !quit; i--) Frame ();
		}

		public static void Frame () {
			Begin ();
			// There is exactly one fixed step per frame and none while paused. Unity runs as many
			// fixed steps as the scaled time calls for.
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
				Physics ();
			}
			Each ("Update");
			foreach (var p in later.ToList ()) {
				if (p.owner.Dead || p.routine != null && !p.owner.gameObject.active) {
					later.Remove (p);
				} else if ((p.wait -= Time.deltaTime) < 0.0001f) {
					later.Remove (p);
					if (p.routine != null) Step (p.owner, p.routine);
					else Send (p.owner, p.method);
				}
			}
			Each ("LateUpdate");
			Visibility ();
			foreach (var go in doomed.ToList ()) Remove (go, true);
			doomed.Clear ();
			if (pending != null) Load (pending);
			Input.Clear ();
		}

		// Awake, OnEnable and Start for what is new.
		static void Begin () {
			foreach (var go in Live ()) Wake (go, false);
			foreach (var b in Behaviours ()) {
				if (!b.started && b.enabled && b.gameObject.active) {
					b.started = true;
					Send (b, "Start");
				}
			}
		}

		// Unloads all that DontDestroyOnLoad doesn't keep, then builds the scene registered under that name and starts it.
		public static void Load (string name) {
			var build = SceneManager.scenes [name];
			pending = null;
			foreach (var go in objects.Where (g => !g.kept).ToList ()) Remove (go, true);
			scene = name;
			build ();
			Begin ();
		}

		// Removes every object without messages (so their invokes and coroutines drop) and points the data folder elsewhere.
		public static void Reset (string dataPath) {
			foreach (var go in objects.ToList ()) Remove (go, false);
			scene = pending = null;
			quit = false;
			Time.timeScale = 1;
			Input.Clear ();
			Application.persistentDataPath = dataPath;
			PlayerPrefs.file = null;
		}

		static List<GameObject> Live () => objects.Where (g => g.active).ToList ();
		static List<MonoBehaviour> Behaviours () => Live ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		static void Each (string message) {
			foreach (var b in Behaviours ()) if (b.started && b.enabled && b.gameObject.active) Send (b, message);
		}

		internal static void Wake (GameObject go, bool activated) {
			var list = go.components.OfType<MonoBehaviour> ().Where (b => activated || !b.awoken).ToList ();
			foreach (var b in list) {
				if (!b.awoken) {
					b.awoken = true;
					Send (b, "Awake");
				}
			}
			foreach (var b in list) Send (b, "OnEnable");
		}

		static void Remove (GameObject go, bool message) {
			if (go.destroyed) return;
			if (message) foreach (var b in go.components.OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ()) Send (b, "OnDestroy");
			go.destroyed = true;
			objects.Remove (go);
		}

		internal static void Later (MonoBehaviour owner, string method, IEnumerator routine, float wait) {
			later.Add (new Pending (owner, method, routine) { wait = wait });
		}

		// Runs a coroutine to its next yield: null and WWW resume next frame, WaitForSeconds after its time.
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) Later (owner, null, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0);
		}

		static void Send (MonoBehaviour b, string message, object arg = null) {
			var key = (b.GetType (), message);
			if (!methods.TryGetValue (key, out var m)) methods [key] = m = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			var result = m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { arg }, null);
			if (result is IEnumerator routine) Step (b, routine);
		}

		static void SendAll (GameObject go, string message, object arg = null) {
			if (go.active) foreach (var b in go.components.OfType<MonoBehaviour> ().ToList ()) Send (b, message, arg);
		}

		/// <summary>
		/// Only enter messages are sent, and overlapping bodies are not pushed apart. Unity also
		/// sends Stay and Exit messages and resolves non-trigger contacts.
		/// </summary>
		static void Physics () {
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D> ().Where (r => !r.isKinematic)) {
				body.velocity.y -= 9.81f * Time.fixedDeltaTime;
				body.transform.position = body.transform.position + new Vector3 (body.velocity.x, body.velocity.y, 0) * Time.fixedDeltaTime;
			}
			var colliders = Object.FindObjectsOfType<BoxCollider2D> ();
			var bodies = colliders.Select (c => c.attachedRigidbody != null).ToArray ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					BoxCollider2D a = colliders [i], b = colliders [j];
					if (!bodies [i] && !bodies [j] || a.gameObject == b.gameObject || !Overlap (a, b)) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					foreach (var (self, other) in new [] { (a, b), (b, a) }) {
						SendAll (self.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
					}
				}
			}
			touching = now;
		}

		// A box is position + offset, its size scaled by localScale.
		static bool Overlap (BoxCollider2D a, BoxCollider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position, s = a.transform.localScale, t = b.transform.localScale;
			return Math.Abs (p.x + a.offset.x - q.x - b.offset.x) * 2 < Math.Abs (a.size.x * s.x) + Math.Abs (b.size.x * t.x)
				&& Math.Abs (p.y + a.offset.y - q.y - b.offset.y) * 2 < Math.Abs (a.size.y * s.y) + Math.Abs (b.size.y * t.y);
		}

		// A sprite that stops overlapping the main camera's view gets OnBecameInvisible.
		static void Visibility () {
			var camera = Camera.main;
			if (camera == null) return;
			Vector3 c = camera.transform.position;
			foreach (var r in Object.FindObjectsOfType<SpriteRenderer> ()) {
				Vector3 p = r.transform.position, s = r.transform.localScale;
				bool seen = Math.Abs (p.x - c.x) < camera.halfWidth + Math.Abs (s.x) / 2 && Math.Abs (p.y - c.y) < camera.orthographicSize + Math.Abs (s.y) / 2;
				if (r.visible && !seen) SendAll (r.gameObject, "OnBecameInvisible");
				r.visible = seen;
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Toggle : Component {
		public bool isOn;
	}

	public class RawImage : Component {
		public Texture2D texture;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The builder of each scene, by name; the start registers them.
		public static readonly Dictionary<string, Action> scenes = new ();
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
		void ShowLeaderboardUI ();
	}

	public interface ILocalUser {
		void Authenticate (Action<bool> callback);
	}
}
