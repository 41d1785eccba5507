// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain host that runs
// the game's scripts in a console, with no renderer, physics or device. Not a rebuild of the engine: only the members
// the scripts call, plus Host, the entry the start and the tests drive it by.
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
		internal bool destroyed;

		bool Gone => destroyed || this is Component c && c.gameObject.destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override string ToString() => name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// This stub makes an empty object named with "(Clone)" and copies no components. `as
			// T` gives null unless T is GameObject, unlike Unity, which clones the whole object.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			return copy as T;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// In this stub only a GameObject can be destroyed, and a component throws
			// InvalidCastException. With no delay it goes at once, while Unity removes a component
			// and destroys after the current update loop.
			if (t > 0) Host.doomed.Add(((GameObject)obj, Time.time + t)); else ((GameObject)obj).Kill();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).keep = true;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public Transform transform { get; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			scene.Add(this);
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy != was) Activated(value);
		}

		void Activated(bool on)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				if (on) behaviour.Enable(); else behaviour.Disable();
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active) child.gameObject.Activated(on);
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// In this stub, during scene building Awake waits until the scene is built. Unity's
			// AddComponent calls Awake at once on an active object.
			if (component is MonoBehaviour behaviour && activeInHierarchy) behaviour.Enable();
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);

		internal void Kill()
		{
			if (destroyed) return;
			destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
				if (behaviour.awoken) behaviour.Send("OnDestroy");
			transform.SetParent(null);
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }

		public Vector3 position
		{
			// The world position here is the parent's plus the local one, ignoring parent rotation
			// and scale, which Unity applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index) => children[index];

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
				if ((found = found.children.Find(c => c.gameObject.name == part)) == null) return null;
			return found;
		}
	}

	public class RectTransform : Transform { }

	public class MonoBehaviour : Component
	{
		class Timer { public string method; public float at, repeat; }

		internal bool awoken, started;
		readonly List<Coroutine> coroutines = new List<Coroutine>();
		readonly List<Timer> timers = new List<Timer>();

		internal bool Alive => !gameObject.destroyed && gameObject.activeInHierarchy;

		// Awake once, when the object is first active; OnEnable on every activation.
		internal void Enable()
		{
			if (Host.building) return;
			if (!awoken) { awoken = true; Send("Awake"); }
			if (Alive) Send("OnEnable");
		}

		/// <summary>
		/// Deactivation only drops coroutines here; Unity also sends OnDisable.
		/// </summary>
		internal void Disable() => coroutines.Clear();

		// Calls a life-cycle method by name, as the engine does; an exception in it is logged, not thrown.
		internal void Send(string method, params object[] args)
		{
			try { GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(c => c.routine == routine);

		void Step(Coroutine c)
		{
			if (c.frame == Time.frameCount || !Host.Reached(c.wakeAt)) return;
			c.frame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) coroutines.Remove(c);
			else c.wakeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			timers.Add(new Timer { method = methodName, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => timers.RemoveAll(t => t.method == methodName);

		internal void Tick()
		{
			foreach (Coroutine c in coroutines.ToArray()) if (coroutines.Contains(c)) Step(c);
			foreach (Timer t in timers.ToArray())
				while (timers.Contains(t) && Host.Reached(t.at) && Alive)
				{
					if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
					Send(t.method);
				}
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float wakeAt;
		internal int frame; // the frame it last ran in: one step a frame
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class Camera : Component { }
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class BoxCollider2D : Component { public bool enabled = true; }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip?.name);
	}

	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class HideInInspector : Attribute { }

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
	}

	public static class Time
	{
		/// <summary>
		/// In this stub every frame lasts exactly 0.02 s. In Unity, deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + (message is Exception e ? e.Message : message));
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string levelName) => Host.loading = new AsyncOperation { scene = levelName };
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
	}

	public static class Resources
	{
		// A file of that name under Resources/ beside the program stands for the asset; it loads as a blank object.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
			GameObject asset = new GameObject(Path.GetFileName(path));
			GameObject.scene.Remove(asset);
			return asset;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextDouble never gives 1 here, while Unity's Random.value includes 1.0.
		/// </summary>
		public static float value => (float)random.NextDouble();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + new Vector3(-b.x, -b.y, -b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0, 1); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	// Stands for a Java object reached through JNI: the wrapped object's method of that name is called.
	public class AndroidJavaObject
	{
		readonly object javaObject;
		public AndroidJavaObject(object javaObject) { this.javaObject = javaObject; }

		public T Call<T>(string methodName, params object[] args)
		{
			MethodInfo method = javaObject?.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			try { return (T)method.Invoke(javaObject, args); }
			catch (TargetInvocationException e) { throw new Exception(e.InnerException.Message); }
		}
	}

	// What the engine itself does: loads scenes the start builds in code, runs frames, passes input and app focus on.
	public static class Host
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool building;
		internal static AsyncOperation loading;
		internal static readonly List<(GameObject target, float at)> doomed = new List<(GameObject, float)>();

		internal static bool Reached(float at) => Time.time >= at - 0.001f;

		// A fresh start of the app: every object goes, then the first scene loads.
		public static void Start(string scene)
		{
			GameObject.scene.ForEach(g => g.keep = false);
			Time.frameCount = 0;
			Time.time = 0;
			loading = null;
			doomed.Clear();
			Load(scene);
		}

		static void Load(string scene)
		{
			foreach (GameObject g in GameObject.scene.ToArray()) if (!g.keep && g.transform.parent == null) g.Kill();
			building = true;
			scenes[scene]();
			building = false;
			foreach (GameObject g in GameObject.scene.ToArray())
				foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToArray())
					if (!behaviour.awoken && !g.destroyed && g.activeInHierarchy) behaviour.Enable();
			Debug.Log("Scene " + scene + " loaded");
		}

		static MonoBehaviour[] Live() => GameObject.scene.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray();

		public static void Frame()
		{
			Time.frameCount++;
			Time.time = (float)(Time.frameCount * (double)Time.deltaTime);
			foreach (MonoBehaviour b in Live()) if (!b.started && b.Alive) { b.started = true; b.Send("Start"); }
			foreach (MonoBehaviour b in Live()) if (b.Alive) b.Send("Update");
			foreach (MonoBehaviour b in Live()) if (b.Alive) b.Tick();
			foreach (var d in doomed.ToArray()) if (Reached(d.at)) { doomed.Remove(d); d.target.Kill(); }
			if (loading != null && loading.progress < 0.9f) loading.progress = 0.9f;
			else if (loading != null)
			{
				AsyncOperation done = loading;
				loading = null;
				Load(done.scene);
				done.progress = 1;
				done.isDone = true;
			}
			Input.released.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
		}

		public static void ReleaseKey(KeyCode key) => Input.released.Add(key);
		public static void Pause(bool paused) { foreach (MonoBehaviour b in Live()) b.Send("OnApplicationPause", paused); }
		public static GameObject Find(string name) => GameObject.scene.Find(g => g.name == name);
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
		public void SetNativeSize() { } // no renderer here: a sprite has no size to take
	}

	public class Button : Component { }
}

namespace UnityEngine.SceneManagement
{
	// SelectLevels imports this namespace; nothing of it is called.
	internal static class SceneNamespace { }
}
