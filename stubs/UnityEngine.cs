// Stand-in for the Unity engine, which can't be had here: plain objects, no drawing and no physics
// beyond CharacterController.Move moving its transform. Host does the engine's own part: the
// components' life cycle, the frames, the input and a fresh scene.
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object FindObjectOfType(Type type) => Host.all.Find(c => c.gameObject.active && type.IsInstanceOfType(c));

		/// <summary>
		/// Destroys at once, calling OnDisable and OnDestroy now; Unity instead defers the
		/// destruction until after the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g)
			{
				var children = Children(g);
				foreach (var c in g.components) Destroy(c);
				foreach (var t in children) Destroy(t.gameObject);
			}
			else if (obj is Component c && Host.all.Remove(c))
			{
				if (c.gameObject.active) Host.Call(c, "OnDisable");
				if (c.awoken) Host.Call(c, "OnDestroy");
			}
			obj.destroyed = true;
		}

		// An active copy of the object with its components and children; the copy's references to
		// the original's own objects point at their copies.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			Clone(original as GameObject ?? (original as Component).gameObject, map);
			foreach (var o in map.Values)
				for (var t = o.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(o) is Object v && map.TryGetValue(v, out var copy)) f.SetValue(o, copy);
			// Every copy is activated here, even of an inactive original such as a player
			// template; Unity's copy keeps the original's active state.
			foreach (var g in map.Values.OfType<GameObject>().ToList()) g.SetActive(true);
			// The copy keeps the original's name, whereas Unity appends "(Clone)" to it.
			return (T)map[original];
		}

		static void Clone(GameObject g, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)g.MemberwiseClone();
			copy.active = false;
			map[g] = copy;
			copy.components = g.components.Select(c =>
			{
				var k = (Component)c.MemberwiseClone();
				k.awoken = k.started = false;
				Host.all.Add(k);
				return (Component)(map[c] = k);
			}).ToList();
			foreach (var t in Children(g)) Clone(t.gameObject, map);
		}

		static List<Transform> Children(GameObject g) => Host.all.OfType<Transform>().Where(t => ReferenceEquals(t.parent, g.transform)).ToList();
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;

		public void SetActive(bool value)
		{
			if (value == active) return;
			// Only this object's own components are switched; a child object keeps running, unlike
			// Unity, where deactivating a parent deactivates its whole hierarchy.
			active = value;
			foreach (var c in components.ToList())
				if (value) Host.Enable(c); else Host.Call(c, "OnDisable");
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.all.Add(c);
			if (active) Host.Enable(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the method of that name on each component, private ones too.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (var c in components.ToList()) received |= Host.Call(c, methodName);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		/// <summary>
		/// Not tied to the parent: moving a parent leaves its children where they are, unlike
		/// Unity's world position.
		/// </summary>
		public Vector3 position;
		public Quaternion localRotation;
		public Transform parent;
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion) => transform.position += motion;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool mute;
	}

	public class AnimationState { public float speed; }

	// Plays a clip for a short fixed time, then the queued one.
	public class Animation : Component
	{
		const float clipLength = 0.5f;
		string clip, queued;
		float left;

		/// <summary>
		/// Each lookup gives a new state, so a speed set on it changes nothing, unlike Unity, where
		/// the named clip's state keeps the setting.
		/// </summary>
		public AnimationState this[string name] => new AnimationState();
		public bool IsPlaying(string name) => clip == name;

		public void Play(string name)
		{
			clip = name;
			left = clipLength;
		}

		public AnimationState PlayQueued(string name)
		{
			if (clip == null) Play(name); else queued = name;
			return new AnimationState();
		}

		void Update()
		{
			if (clip != null && (left -= Time.deltaTime) <= 0)
			{
				clip = queued;
				queued = null;
				left = clipLength;
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Color { public static Color clear => new Color(); }
	public struct Rect { public Rect(float x, float y, float width, float height) { } }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public int fontSize; public GUIStyleState normal = new(); }
	public class GUISkin { public GUIStyle label = new(); }

	public static class GUI
	{
		public static GUISkin skin = new();
		/// <summary>
		/// Draws nothing, unlike Unity's label.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}

	public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }
	public static class Time { public static float deltaTime; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isEditor => false;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	// Kept in memory: Save has nothing to write.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new();
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void Save() { }
		public static void DeleteAll() => values.Clear();
	}

	public enum KeyCode { Space, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Ended }
	public struct Touch { public TouchPhase phase; }

	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = { };
		static Dictionary<KeyCode, (int from, int to)> keys = new();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out var k) && Host.frame >= k.from && Host.frame < k.to;
		public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out var k) && Host.frame == k.from;

		// Host side: the key is held for the next frames and pressed on the first of them.
		public static void Hold(KeyCode key, int frames) => keys[key] = (Host.frame, Host.frame + frames);

		internal static void Reset()
		{
			keys.Clear();
			touches = new Touch[0];
			acceleration = Vector3.zero;
		}
	}

	// The engine's part: Awake and OnEnable when a component becomes active, Start before its first
	// Update, Update and OnGUI each frame, exceptions logged as Unity does.
	public static class Host
	{
		internal static List<Component> all = new();
		internal static int frame;

		internal static bool Call(Component c, string method)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m == null) return false;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
			return true;
		}

		internal static void Enable(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			Call(c, "OnEnable");
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (var c in all.Where(c => c.gameObject.active && !c.started).ToList())
			{
				c.started = true;
				Call(c, "Start");
			}
			foreach (var method in new[] { "Update", "OnGUI" })
				foreach (var c in all.ToList())
					if (!c.destroyed && c.gameObject.active) Call(c, method);
			frame++;
		}

		// Destroys every object and clears the input; PlayerPrefs stay until DeleteAll.
		public static void NewScene()
		{
			foreach (var c in all.ToList()) Object.Destroy(c.gameObject);
			Input.Reset();
		}
	}
}
