// Plain stand-in for the Unity engine (a host program, not rebuilt): the scene list, the frame loop
// with the life-cycle calls, scene loading, 2D physics queries and input. The start program
// drives it.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		public static string sceneName;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static string levelToLoad;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invocation { public MonoBehaviour target; public string method; public float time; }

		/// <summary>Builds a scene: all its objects exist before any Awake runs.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !kept.Contains(go)) destroy(go);
			sceneName = name;
			int first = objects.Count;
			scenes[name]();
			foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
				if (go.transform.parent == null && go.activeSelf) enable(go);
		}

		/// <summary>Takes a template out of the scene, as a prefab asset.</summary>
		public static T Prefab<T>(T component) where T : Component
		{
			foreach (GameObject go in hierarchy(component.gameObject)) objects.Remove(go);
			return component;
		}

		/// <summary>One frame: clicks, Start, FixedUpdate, Update, coroutines, invokes, then
		/// destruction and a scene load at its end.</summary>
		public static void Frame(Vector2? click = null, string typed = "")
		{
			Time.time += Time.deltaTime;
			Input.inputString = typed;
			Input.mouseUp = click != null;
			if (click != null)
			{
				Input.mousePosition = Camera.main.WorldToScreenPoint(click.Value);
				Collider2D hit = null;
				foreach (Collider2D collider in Physics2D.OverlapPointAll(click.Value))
					if (hit == null || collider.transform.position.z <= hit.transform.position.z) hit = collider;
				if (hit != null) send(hit.gameObject, "OnMouseUp");
			}
			List<Behaviour> behaviours = active<Behaviour>();
			// Coroutines started in this frame resume from the next one.
			var routines = coroutines.ToArray();
			foreach (Behaviour b in behaviours) if (live(b) && !b.started) { b.started = true; call(b, "Start"); }
			foreach (Behaviour b in behaviours) if (live(b)) call(b, "FixedUpdate");
			foreach (Behaviour b in behaviours) if (live(b)) call(b, "Update");
			foreach (var routine in routines)
				if (routine.Key == null || !routine.Key.gameObject.activeInHierarchy || !routine.Value.MoveNext())
					coroutines.Remove(routine);
			foreach (Invocation invocation in invokes.ToArray())
				if (invocation.time <= Time.time + 1e-4f)
				{
					invokes.Remove(invocation);
					if (invocation.target != null && invocation.target.gameObject.activeInHierarchy) call(invocation.target, invocation.method);
				}
			Input.mouseUp = false;
			Input.inputString = "";
			foreach (GameObject go in destroyQueue.ToArray()) destroy(go);
			destroyQueue.Clear();
			string level = levelToLoad;
			levelToLoad = null;
			if (level != null) LoadScene(level);
		}

		static bool live(Behaviour b) { return b.enabled && b != null && b.gameObject.activeInHierarchy; }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += Time.deltaTime) Frame();
		}

		/// <summary>Sends OnApplicationPause to every active behaviour.</summary>
		public static void Pause()
		{
			foreach (Behaviour b in active<Behaviour>()) call(b, "OnApplicationPause");
		}

		/// <summary>Closes the app: every object is disabled, then removed.</summary>
		public static void Quit()
		{
			kept.Clear();
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) destroy(go);
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			levelToLoad = null;
		}

		internal static void add(GameObject go)
		{
			foreach (GameObject child in hierarchy(go)) objects.Add(child);
		}

		internal static List<GameObject> hierarchy(GameObject go)
		{
			var list = new List<GameObject> { go };
			foreach (Transform child in go.transform.children) list.AddRange(hierarchy(child.gameObject));
			return list;
		}

		/// <summary>Awake (the first time) and OnEnable for the object and its active children.</summary>
		internal static void enable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				if (!b.awoken) { b.awoken = true; call(b, "Awake"); }
				if (b.enabled && !go.destroyed) call(b, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) enable(child.gameObject);
		}

		internal static void disable(GameObject go)
		{
			foreach (GameObject child in hierarchy(go))
				if (child.activeInHierarchy)
					foreach (Component c in child.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).enabled && ((Behaviour)c).awoken) call((Behaviour)c, "OnDisable");
		}

		static void destroy(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) disable(go);
			go.transform.parent = null;
			foreach (GameObject child in hierarchy(go))
			{
				child.destroyed = true;
				foreach (Component c in child.components) c.destroyed = true;
				objects.Remove(child);
				kept.Remove(child);
			}
		}

		internal static List<T> active<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) list.Add((T)c);
			return list;
		}

		internal static GameObject find(System.Predicate<GameObject> match)
		{
			return objects.Find(go => go.activeInHierarchy && match(go));
		}

		/// <summary>Calls the method of that name on every behaviour of the object, as SendMessage.</summary>
		internal static void send(GameObject go, string method)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour) call((Behaviour)c, method);
		}

		/// <summary>Calls a parameterless method by name, private ones included; what it throws is
		/// logged, as the engine does.</summary>
		internal static void call(Behaviour target, string method)
		{
			string key = target.GetType().FullName + "." + method;
			MethodInfo info;
			if (!methods.TryGetValue(key, out info))
			{
				for (System.Type type = target.GetType(); info == null && type != null; type = type.BaseType)
					info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				methods[key] = info;
			}
			if (info == null) return;
			try { info.Invoke(target, null); }
			catch (TargetInvocationException e) { System.Console.Error.WriteLine(e.InnerException); }
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		/// <summary>The folder of saved data; the PERSISTENT_DATA_PATH environment variable moves it.</summary>
		public static string persistentDataPath
		{
			get
			{
				return System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? System.IO.Path.Combine(
					System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "board-game");
			}
		}
	}

	public static class Input
	{
		public static string inputString = "";
		public static Vector3 mousePosition;
		internal static bool mouseUp;
		public static bool GetMouseButtonUp(int button) { return mouseUp && button == 0; }
	}

	public static class Physics2D
	{
		/// <summary>The enabled colliders of active objects whose box holds the point.</summary>
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return Engine.active<Collider2D>().FindAll(c => c.enabled && c.Contains(point)).ToArray();
		}
	}
}
