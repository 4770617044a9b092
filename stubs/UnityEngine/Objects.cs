// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour, with the behaviours shared/DESIGN.md lists. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be cloned in this stub, and a component argument throws an
		/// InvalidCastException; Unity's Instantiate also accepts a component, copies its object
		/// and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
		/// <summary>
		/// Only whole objects can be destroyed here, and a component argument throws an
		/// InvalidCastException; Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
		public static void DestroyObject(Object obj) => Destroy(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep, prefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			prefab = Engine.makingPrefab;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (!prefab) Engine.objects.Add(this);
		}

		public bool active
		{
			get => !destroyed && self && (transform.parent == null || transform.parent.gameObject.active);
			set
			{
				bool was = active;
				self = value;
				if (!was && active) Engine.AwakeTree(this);
			}
		}

		public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b && active) Engine.Awake(b);
			return c;
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();

		public void SendMessage(string method) => Send(method, null);

		/// <summary>Calls the method on each behaviour of the object, with its argument.</summary>
		internal void Send(string method, object arg)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) Engine.Call(b, method, arg);
		}

		public static GameObject Find(string name) => Engine.objects.Find(g => Engine.IsLive(g) && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => Engine.IsLive(g) && g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => Engine.IsLive(g) && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public void SendMessage(string method) => gameObject.SendMessage(method);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public static void print(object message) => Engine.Print("print " + message);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class Transform : Component
	{
		Vector3 local;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position is only the sum of local offsets up the parent chain; unlike Unity,
			// parent rotation and localScale play no part.
			get => up == null ? local : up.position + local;
			set => local = up == null ? value : value - up.position;
		}
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 world = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = world;
			}
		}
		public int childCount => children.Count;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
	}
}
