// Stand-in for the Unity engine: objects, components, the transform tree, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		/// <summary>
		/// Clones the whole tree of the original's GameObject; references inside the tree point to
		/// the clone's own parts, lists and arrays are copied, private fields start fresh.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			var clone = CloneTree(root, map, pairs);
			foreach (var p in pairs) {
				for (var t = p.Key.GetType(); t != null; t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
						f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map));
					}
				}
			}
			if (clone.activeInHierarchy) {
				clone.Awaken();
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			// The clone keeps the source's name here, whereas Unity adds "(Clone)" to it.
			var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = go;
			foreach (var c in source.components.Where(c => !c.destroyed)) {
				var copy = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (var child in source.transform.children.Where(t => !t.destroyed)) {
				var copy = CloneTree(child.gameObject, map, pairs);
				copy.transform.parent_ = go.transform;
				go.transform.children.Add(copy.transform);
			}
			return go;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o is not null) {
				return map.ContainsKey(o) ? map[o] : o;
			}
			var array = value as Array;
			if (array != null) {
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) {
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			return value;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		/// <summary>
		/// Marks the object destroyed at once; it leaves the scene at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) {
				return;
			}
			var go = obj as GameObject;
			if (go is not null) {
				foreach (var g in PlayerLoop.Tree(go)) {
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
				}
			}
			// In this stub the object equals null right after Destroy. In Unity it still compares
			// non-null until the end of the frame.
			obj.destroyed = true;
			PlayerLoop.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		readonly Transform transform_;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform_ = (Transform)Attach(new Transform(), false);
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return transform_; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy) {
				Awaken();
			}
		}

		internal Component Attach(Component c, bool awake)
		{
			c.gameObject_ = this;
			components.Add(c);
			if (awake && !PlayerLoop.building && activeInHierarchy) {
				PlayerLoop.Awake(c);
			}
			return c;
		}

		/// <summary>
		/// Runs Awake once on each component of the active part of this tree.
		/// </summary>
		internal void Awaken()
		{
			if (PlayerLoop.building) {
				return;
			}
			foreach (var c in GetComponentsInChildren<Component>()) {
				PlayerLoop.Awake(c);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Attach(Activator.CreateInstance<T>(), true);
		}

		public T GetComponent<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (destroyed || !(includeInactive || activeInHierarchy)) {
				return;
			}
			found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (var child in transform.children.ToList()) {
				child.gameObject.Collect(found, includeInactive);
			}
		}

		/// <summary>
		/// Calls the named method on every script of this object, as a tap or a click would.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) {
				PlayerLoop.Call(b, methodName);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;

		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_.transform; } }
		public string tag { get { return gameObject_.tag; } }

		public T GetComponent<T>()
		{
			return gameObject_.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject_.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	/// <summary>
	/// Position and scale along the tree; rotation is kept as Euler angles and does not turn the
	/// children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parent_; }
			set { SetParent(value); }
		}

		public Vector3 position {
			get { return parent_ is null ? localPosition : parent_.Point(localPosition); }
		}

		Vector3 Point(Vector3 p)
		{
			var q = localPosition + Vector3.Scale(localScale, p);
			return parent_ is null ? q : parent_.Point(q);
		}

		Vector3 InversePoint(Vector3 w)
		{
			var q = (parent_ is null ? w : parent_.InversePoint(w)) - localPosition;
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		/// <summary>
		/// Moves this transform under parent and keeps its world position.
		/// </summary>
		public void SetParent(Transform parent)
		{
			var world = position;
			if (parent_ is not null) {
				parent_.children.Remove(this);
			}
			parent_ = parent;
			if (parent is not null) {
				parent.children.Add(this);
			}
			localPosition = parent is null ? world : parent.InversePoint(world);
			if (gameObject.activeInHierarchy) {
				gameObject.Awaken();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}
}
