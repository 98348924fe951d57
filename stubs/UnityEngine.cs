// Stand-in for the Unity engine (namespace UnityEngine), written from the callers in src/ and
// example/: only the members they use, plus the host's player loop (Engine). Not the engine: no
// renderer, no real physics (a plain gravity-and-rest step), scenes built by the host in code.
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
		public string name;
		internal bool m_dead;

		internal virtual bool Dead => m_dead;
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Dead;
		// As in the engine, a destroyed object compares equal to null.
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) { if (o) Engine.s_destroy.Add(o); }
		public static void DestroyObject(Object o) => Destroy(o);
		public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).m_keep = true;
		public static T FindObjectOfType<T>() where T : Component =>
			Engine.s_objects.Where(g => g.activeSelf).SelectMany(g => g.m_components).OfType<T>().FirstOrDefault();
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var src = (GameObject)original;
			var go = new GameObject(src.name + "(Clone)");
			go.m_components.Clear();
			// Each component is a shallow copy, so a field pointing at the source's own object or
			// components still points there after cloning. Unity redirects such references to the
			// clone.
			foreach (var c in src.m_components)
				go.Add(c.Copy());
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.m_components.ForEach(Engine.Awake);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_keep;
		bool m_active = true;

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Engine.s_objects.Add(this);
		}

		/// <summary>
		/// Only a whole name matches here, while Unity's Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.s_objects.FirstOrDefault(g => g.activeSelf && g.name == name);
		public GameObject gameObject => this;
		public Transform transform => (Transform)m_components[0];
		public bool activeSelf => m_active;
		/// <summary>
		/// Only the flag changes. Unlike Unity, no OnEnable or OnDisable runs, and a script first
		/// activated here wakes at the next frame instead of at once.
		/// </summary>
		public void SetActive(bool value) => m_active = value;
		public T GetComponent<T>() where T : Component => m_components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Add(c);
			// While a scene is being built, Awake waits until the builder ends. In Unity,
			// AddComponent wakes an active object's script at once.
			if (!Engine.s_building)
				Engine.Awake(c);
			return c;
		}

		internal void Add(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		// Calls the named method, private ones too, on every script of the object.
		public void SendMessage(string methodName, object value = null)
		{
			// Unlike Unity, an inactive object still receives the call, and a method that no
			// script has raises no error.
			foreach (var b in m_components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		internal override bool Dead => m_dead || m_gameObject.m_dead;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;
		public T GetComponent<T>() where T : Component => m_gameObject.GetComponent<T>();

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b)
				b.m_awoken = b.m_started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(float x, float y, float z)
		{
			var e = rotation.m_euler;
			rotation.m_euler = new Vector3(e.x + x, e.y + y, e.z + z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		// As in the engine, this stops only coroutines started by name, and none are here.
		public void StopCoroutine(string methodName) { }
		public void StopCoroutine(Coroutine routine) => Engine.StopRoutine(routine);
		public void Invoke(string methodName, float time) => Engine.s_invokes.Add((this, methodName, time));
		public void CancelInvoke(string methodName) => Engine.s_invokes.RemoveAll(i => i.owner == this && i.method == methodName);
	}

	// A running coroutine, as StartCoroutine hands it back.
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float wait;
		internal int frame;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2();
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion
	{
		internal Vector3 m_euler;
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		internal static System.Random s_random = new System.Random();
		public static int Range(int min, int max) => s_random.Next(min, max);
		public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Engine.Log.Add(message + "");
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size here, where Unity reports the real window or device size.
		/// </summary>
		public const int width = 1080, height = 1920;
	}

	public static class Input
	{
		internal static bool s_down;
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Any active camera counts here, while Unity's Camera.main takes only an enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main => Object.FindObjectOfType<Camera>();
		float Unit => orthographicSize * 2 / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public enum SystemLanguage { English, Japanese, Turkish }

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
		internal string m_level;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static SystemLanguage systemLanguage { get; set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) => Engine.s_load = name;

		public static AsyncOperation LoadLevelAsync(string name) => Engine.s_async = new AsyncOperation { m_level = name };

		// The renderer is not rebuilt: the capture is a blank 1 x 1 white PNG.
		public static void CaptureScreenshot(string path) => File.WriteAllBytes(path, Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
	}

	// Kept in memory; Save writes them to a file, read back at the first use after a start.
	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> s_values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (var line in File.ReadAllLines(file))
							s_values[line[..line.LastIndexOf('=')]] = int.Parse(line[(line.LastIndexOf('=') + 1)..]);
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		/// <summary>
		/// Only this call writes the file here, while Unity also saves when the application quits.
		/// </summary>
		public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		internal static void Reset() => s_values = null;
	}

	public static class Resources
	{
		/// <summary>
		/// The type argument is ignored here, while Unity returns only an asset of the asked type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) => Engine.Prefabs.GetValueOrDefault(path);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop, while in Unity it also turns false when a
			// non-looping clip ends.
			isPlaying = true;
			Debug.Log(gameObject.name + " plays at volume " + volume);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log(gameObject.name + " stops");
		}

		public void PlayOneShot(AudioClip clip) => Debug.Log(gameObject.name + " plays " + clip?.name + " at volume " + volume);
	}

	public class SpriteRenderer : Component
	{
		public int sortingOrder;
		public Color color = new Color(1, 1, 1, 1);
	}

	public enum TextAnchor { LowerCenter }

	public class WaitForSeconds
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) => m_seconds = seconds;
	}

	//==== Physics stand-in: gravity, forces, resting on the collider below, first contacts.

	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public bool isKinematic;
		public Vector2 velocity;
		internal bool m_sleeping;

		public void AddForce(Vector2 force)
		{
			if (isKinematic)
				return;
			m_sleeping = false;
			velocity.x += force.x / mass * 0.02f;
			velocity.y += force.y / mass * 0.02f;
		}

		public void Sleep() => m_sleeping = true;
		public void WakeUp() => m_sleeping = false;
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal float HalfWidth => size.x * transform.localScale.x / 2;
		internal float HalfHeight => size.y * transform.localScale.y / 2;
		internal bool Live => enabled && gameObject.activeSelf && !Dead;
	}

	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// The first collider along the ray; one that holds the origin is met at once.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
		{
			collider = Engine.Colliders().Select(c => (c, t: Enter(c, origin, direction))).Where(h => h.t >= 0)
				.OrderBy(h => h.t).Select(h => h.c).FirstOrDefault()
		};

		// How far along the ray it enters the collider's box, or -1 if it misses it.
		static float Enter(Collider2D c, Vector2 origin, Vector2 direction)
		{
			float near = 0, far = float.MaxValue;
			foreach (var (o, d, center, half) in new[] { (origin.x, direction.x, c.transform.position.x, c.HalfWidth),
				(origin.y, direction.y, c.transform.position.y, c.HalfHeight) })
			{
				if (d == 0)
				{
					if (Math.Abs(o - center) > half)
						return -1;
					continue;
				}
				float t1 = (center - half - o) / d, t2 = (center + half - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	//==== The host's player loop: scenes, frames, taps.

	public static class Engine
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Object> s_destroy = new List<Object>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> s_routines = new List<Coroutine>();
		static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();
		internal static bool s_building;
		internal static string s_load;
		internal static AsyncOperation s_async;
		static int s_frame;
		const float Epsilon = 0.0001f;

		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
		public static readonly List<string> Log = new List<string>();
		public static IReadOnlyList<GameObject> Objects => s_objects;

		// Takes an object out of the scene, as a prefab or a template kept in the project.
		public static GameObject Prefab(GameObject go)
		{
			s_objects.Remove(go);
			return go;
		}

		// Everything back to a new start: no objects, time running, preferences read anew.
		public static void Reset(int seed = 1)
		{
			s_objects.ForEach(g => g.m_dead = true);
			s_objects.Clear();
			s_destroy.Clear();
			s_invokes.Clear();
			s_routines.Clear();
			s_contacts.Clear();
			Prefabs.Clear();
			Log.Clear();
			s_load = null;
			s_async = null;
			Input.s_down = false;
			Time.timeScale = 1;
			Application.loadedLevelName = null;
			Application.systemLanguage = SystemLanguage.English;
			Random.s_random = new System.Random(seed);
			PlayerPrefs.Reset();
		}

		// Every object not kept across loads goes, then the host's builder for the scene runs.
		public static void Load(string name)
		{
			foreach (var g in s_objects.Where(g => !g.m_keep).ToList())
			{
				g.m_dead = true;
				s_objects.Remove(g);
			}
			s_contacts.Clear();
			var count = s_objects.Count;
			s_building = true;
			if (Scenes.TryGetValue(name, out var build))
				build();
			s_building = false;
			Application.loadedLevelName = name;
			s_objects.Skip(count).SelectMany(g => g.m_components).ToList().ForEach(Awake);
		}

		// The player presses the screen at this point for one frame.
		public static void Tap(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.s_down = true;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
				Frame();
		}

		public static void Frame()
		{
			s_frame++;
			// Every frame lasts one sixtieth of a second times the time scale, unlike Unity, where
			// deltaTime follows the real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			var scripts = s_objects.Where(g => g.activeSelf).SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToList();
			scripts.ForEach(Awake);
			foreach (var b in scripts)
				if (!b.m_started && b.m_awoken && Runs(b))
				{
					b.m_started = true;
					if (Call(b, "Start") is IEnumerator body)
						StartRoutine(b, body);
				}
			Physics(Time.deltaTime);
			foreach (var b in scripts)
				if (b.m_started && Runs(b))
					Call(b, "Update");
			foreach (var r in s_routines.ToList())
			{
				if (!s_routines.Contains(r))
					continue;
				if (r.owner.Dead)
					s_routines.Remove(r);
				else if (r.frame != s_frame && (r.body.Current is AsyncOperation op ? op.isDone : (r.wait -= Time.deltaTime) <= Epsilon))
					Step(r);
			}
			for (int i = 0; i < s_invokes.Count; i++)
			{
				var (owner, method, time) = s_invokes[i];
				s_invokes[i] = (owner, method, time - Time.deltaTime);
				if (owner.Dead || time - Time.deltaTime <= Epsilon)
				{
					s_invokes.RemoveAt(i--);
					if (!owner.Dead)
						Call(owner, method);
				}
			}
			Input.s_down = false;
			foreach (var o in s_destroy)
			{
				o.m_dead = true;
				s_objects.Remove(o as GameObject);
			}
			s_destroy.Clear();
			// Progress rises by 0.3 a frame, reaching 0.3, 0.6 and then 0.9, so every async load
			// finishes on its third frame, however large the scene is.
			if (s_async != null && (s_async.progress += 0.3f) >= 0.9f)
			{
				s_load = s_async.m_level;
				s_async.isDone = true;
				s_async.progress = 1;
				s_async = null;
			}
			if (s_load != null)
			{
				var name = s_load;
				s_load = null;
				Load(name);
			}
		}

		static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && !b.Dead;

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.m_awoken && b.gameObject.activeSelf)
			{
				b.m_awoken = true;
				Call(b, "Awake");
			}
		}

		// Runs a script's method by name; as in the engine, an error is logged and the frame goes on.
		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
				return null;
			}
		}

		// Runs the coroutine to its first yield now; it goes on from a later frame.
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Coroutine { owner = owner, body = body, frame = s_frame };
			if (Step(r))
				s_routines.Add(r);
			return r;
		}

		internal static void StopRoutine(Coroutine r) => s_routines.Remove(r);

		static bool Step(Coroutine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e);
				more = false;
			}
			r.wait = more && r.body.Current is WaitForSeconds w ? w.m_seconds : 0;
			if (!more)
				s_routines.Remove(r);
			return more;
		}

		internal static IEnumerable<Collider2D> Colliders() =>
			s_objects.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.Live).ToList();

		// Gravity on every awake free body; one that comes down onto another collider rests on its top.
		static void Physics(float dt)
		{
			var colliders = Colliders();
			var contacts = new HashSet<(Collider2D, Collider2D)>();
			foreach (var body in s_objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null && r.gameObject.activeSelf).ToList())
			{
				if (body.isKinematic || body.m_sleeping)
					continue;
				body.velocity.y -= 9.81f * dt;
				var p = body.transform.position;
				var oldY = p.y;
				p.x += body.velocity.x * dt;
				p.y += body.velocity.y * dt;
				var c = body.GetComponent<Collider2D>();
				if (c != null && c.Live)
				{
					Collider2D below = null;
					foreach (var o in colliders)
					{
						var top = o.transform.position.y + o.HalfHeight;
						if (o != c && Math.Abs(p.x - o.transform.position.x) < c.HalfWidth + o.HalfWidth
							&& oldY - c.HalfHeight >= top - Epsilon && p.y - c.HalfHeight < top
							&& (below == null || top > below.transform.position.y + below.HalfHeight))
							below = o;
					}
					if (below != null)
					{
						p.y = below.transform.position.y + below.HalfHeight + c.HalfHeight;
						body.velocity = new Vector2(0, 0);
						contacts.Add((c, below));
					}
				}
				body.transform.position = p;
			}
			foreach (var (a, b) in contacts.Except(s_contacts).ToList())
			{
				a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
				b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
			}
			s_contacts = contacts;
		}
	}
}
