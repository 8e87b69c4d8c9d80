// Stand-in for Unity's UnityEngine (not Unity's code): the object model the game's scripts use.
// Object with Unity's null for destroyed objects, Instantiate (clones a whole tree) and Destroy (at
// the end of the frame); GameObject, Component, Behaviour, MonoBehaviour and Transform. The frame
// loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones the template's whole tree into the scene's root at the given position.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned in this stub. A Component argument throws an
			// InvalidCastException, unlike Unity, which clones the component's object and returns
			// the copied component.
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(source, map);
			foreach (var pair in map)
				if (pair.Key is Component c)
					CopyFields(c, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			Host.AddRoot(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components)
				if (!(c is Transform))
					map[c] = copy.Add(c.GetType());
			foreach (var child in source.transform.children)
			{
				var childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Copies every instance field not marked NonSerialized, private ones included. It
			// hands list and array references over as they are, unlike Unity, which copies only
			// serialized fields and gives the clone its own copies of serialized lists and arrays.
			for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					var value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out var inner))
						value = inner;
					f.SetValue(to, value);
				}
		}

		/// <summary>Takes effect at the end of the frame; null does nothing.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Host.destroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isSceneRoot;
		internal bool awoken;

		public Transform transform { get; private set; }

		/// <summary>A new object joins the current scene.</summary>
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			if (inScene)
				Host.AddRoot(this);
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Host.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool inScene
		{
			get
			{
				var t = transform;
				while (t.parent != null)
					t = t.parent;
				return t.gameObject.isSceneRoot && !destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (active && !value)
				Host.StopRoutines(this);
			active = value;
		}

		/// <summary>An active object by name, or by path ("/Root/Child" from the root, "Parent/Child"
		/// anywhere); null when none.</summary>
		public static GameObject Find(string name)
		{
			var path = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				var t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == path[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || t == null))
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null here, and so does an undefined tag, which
			// Unity rejects with an exception.
			foreach (var go in Host.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in this stub, so changing it calls no OnEnable or OnDisable,
		/// unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.StartRoutine(this, routine);
			return new Coroutine();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, next = Host.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Host.invokes.Exists(i => i.owner == this && i.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position in the world = parent's world position + localPosition scaled by the parent's
	/// scale; rotation is kept but moves nothing.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		internal Vector3 lossyScale
		{
			get
			{
				if (parentTransform == null)
					return localScale;
				return Scale(parentTransform.lossyScale, localScale);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
					return localPosition;
				return parentTransform.position + Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				var s = parentTransform.lossyScale;
				var d = value - parentTransform.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var world = position;
				bool inScene = gameObject.inScene;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				else
					Host.roots.Remove(gameObject);
				gameObject.isSceneRoot = false;
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				else if (inScene)
					Host.AddRoot(gameObject);
				position = world;
			}
		}
	}
}
