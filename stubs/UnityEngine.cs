// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), not Unity itself: a plain
// world of GameObjects that runs the scripts' life cycle by reflection, one frame per Engine.Frame, and
// prints each change a player would see or hear. Only the members that the project calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) => o is not null && !o.destroyed;
		public override string ToString () => name;
		internal Object Clone () => (Object)MemberwiseClone ();

		/// <summary>Clones the object with its components' field values and its children; fields that
		/// point into the original's hierarchy point into the copy's.</summary>
		public static GameObject Instantiate (GameObject original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = original.Copy (map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object n))
							f.SetValue (c, n);
			Engine.Print ("show " + copy.name);
			Engine.Wake ();
			return copy;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// With no delay the object is gone at once, in the middle of the frame. Unity destroys it
		/// only after the current update loop, so later scripts in that frame still see it.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f)
		{
			if (t > 0f)
				Engine.later.Add ((Time.time + t, obj));
			else if (obj is GameObject g)
				g.Kill (true);
			else if (obj is Component c && c.gameObject.components.Remove (c))
				c.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public List<Component> components = new List<Component> ();
		internal bool keep;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			Engine.Print ((value ? "show " : "hide ") + name);
			Engine.Wake ();
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInChildren<T> () =>
			components.OfType<T> ().Concat (transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ())).FirstOrDefault (c => c != null);

		public T AddComponent<T> () where T : Component
		{
			var c = (T)Activator.CreateInstance (typeof(T));
			c.gameObject = this;
			components.Add (c);
			Engine.Wake ();
			return c;
		}

		public bool CompareTag (string tag) => this.tag == tag;

		/// <summary>
		/// A method that no component has is skipped in silence here. Unity's SendMessage by
		/// default logs an error when nothing receives the message.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (b, methodName, value);
		}

		internal GameObject Copy (Dictionary<Object, Object> map)
		{
			var g = (GameObject)Clone ();
			map [this] = g;
			g.components = components.Select (c => {
				var k = (Component)c.Clone ();
				k.gameObject = g;
				if (k is MonoBehaviour b)
					b.awoken = b.started = false;
				return (Component)(map [c] = k);
			}).ToList ();
			g.transform = (Transform)map [transform];
			g.transform.children = new List<Transform> ();
			g.transform.parent = null;
			foreach (Transform child in transform.children)
				child.gameObject.Copy (map).transform.parent = g.transform;
			Engine.objects.Add (g);
			return g;
		}

		internal void Kill (bool print)
		{
			if (print && activeInHierarchy)
				Engine.Print ("hide " + name);
			destroyed = true;
			components.ForEach (c => c.destroyed = true);
			transform.children.ToList ().ForEach (c => c.gameObject.Kill (false));
			transform.parent = null;
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentInChildren<T> ();
		public bool CompareTag (string tag) => gameObject.CompareTag (tag);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; the rest runs in later frames.</summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion rotation;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		/// <summary>
		/// Only parent positions are added; parent rotation and scale play no part. Unity applies
		/// the parent's full transform.
		/// </summary>
		public Vector3 position {
			get => (parent == null ? Vector3.zero : parent.position) + localPosition;
			set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
		}

		public Vector3 forward {
			get {
				Vector3 e = rotation.eulerAngles * (MathF.PI / 180f);
				return new Vector3 (MathF.Cos (e.x) * MathF.Sin (e.y), -MathF.Sin (e.x), MathF.Cos (e.x) * MathF.Cos (e.y));
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => default;
		public static Vector3 one => new Vector3 (1f, 1f, 1f);
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1f;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	/// <summary>Kept as Euler angles in degrees; made by Euler or LookRotation, read by a transform's forward.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
		public static Quaternion LookRotation (Vector3 forward) => Euler (-MathF.Asin (forward.y) * 180f / MathF.PI, MathF.Atan2 (forward.x, forward.z) * 180f / MathF.PI, 0f);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled, solid BoxCollider that the ray enters within maxDistance,
		/// boxes taken as axis-aligned.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			foreach (BoxCollider box in Engine.Live<BoxCollider> ()) {
				if (box.isTrigger || (layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				float near = 0f, far = maxDistance;
				int axis = -1;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin [i], d = ray.direction [i];
					if (MathF.Abs (d) < 1e-6f) {
						if (o < box.min [i] || o > box.max [i])
							far = -1f;
						continue;
					}
					float t1 = (box.min [i] - o) / d, t2 = (box.max [i] - o) / d;
					if (t1 > t2)
						(t1, t2) = (t2, t1);
					if (t1 > near) {
						near = t1;
						axis = i;
					}
					far = MathF.Min (far, t2);
				}
				if (axis < 0 || near > far)
					continue;
				float s = -MathF.Sign (ray.direction [axis]);
				maxDistance = near;
				hitInfo = new RaycastHit {
					point = ray.origin + ray.direction * near,
					normal = new Vector3 (axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f),
					collider = box
				};
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Live<Camera> ().FirstOrDefault (c => c.CompareTag ("MainCamera"));
		/// <summary>
		/// The viewport point is ignored: the ray always runs from the camera along its forward,
		/// while Unity casts through the given point of the view.
		/// </summary>
		public Ray ViewportPointToRay (Vector3 position) => new Ray (transform.position, transform.forward);
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, timeScale = 1f;
	}

	public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		static ScreenOrientation current;
		public static int sleepTimeout;
		public static bool autorotateToPortrait, autorotateToLandscapeLeft;

		public static ScreenOrientation orientation {
			get => current;
			set {
				if (current != value)
					Engine.Print ("screen " + value);
				current = value;
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Engine.Print ("log " + message);
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Only prints the trigger name and changes no animation state, unlike Unity's Animator.
		/// </summary>
		public void SetTrigger (string name) => Engine.Print (this.name + " plays " + name);
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material : Object
	{
		Texture texture;

		public Texture mainTexture {
			get => texture;
			set {
				if (texture != value)
					Engine.Print ("texture " + value);
				texture = value;
			}
		}
	}

	/// <summary>Art and sound are blank placeholders that carry only their names.</summary>
	public class AudioClip : Object { public AudioClip (string name) { this.name = name; } }
	public class Sprite : Object { public Sprite (string name) { this.name = name; } }
	public class Texture : Object { public Texture (string name) { this.name = name; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;

		public void PlayOneShot (AudioClip clip) => Engine.Print ("sound " + clip);

		/// <summary>
		/// The delay is ignored and the clip counts as playing at once; Unity starts it after delay
		/// seconds.
		/// </summary>
		public void PlayDelayed (float delay)
		{
			isPlaying = true;
			Engine.Print ((loop ? "loop " : "sound ") + clip);
		}

		public void Stop ()
		{
			if (isPlaying)
				Engine.Print ("stop " + clip);
			isPlaying = false;
		}
	}

	/// <summary>Kept in a file of key=value lines, so that values outlive a restart.</summary>
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path { get => file; set { file = value; values = null; } }

		static Dictionary<string, int> Values => values ??= !File.Exists (file) ? new Dictionary<string, int> ()
			: File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]));

		public static void SetInt (string key, int value) => Values [key] = value;
		public static int GetInt (string key, int defaultValue = 0) => Values.TryGetValue (key, out int v) ? v : defaultValue;
		public static void Save () => File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value));
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime (float time) { seconds = time; }
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync (string name) => Engine.LoadAsync (name);
	}

	/// <summary>What the host drives: the scene builders, the frame step and the printed changes.</summary>
	public static class Engine
	{
		public static Action<string> Output = Console.WriteLine;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<(float time, Object obj)> later = new List<(float, Object)> ();
		static List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> routines = new List<(MonoBehaviour, IEnumerator, Func<bool>)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static AsyncOperation loading;
		static string pending;
		static bool building;
		static float realTime;
		static int frames;

		public static void Register (string scene, Action build) => scenes [scene] = build;

		/// <summary>Empties the world, kept objects too, and sets time back to its start.</summary>
		public static void Reset ()
		{
			objects.ToList ().ForEach (g => g.Kill (false));
			later.Clear ();
			routines.Clear ();
			touching.Clear ();
			pending = null;
			Time.timeScale = 1f;
			Time.time = 0f;
		}

		internal static AsyncOperation LoadAsync (string scene)
		{
			pending = scene;
			return loading = new AsyncOperation ();
		}

		internal static void Print (string text)
		{
			if (!building)
				Output (text);
		}

		/// <summary>One frame of step seconds: a pending scene load, Awake, Start, FixedUpdate and the
		/// triggers (unless time is paused), Update, the coroutines, then delayed destroys.</summary>
		public static void Frame (float step)
		{
			frames++;
			if (pending != null) {
				building = true;
				objects.Where (g => g.transform.parent == null && !g.keep).ToList ().ForEach (g => g.Kill (false));
				scenes [pending] ();
				building = false;
				Print ("scene " + pending);
				pending = null;
				loading.isDone = true;
			}
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += step;
			Wake ();
			Send ("Start");
			// FixedUpdate runs exactly once a frame while time runs, with no fixed timestep. Unity
			// may run it zero or several times a frame, at Time.fixedDeltaTime steps.
			if (Time.timeScale > 0f) {
				Send ("FixedUpdate");
				Triggers ();
			}
			Send ("Update");
			foreach (var r in routines.ToList ())
				if (r.ready ()) {
					routines.Remove (r);
					Run (r.owner, r.routine);
				}
			foreach (var d in later.Where (d => d.time <= Time.time).ToList ()) {
				later.Remove (d);
				Object.Destroy (d.obj);
			}
		}

		internal static IEnumerable<T> Live<T> () =>
			objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().Where (c => !(c is Behaviour b) || b.enabled).ToList ();

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();

		/// <summary>Awake, once, for each component whose object is active.</summary>
		internal static void Wake ()
		{
			if (building)
				return;
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call (b, "Awake");
				}
		}

		/// <summary>Start for enabled components that have not started; any other message for those that have.</summary>
		static void Send (string method)
		{
			bool start = method == "Start";
			foreach (MonoBehaviour b in Behaviours ())
				if (b.enabled && b.gameObject.activeInHierarchy && b.started != start) {
					b.started = true;
					Call (b, method);
				}
		}

		internal static void Call (MonoBehaviour b, string method, object value = null)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || b.destroyed)
				return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (TargetInvocationException e) {
				Print ("error in " + b.GetType ().Name + "." + method + ": " + e.InnerException.Message);
			}
		}

		internal static void Run (MonoBehaviour owner, IEnumerator routine)
		{
			// A routine stops only when its owner is destroyed. Unity also stops a component's
			// coroutines when its GameObject is deactivated.
			if (!owner || !routine.MoveNext ())
				return;
			object y = routine.Current;
			float until = realTime + ((y as WaitForSecondsRealtime)?.seconds ?? 0f);
			int frame = frames;
			// Any yielded value other than an AsyncOperation waits at least one frame, plus the
			// seconds of a WaitForSecondsRealtime, as null does in Unity.
			Func<bool> ready = y is AsyncOperation op ? () => op.isDone : () => frames > frame && realTime >= until - 1e-4f;
			routines.Add ((owner, routine, ready));
		}

		/// <summary>OnTriggerEnter on both sides when a collider first overlaps a trigger BoxCollider.</summary>
		static void Triggers ()
		{
			var boxes = Live<BoxCollider> ().ToList ();
			// Only trigger BoxColliders are tested, against every other live box, and no Rigidbody
			// is needed. Unity needs a Rigidbody on one side, and it also sends OnTriggerStay and
			// OnTriggerExit, which never come here.
			foreach (BoxCollider t in boxes.Where (b => b.isTrigger))
				foreach (BoxCollider c in boxes.Where (c => c != t)) {
					if (!Enumerable.Range (0, 3).All (i => t.min [i] < c.max [i] && c.min [i] < t.max [i]))
						touching.Remove ((t, c));
					else if (touching.Add ((t, c))) {
						t.gameObject.SendMessage ("OnTriggerEnter", c);
						c.gameObject.SendMessage ("OnTriggerEnter", t);
					}
				}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (string sceneName) => Engine.LoadAsync (sceneName);
	}
}
