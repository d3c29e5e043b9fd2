// Stand-in for UnityEngine's objects (not the real engine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections.Generic;
using System.Linq;
using Headless;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool dead;
		public virtual string name { get; set; }

		static bool Alive(Object o) => o is not null && !o.dead;
		/// <summary>As in Unity, a destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is null ? dead : ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>
		/// Destruction takes effect at once in this stub: the object is marked dead, and for a
		/// GameObject so are its whole subtree and their components, which are also dropped from
		/// Engine.all. Unity instead waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var t in g.transform.Tree().ToList())
				{
					t.gameObject.dead = true;
					t.gameObject.comps.ForEach(c => c.dead = true);
					Engine.all.Remove(t.gameObject);
				}
				g.transform.SetParentRaw(null);
			}
			else if (o is Component c && o is not Transform)
			{
				c.dead = true;
				c.gameObject.comps.Remove(c);
			}
			else if (o is not null)
				o.dead = true;
		}

		/// <summary>Components of the given type on active objects.</summary>
		public static Object[] FindObjectsOfType(Type t) =>
			Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).Where(t.IsInstanceOfType).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.all.Add(this);
		}

		public bool activeInHierarchy => !dead && self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>Get: active in the hierarchy; set: SetActive.</summary>
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value)
		{
			self = value;
			Engine.Wake(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (var t in transform.Tree())
				t.gameObject.self = value;
			Engine.Wake(this);
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			comps.Add(c);
			return c;
		}
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			Engine.Fill(c, 0);
			Attach(c);
			Engine.Wake(this);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public void SendMessage(string method) => Engine.Send(this, method, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => Engine.Send(this, method, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions options) => Engine.Send(this, method, null, false, options);
		public void SendMessage(string method, object value, SendMessageOptions options) => Engine.Send(this, method, value, true, options);

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public void SendMessage(string method, SendMessageOptions options) => gameObject.SendMessage(method, options);
		public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing it calls no OnEnable or OnDisable in this stub, unlike Unity, which calls them
		/// for a behaviour on an active object.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	/// <summary>Position and rotation relative to the parent (no scale).</summary>
	public sealed class Transform : Component
	{
		Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => par is null ? localPosition : par.position + par.rotation * localPosition;
			set => localPosition = par is null ? value : Quaternion.Inverse(par.rotation) * (value - par.position);
		}
		public Quaternion rotation
		{
			get => par is null ? localRotation : par.rotation * localRotation;
			set => localRotation = par is null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => par;
			set { var p = position; var r = rotation; SetParentRaw(value); position = p; rotation = r; }
		}
		internal void SetParentRaw(Transform p)
		{
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
		}
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, Vector3.one);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		/// <summary>A child by name, or a path of names split by '/'.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var n in path.Split('/'))
				if ((t = t.kids.FirstOrDefault(k => k.name == n)) is null)
					return null;
			return t;
		}
		internal IEnumerable<Transform> Tree() => new[] { this }.Concat(kids.ToArray().SelectMany(k => k.Tree()));
	}
}
