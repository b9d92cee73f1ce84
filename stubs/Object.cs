// Stand-in for the game engine (see README.md): objects, the scene and its look-ups, copying
// prefabs and destroying objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>Gone at the end of the frame in which Time.time reaches the delay.</summary>
		public static void Destroy(Object obj, float seconds)
		{
			if (obj)
				Engine.destroys.Add((obj, Time.time + seconds));
		}

		/// <summary>Copies the whole hierarchy; references inside it point at the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject may be passed: a component throws InvalidCastException here,
			// unlike Unity, which copies the component's object and returns the copied component.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			// MemberwiseClone copies every field, private ones too, and only fields holding an
			// Object directly are pointed at the copy; Unity copies serialized fields only and
			// also remaps references inside arrays and lists.
			foreach (Object o in copies.Values)
				if (o is Component c)
					for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.GetValue(c) is Object target && copies.TryGetValue(target, out Object mapped))
								f.SetValue(c, mapped);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Join();
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = (GameObject)source.MemberwiseClone();
			copies[source] = copy;
			copy.components = new List<Component>();
			foreach (Component c in source.components) {
				Component cc = (Component)c.MemberwiseClone();
				cc.owner = copy;
				if (cc is Renderer r && r.material != null)
					r.material = new Material { color = r.material.color, name = r.material.name };
				copies[c] = cc;
				copy.components.Add(cc);
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			if (parent != null)
				parent.children.Add(copy.transform);
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}
	}

	public enum PrimitiveType { Cube }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { owner = this });
			Engine.scene.Add(this);
			inScene = true;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }

		public bool active { get { return activeSelf; } set { activeSelf = value; } }
		public void SetActive(bool value) { activeSelf = value; }

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf)
						return false;
				return true;
			}
		}

		/// <summary>For the start: adds a component, as the editor would.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { owner = this };
			components.Add(c);
			if (inScene)
				Engine.Awake(c);
			return c;
		}

		/// <summary>For the start: takes this object and its children out of the scene, to serve as a prefab.</summary>
		public GameObject AsPrefab()
		{
			foreach (GameObject g in Hierarchy()) {
				g.inScene = false;
				Engine.scene.Remove(g);
			}
			return this;
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Hierarchy())
					yield return g;
		}

		internal void Join()
		{
			foreach (GameObject g in Hierarchy()) {
				g.inScene = true;
				Engine.scene.Add(g);
			}
			foreach (GameObject g in Hierarchy())
				foreach (Component c in g.components)
					Engine.Awake(c);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] found = GetComponentsInChildren(type);
			return found.Length > 0 ? found[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject g in Hierarchy())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
			return found.ToArray();
		}

		/// <summary>
		/// A name with a slash is compared whole here, unlike Unity, which reads it as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.scene)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject cube = new GameObject("Cube");
			cube.AddComponent<Renderer>().material = new Material();
			cube.AddComponent<BoxCollider>();
			return cube;
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		/// <summary>
		/// Setting name on a component goes to the base setter and renames only the component,
		/// unlike Unity, which renames its game object.
		/// </summary>
		public override string name { get { return owner.name; } }
		public string tag { get { return owner.tag; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public AudioSource audio { get { return (AudioSource)owner.GetComponent(typeof(AudioSource)); } }
		public Collider collider { get { return (Collider)owner.GetComponent(typeof(Collider)); } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }

		/// <summary>Calls the method on every component of this object, converting the argument; no receiver is no error.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Component c in owner.components.ToArray())
				Engine.Send(c, methodName, value);
		}
	}

	public class MonoBehaviour : Component
	{
	}
}
