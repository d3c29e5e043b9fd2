// Stand-in for the Unity player loop (not the real engine): the host API that loads scenes, runs frames and feeds input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Headless
{
	/// <summary>One item of an OnGUI pass: "button", "label" or "texture", its text or texture name, its screen rectangle.</summary>
	public class GuiItem
	{
		public string Kind;
		public string Text;
		public Rect Rect;
		public bool Enabled;
	}

	public static class Engine
	{
		/// <summary>Creates the objects of the scene of that name.</summary>
		public static Action<string> SceneBuilder;
		public static List<string> Output = new List<string>();
		/// <summary>What the last OnGUI pass drew, in order.</summary>
		public static List<GuiItem> Gui = new List<GuiItem>();
		public static event Action Resetting;
		/// <summary>How long an async scene load takes, in seconds of frames, while the current scene goes on.</summary>
		public const float AsyncLoadTime = 0.5f;

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static string load;
		static string loadAsync;
		static float loadAsyncLeft;
		static bool building;
		static List<Action> next = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static void Print(string line)
		{
			Console.Out.WriteLine(line);
			Output.Add(line);
		}

		public static void NextFrame(Action a) => next.Add(a);
		/// <summary>A tap is also a touch, as on a phone: it begins in the next frame and ends in the one after.</summary>
		public static void Tap(float x, float y)
		{
			Input.nextTap = new Vector2(x, y);
			Touch(TouchPhase.Began, Vector2.zero);
			NextFrame(() => Touch(TouchPhase.Ended, Vector2.zero));
		}
		public static void KeyUp(string name) => Input.nextKeys.Add(name);
		public static void Touch(TouchPhase phase, Vector2 delta) => Input.next.Add(new UnityEngine.Touch { phase = phase, deltaPosition = delta });
		public static void Tilt(float x) => Input.tilt = x;
		public static void Pause(bool paused)
		{
			foreach (var g in all.ToArray())
				if (g.activeInHierarchy)
					foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
						Call(m, "OnApplicationPause", paused, true);
		}

		/// <summary>Destroys the scene's objects, builds the named one, then Awake in creation order and the visibility messages.</summary>
		public static void LoadScene(string name)
		{
			Clear();
			Application.level = name;
			Print("scene " + name);
			building = true;
			try { SceneBuilder?.Invoke(name); }
			finally { building = false; }
			foreach (var g in all.ToArray())
				WakeOne(g);
			Visibility();
		}

		/// <summary>Starts loading the scene; it replaces the current one after AsyncLoadTime.</summary>
		internal static void LoadAsync(string name)
		{
			loadAsync = name;
			loadAsyncLeft = AsyncLoadTime;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
				Frame();
		}

		/// <summary>Input, queued actions, Start, Update, animation clocks, trigger contacts, visibility, one OnGUI pass, pending scene load
		/// (an async one once its load time has run).</summary>
		public static void Frame()
		{
			Input.Begin();
			var acts = next;
			next = new List<Action>();
			acts.ForEach(a => a());
			Time.time += Time.deltaTime;
			var objs = all.ToArray();
			foreach (var m in Scripts(objs))
				Begin(m);
			foreach (var m in Scripts(objs))
				if (Begin(m))
					Call(m, "Update");
			foreach (var a in all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Animation>()).ToArray())
				if (a.enabled)
					a.Tick();
			BoxCollider.Step();
			Visibility();
			GUI.Begin();
			foreach (var m in Scripts(all.ToArray()))
				if (m.started && Live(m))
					Call(m, "OnGUI");
			Input.End();
			if (load == null && loadAsync != null && (loadAsyncLeft -= Time.FrameLength) <= 0)
				load = loadAsync;
			if (load != null)
			{
				var n = load;
				load = null;
				LoadScene(n);
			}
		}

		/// <summary>For tests: no objects, input, queued actions, output, GUI record, time, scene or connection; PlayerPrefs read again.</summary>
		public static void Reset()
		{
			Clear();
			next.Clear();
			Input.Clear();
			Output.Clear();
			Gui = new List<GuiItem>();
			Time.timeScale = 1;
			Time.time = 0;
			Application.level = "";
			Network.Disconnect();
			UnityEngine.Random.rng = new System.Random(1);
			PlayerPrefs.Load();
			Resetting?.Invoke();
		}

		/// <summary>The lines of the example's screen command.</summary>
		public static List<string> ScreenText() => Gui.Select(g => (g.Kind == "texture" ? "texture " + g.Text : g.Kind + " \"" + g.Text + "\"")
			+ string.Concat(new[] { g.Rect.x, g.Rect.y, g.Rect.width, g.Rect.height }.Select(v => " " + ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture)))
			+ (g.Kind == "button" && !g.Enabled ? " off" : "")).ToList();

		static void Clear()
		{
			foreach (var g in all.ToArray())
				UnityEngine.Object.Destroy(g);
			all.Clear();
			load = loadAsync = null;
			BoxCollider.Clear();
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject[] objs) => objs.SelectMany(g => g.comps.OfType<MonoBehaviour>().ToArray());
		static bool Live(MonoBehaviour m) => m.enabled && !m.dead && m.awoken && m.gameObject.activeInHierarchy;
		static bool Begin(MonoBehaviour m)
		{
			if (!Live(m))
				return false;
			if (!m.started)
			{
				m.started = true;
				Call(m, "Start");
			}
			return true;
		}

		static void WakeOne(GameObject g)
		{
			if (building || !g.activeInHierarchy)
				return;
			foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
				if (!m.awoken && !m.dead && g.activeInHierarchy)
				{
					m.awoken = true;
					Call(m, "Awake");
				}
		}
		/// <summary>Awake for scripts of active objects of that tree that have not had it (not while a scene is being built).</summary>
		internal static void Wake(GameObject g)
		{
			foreach (var t in g.transform.Tree())
				WakeOne(t.gameObject);
		}

		static void Visibility()
		{
			foreach (var r in all.ToArray().SelectMany(g => g.comps.OfType<Renderer>().ToArray()))
				if (r.isVisible != r.shown && !r.dead)
				{
					r.shown = r.isVisible;
					Send(r.gameObject, r.shown ? "OnBecameVisible" : "OnBecameInvisible", null, false, SendMessageOptions.DontRequireReceiver);
				}
		}

		/// <summary>Calls the method on every script of an active object; a missing required receiver logs Unity's error line.</summary>
		internal static void Send(GameObject g, string method, object arg, bool hasArg, SendMessageOptions options)
		{
			if (!g.activeInHierarchy)
				return;
			bool got = false;
			foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
				got |= Call(m, method, arg, hasArg);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>Calls the script's method of that name taking 0 or 1 parameter; false if it has none.</summary>
		internal static bool Call(object target, string name, object arg = null, bool hasArg = false)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var ms))
			{
				var l = new List<MethodInfo>();
				for (var t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					l.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
				methods[key] = ms = l.ToArray();
			}
			if (ms.Length == 0)
				return false;
			var mi = ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : new[] { arg }, null);
			return true;
		}

		/// <summary>Fills null public fields as Unity's serializer does: arrays empty, strings "", GUIStyle/GUISkin, List and [Serializable] classes new; assets stay null.</summary>
		internal static void Fill(object o, int depth)
		{
			foreach (var f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				var t = f.FieldType;
				if (depth > 4 || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || t.IsValueType || f.GetValue(o) != null || typeof(UnityEngine.Object).IsAssignableFrom(t))
					continue;
				bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
				object v = t.IsArray ? System.Array.CreateInstance(t.GetElementType(), 0) : t == typeof(string) ? ""
					: list || t == typeof(GUIStyle) || t == typeof(GUISkin) || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Namespace?.StartsWith("System") != true
						&& t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
				if (v == null)
					continue;
				if (!t.IsArray && !list && t != typeof(string))
					Fill(v, depth + 1);
				f.SetValue(o, v);
			}
		}
	}
}
