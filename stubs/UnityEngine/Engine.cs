// Stand-in for the engine's player loop: it keeps the scene's objects, sends the messages (Awake,
// OnEnable, Start, Update, LateUpdate, FixedUpdate, OnGUI, OnDisable, OnDestroy) and runs Invoke calls
// on a fixed step of 1/30 s, and loads scenes at the end of a frame through the host's builder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Call { public MonoBehaviour target; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly HashSet<Component> awake = new HashSet<Component>(), started = new HashSet<Component>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		internal static int run;

		/// <summary>Builds the objects of the named scene; the host sets it.</summary>
		public static Action<string> SceneBuilder;
		public static string LoadedScene { get; internal set; } = "";

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		internal static IEnumerable<Object> FindAll(Type t)
		{
			foreach (GameObject o in objects.ToList())
			{
				if (o.destroyed || !o.activeInHierarchy) continue;
				if (t.IsInstanceOfType(o)) yield return o;
				foreach (Component c in o.components.ToList())
					if (!c.destroyed && t.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) yield return c;
			}
		}

		static MethodInfo Method(Type t, string name, bool withArg)
		{
			if (methods.TryGetValue((t, name + withArg), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0)).FirstOrDefault();
			return methods[(t, name + withArg)] = m;
		}

		/// <summary>Calls a message by name on a component, with its argument when the method takes one.</summary>
		public static object Send(Component c, string name, object arg, bool either)
		{
			MethodInfo m = Method(c.GetType(), name, arg != null) ?? (either ? Method(c.GetType(), name, arg == null) : null);
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static void Wake(Component c)
		{
			if (awake.Add(c)) Send(c, "Awake", null, false);
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable", null, false);
		}

		internal static void Activate(GameObject o, bool on)
		{
			foreach (Component c in o.components.ToList())
			{
				if (on) Wake(c);
				else if (c is Behaviour b && b.enabled) Send(c, "OnDisable", null, false);
			}
			foreach (Transform child in o.transform.children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		internal static void Destroy(Object o)
		{
			if (!ReferenceEquals(o, null) && !doomed.Contains(o)) doomed.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyNow(c);
				go.transform.parent = null;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable", null, false);
				if (awake.Contains(c)) Send(c, "OnDestroy", null, false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				awake.Remove(c);
				started.Remove(c);
				invokes.RemoveAll(i => i.target == c);
			}
		}

		static IEnumerable<Behaviour> Running()
		{
			foreach (GameObject o in objects.ToList())
				if (!o.destroyed && o.activeInHierarchy)
					foreach (Component c in o.components.ToList())
						if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) yield return b;
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Running().ToList())
				if (started.Contains(b) && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message, null, false);
		}

		/// <summary>Runs one frame of the game.</summary>
		public static void Step()
		{
			Time.Advance();
			UnityEngine.WiiU.GamePad.NextFrame();
			foreach (Behaviour b in Running())
				if (started.Add(b)) Send(b, "Start", null, false);
			// FixedUpdate is sent exactly once per frame, just before Update. Unity runs it on its
			// own fixed timestep instead, which may call it zero times or several times in one
			// frame.
			Each("FixedUpdate");
			Each("Update");
			foreach (Call call in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			{
				invokes.Remove(call);
				if (!call.target.destroyed) Send(call.target, call.method, null, false);
			}
			Each("LateUpdate");
			GUI.Begin();
			Each("OnGUI");
			foreach (Object o in doomed.ToList()) DestroyNow(o);
			doomed.Clear();
			if (pendingScene != null) LoadNow();
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds * 30); i < n; i++) Step();
		}

		internal static void LoadScene(string name) { pendingScene = name; }

		static void LoadNow()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject o in objects.ToList())
				if (o.transform.parent == null && !o.keep) DestroyNow(o);
			invokes.RemoveAll(i => i.target.destroyed);
			LoadedScene = name;
			SceneBuilder?.Invoke(name);
		}

		/// <summary>Loads a scene at once (the host's start).</summary>
		public static void Load(string name) { pendingScene = name; LoadNow(); }

		/// <summary>Makes an inactive object an asset to instantiate from (a prefab): it leaves the scene
		/// and becomes active for its copies.</summary>
		public static GameObject Prefab(GameObject o)
		{
			foreach (Transform t in o.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
			o.SetActiveQuiet();
			return o;
		}

		/// <summary>Forgets every object and setting: a fresh start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToList()) DestroyNow(o);
			run++;
			objects.Clear(); invokes.Clear(); awake.Clear(); started.Clear(); doomed.Clear();
			pendingScene = null; LoadedScene = "";
			Time.Reset();
			PlayerPrefs.DeleteAll();
			UnityEngine.WiiU.GamePad.Release();
		}

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
			foreach (GameObject o in map.Values.OfType<GameObject>())
				if (o.activeInHierarchy) foreach (Component c in o.components.ToList()) Wake(c);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(false);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, including private and non-serialized ones,
				// and leaves lists and arrays shared between the original and the copy. Unity's
				// Instantiate copies only serialized fields and gives the copy its own lists and
				// arrays. As in Unity, references into the cloned tree are remapped afterwards.
				var clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
			if (original.activeSelf) copy.SetActiveQuiet();
			return copy;
		}
	}
}
