// Stand-in for the Unity engine: the player loop, scene loading and the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
	}

	/// <summary>
	/// The engine's part that a start drives: scenes registered by name, and one frame at a time.
	/// </summary>
	public static class PlayerLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static bool building;
		internal static string pendingScene;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		public static void Register(string sceneName, Action build)
		{
			scenes[sceneName] = build;
		}

		/// <summary>
		/// Moves the clock on, runs Start and Update, then removes what was destroyed and loads a
		/// scene that was asked for.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.time += seconds;
			foreach (var b in Behaviours().Where(b => !b.started)) {
				if (Runs(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in Behaviours().Where(b => b.started)) {
				if (Runs(b)) {
					Call(b, "Update");
				}
			}
			while (destroyQueue.Count > 0) {
				var queue = destroyQueue.ToList();
				destroyQueue.Clear();
				queue.ForEach(Remove);
			}
			if (pendingScene != null) {
				Load();
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Remove(Object o)
		{
			var go = o as GameObject;
			if (go is null) {
				var c = (Component)o;
				Gone(c);
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.transform.parent is not null) {
				go.transform.parent.children.Remove(go.transform);
			}
			foreach (var g in Tree(go).ToList()) {
				g.components.ForEach(Gone);
				objects.Remove(g);
			}
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
		}

		static void Gone(Component c)
		{
			c.destroyed = true;
			var b = c as MonoBehaviour;
			if (b is not null && b.awoken) {
				b.awoken = false;
				Call(b, "OnDestroy");
			}
		}

		/// <summary>
		/// Every object of the old scene is destroyed; the new scene is built, then woken.
		/// </summary>
		static void Load()
		{
			var name = pendingScene;
			pendingScene = null;
			if (!scenes.ContainsKey(name)) {
				throw new ArgumentException("no scene named " + name);
			}
			foreach (var go in objects.ToList()) {
				go.destroyed = true;
				go.components.ForEach(Gone);
			}
			objects.Clear();
			building = true;
			try {
				scenes[name]();
			} finally {
				building = false;
			}
			foreach (var go in objects.Where(o => o.transform.parent is null).ToList()) {
				go.Awaken();
			}
		}

		internal static void Awake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b is not null && !b.awoken && !b.destroyed) {
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		/// <summary>
		/// Calls a message method by name, public or not, declared on the class or a base class.
		/// </summary>
		internal static void Call(MonoBehaviour b, string method)
		{
			var key = Tuple.Create(b.GetType(), method);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (var t = b.GetType(); t != null && m == null; t = t.BaseType) {
					m = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			if (m == null) {
				return;
			}
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene is replaced at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			PlayerLoop.pendingScene = sceneName;
		}
	}
}
