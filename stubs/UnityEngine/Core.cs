/*
 * Stand-in for the Unity engine's object model, not Unity itself: the members that the game's scripts
 * and its example call, run on .NET. Engine holds the scene's root objects and runs a frame; Unity's
 * messages (Awake, Start, Update, OnMouseDown) are found by name, private ones too, as Unity does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static int nextId;
		internal int id = ++nextId;
		public virtual string name { get; set; }

		public int GetInstanceID() => id;

		public static Object Instantiate(Object original) => ((GameObject)original).Clone();

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.All().Where(g => g.activeInHierarchy && type.IsInstanceOfType(g)).ToArray();

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			copy.id = ++Object.nextId;
			return copy;
		}

		// Unity points a clone's references into the copied tree at the copies; see Button.
		internal virtual void Remap(IDictionary<object, object> copies) { }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal void Send(string message) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy =>
			activeSelf && (transform.parent == null ? Engine.roots.Contains(transform) : transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (inScene)
				Engine.roots.Add(transform);
		}

		/// <summary>An object kept out of the scene, for Instantiate to clone, as a prefab is.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Wake(this);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake(this);
		}

		public void SendMessage(string methodName)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Send(methodName);
		}

		/// <summary>The first active object of that name, or of that path's last names ("a/b/c").</summary>
		public static GameObject Find(string name)
		{
			string[] names = name.Split('/');
			return Engine.All().FirstOrDefault(g => g.activeInHierarchy && EndsWith(g.transform, names));
		}

		static bool EndsWith(Transform t, string[] names)
		{
			for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != names[i])
					return false;
			return true;
		}

		// Awake, once, on each behaviour that is active in the scene, but not while a scene is built.
		internal static void Wake(GameObject g)
		{
			if (Engine.loading || !g.activeInHierarchy)
				return;
			foreach (var behaviour in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				behaviour.awoken = true;
				behaviour.Send("Awake");
			}
			foreach (Transform child in g.transform)
				Wake(child.gameObject);
		}

		internal GameObject Clone()
		{
			var copies = new Dictionary<object, object>();
			var clone = Copy(this, copies);
			foreach (var component in copies.Values.OfType<Component>())
				component.Remap(copies);
			clone.name = name + "(Clone)";
			Engine.roots.Add(clone.transform);
			Wake(clone);
			return clone;
		}

		static GameObject Copy(GameObject original, IDictionary<object, object> copies)
		{
			var copy = new GameObject(original.name, false) { activeSelf = original.activeSelf };
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (var component in original.components)
			{
				var c = component.Copy();
				c.gameObject = copy;
				if (c is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(c);
				copies[component] = c;
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, copies).transform.Attach(copy.transform);
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		public Transform parent { get; private set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		/// <summary>A child, or a path of children, active or not.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null)
					return null;
			return t;
		}

		/// <summary>Keeps the world position, as Unity does by default.</summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			if (parent == null)
				Engine.roots.Remove(this);
			else
				parent.children.Remove(this);
			Attach(p);
			position = world;
		}

		internal void Attach(Transform p)
		{
			parent = p;
			if (p == null)
				Engine.roots.Add(this);
			else
				p.children.Add(this);
		}
	}

	/// <summary>
	/// What the engine's player loop does for this game: loads scenes through BuildScene, the program's
	/// builder of a scene's objects, and runs frames (Start, mouse presses, Update, scene loads).
	/// </summary>
	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static bool loading;
		internal static int? pendingScene;
		internal static int activeScene;

		public static Action<int> BuildScene;

		public static IList<GameObject> Roots => roots.Select(t => t.gameObject).ToList();

		internal static IEnumerable<GameObject> All()
		{
			var all = new List<GameObject>();
			void Add(Transform t)
			{
				all.Add(t.gameObject);
				foreach (Transform child in t)
					Add(child);
			}
			roots.ToList().ForEach(Add);
			return all;
		}

		/// <summary>Empties the world, kept objects too, for a new start of the program.</summary>
		public static void Reset()
		{
			roots.Clear();
			pendingScene = null;
			Input.Clear();
		}

		public static void Frame()
		{
			Starts();
			if (Input.clicked && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
				hit.transform.gameObject.SendMessage("OnMouseDown");
			Starts();
			foreach (var behaviour in Behaviours().Where(b => b.started))
				if (behaviour.gameObject.activeInHierarchy)
					behaviour.Send("Update");
			Input.Clear();
			Time.time += 1 / 60f;
			if (pendingScene is int index)
				Load(index);
			Starts();
		}

		static List<MonoBehaviour> Behaviours() =>
			All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		// Start runs before a behaviour's first Update and before the next input; those that a Start
		// creates get theirs too.
		static void Starts()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0)
				foreach (var behaviour in fresh)
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
		}

		static void Load(int index)
		{
			pendingScene = null;
			roots.RemoveAll(t => !t.gameObject.kept);
			activeScene = index;
			loading = true;
			BuildScene(index);
			loading = false;
			Roots.ToList().ForEach(GameObject.Wake);
		}
	}
}
