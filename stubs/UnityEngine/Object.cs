// Plain stand-in for the Unity engine (a host program, not rebuilt): objects, game objects and
// their components, with the engine's null rule (a destroyed object == null) and life cycle.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object copy() { return (Object)MemberwiseClone(); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.destroyQueue.Add((GameObject)obj); }
		/// <summary>
		/// Unity's Destroy removes just a component, and its DontDestroyOnLoad accepts a component
		/// for its game object; both calls here cast to GameObject, so passing a component throws
		/// an InvalidCastException.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { Engine.kept.Add((GameObject)obj); }
		public static T[] FindObjectsOfType<T>() where T : Component { return Engine.active<T>().ToArray(); }

		/// <summary>Copies the whole hierarchy with its components' field values; references inside it
		/// point to the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.clone(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				for (System.Type type = pair.Value.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = field.GetValue(pair.Value) as Object;
						if (!ReferenceEquals(value, null) && map.ContainsKey(value)) field.SetValue(pair.Value, map[value]);
					}
			copy.transform.parentTransform = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.add(copy);
			if (copy.activeSelf) Engine.enable(copy);
			return original is GameObject ? copy : (Object)copy.GetComponent(original.GetType());
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable runs here, unlike Unity, which calls Awake at once when a
			// component is added to an active object.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(System.Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component)) return component;
			return null;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool wasActive = activeInHierarchy;
			if (wasActive && Engine.objects.Contains(this)) Engine.disable(this);
			activeSelf = value;
			if (!wasActive && activeInHierarchy && Engine.objects.Contains(this)) Engine.enable(this);
		}

		/// <summary>
		/// Matches the name exactly, unlike Unity, which treats a '/' in the name as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.find(go => go.name == name); }
		public static GameObject FindWithTag(string tag) { return Engine.find(go => go.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		internal static GameObject clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = (GameObject)source.copy();
			copy.name = source.name + "(Clone)";
			copy.components = new List<Component>();
			map[source] = copy;
			foreach (Component component in source.components)
			{
				Component c = (Component)component.copy();
				c.gameObject = copy;
				if (c is Behaviour) ((Behaviour)c).awoken = ((Behaviour)c).started = false;
				copy.components.Add(c);
				map[component] = c;
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = clone(child.gameObject, map);
				childCopy.name = child.gameObject.name;
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 _position;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation;

		/// <summary>The world position; children move with it.</summary>
		public Vector3 position
		{
			get { return _position; }
			set
			{
				Vector3 delta = value - _position;
				_position = value;
				foreach (Transform child in children) child.position = child.position + delta;
			}
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Transform Find(string name)
		{
			// Only direct children are matched, by exact name; Unity's Transform.Find also follows
			// '/' paths.
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Writes to standard output, where Unity's print goes to Debug.Log.
		/// </summary>
		public static void print(object message) { System.Console.WriteLine(message); }

		/// <summary>Runs to the first yield at once; `yield return 0` waits a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		/// <summary>Calls the parameterless method of that name, private ones included, after delay
		/// seconds.</summary>
		public void Invoke(string methodName, float delay)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + delay });
		}
	}
}
