// Stand-in for the Unity engine's player loop: scene loading, the frame loop with fixed steps,
// script messages, Invoke and coroutines, Time, Input, Application, Debug and PlayerPrefs.
// A host program registers a builder per scene and runs frames; Unity itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame moves time on by exactly 0.02 seconds times timeScale, so a run repeats
		/// exactly, while in Unity the frame time follows the real frame rate.
		/// </summary>
		public const float FrameTime = 0.02f, FixedStep = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static string pendingLoad;
		static bool holding;
		static float fixedTimeLeft;

		class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		internal static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed);

		public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
		public static bool HasScene(string name) => scenes.ContainsKey(name);

		/// <summary>Destroys the scene's objects and runs the builder of the named scene. Awake and
		/// OnEnable are held back while the builder runs, so it can set the inspector fields first.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var builder)) { Debug.LogError("Scene not registered: " + name); return; }
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			// The old scene's scripts get no OnDisable or OnDestroy here, unlike Unity, which
			// sends both when a scene is unloaded.
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
			Physics.Clear();
			Application.loadedLevelName = name;
			holding = true;
			try { builder(); } finally { holding = false; }
			foreach (var g in objects.ToArray()) if (g.activeInHierarchy && g.transform.parent is null) Wake(g);
		}

		internal static void Register(GameObject g) => objects.Add(g);

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (!holding && mb.gameObject.activeInHierarchy) WakeBehaviour(mb);
			}
			if (!holding && c.gameObject.activeInHierarchy) c.Activated();
		}

		static void Wake(GameObject root)
		{
			foreach (var g in root.SelfAndDescendants().Where(g => g.activeInHierarchy).ToArray())
				foreach (var c in g.components.ToArray())
				{
					if (c.destroyed || !g.activeInHierarchy) continue;
					c.Activated();
					if (c is MonoBehaviour mb) WakeBehaviour(mb);
				}
		}

		static void WakeBehaviour(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject g, bool nowActive)
		{
			if (holding) return;
			if (nowActive) { Wake(g); return; }
			foreach (var d in WasActive(g).ToArray())
				foreach (var mb in d.components.OfType<MonoBehaviour>().ToArray())
				{
					foreach (var co in coroutines) if (co.owner == mb) co.done = true;
					if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
				}
		}

		/// <summary>The object that went inactive and those below it that were active with it.</summary>
		static IEnumerable<GameObject> WasActive(GameObject g)
		{
			yield return g;
			foreach (Transform child in g.transform.Children.ToArray())
				if (child.gameObject.activeSelf)
					foreach (var d in WasActive(child.gameObject)) yield return d;
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (holding || !(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken) { WakeBehaviour(mb); return; }
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void Destroy(Object o) { if (o) destroyQueue.Add(o); }

		/// <summary>Calls a script method by name, private ones too; a numeric argument is converted to
		/// the parameter's type. Returns what the method returns.</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			var key = (mb.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
				methods[key] = m;
			}
			if (m == null) return null;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(arg, ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, mb.GetType().Name + "." + name); return null; }
		}

		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		static void Report(Exception e, string where)
		{
			string line = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
			bool first = !Errors.Any(x => x.StartsWith(line));
			Errors.Add(line + "\n" + e.StackTrace);
			Debug.Log(first ? line + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)) : line);
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(int)) return (int)System.Convert.ToDouble(value);
			if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type);
			return value;
		}

		internal static void AddInvoke(MonoBehaviour mb, string m, float time, float repeat) =>
			invokes.Add(new Invocation { owner = mb, method = m, due = Time.time + time, repeat = repeat });
		internal static void CancelInvoke(MonoBehaviour mb, string m) => invokes.RemoveAll(i => i.owner == (object)mb && (m == null || i.method == m));

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = mb, routine = routine, methodName = name };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour mb, string name)
		{
			foreach (var co in coroutines) if (co.owner == (object)mb && (name == null || co.methodName == name)) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			co.stepFrame = Time.frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e, co.owner.GetType().Name + " coroutine"); more = false; }
			if (!more) { co.done = true; return; }
			if (co.routine.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (co.stepFrame == Time.frameCount) return false;
			switch (co.routine.Current)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt;
				case Coroutine inner: return inner.done;
				// Any other yielded value, null included, resumes on the next frame's coroutine
				// step after Update, while Unity resumes WaitForFixedUpdate after the fixed step
				// and WaitForEndOfFrame at the end of the frame.
				default: return true;
			}
		}

		/// <summary>Copies a hierarchy: component fields are copied, and references into the copied
		/// hierarchy are pointed at the copies.</summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			bool wasHolding = holding;
			holding = true;
			GameObject copy;
			try
			{
				copy = CopyObject(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map.ToArray()) if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			finally { holding = wasHolding; }
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!holding && copy.activeInHierarchy) Wake(copy);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			map[source] = g; map[source.transform] = g.transform;
			g.SetActive(source.activeSelf);
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				if (!(c is Transform) && !c.destroyed && !(c is iTween)) map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in source.transform) CopyObject(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Other reference values, plain classes included, are shared between the original and
			// the copy, while Unity copies serializable classes by value, so its copies are
			// independent.
			return v;
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			float dt = FrameTime * Time.timeScale;
			Time.time += dt;
			RunStarts();
			fixedTimeLeft += dt;
			while (fixedTimeLeft >= FixedStep - 1e-6f)
			{
				fixedTimeLeft -= FixedStep;
				Time.deltaTime = FixedStep;
				RunStarts();
				Broadcast("FixedUpdate");
				Physics.Step(FixedStep);
			}
			Time.deltaTime = dt;
			if (Input.GetMouseButtonDown(0)) Physics.SendMouseDown();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			foreach (var o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLoad != null) { var name = pendingLoad; pendingLoad = null; LoadScene(name); }
		}

		internal static void RequestLoad(string name) => pendingLoad = name;

		static void RunStarts()
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.started && !mb.destroyed && mb.awoken && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start", null); }
		}

		static void Broadcast(string message)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, message, null);
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.due > Time.time) continue;
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (inv.repeat < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.repeat, FrameTime);
				Call(inv.owner, inv.method, null);
			}
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (!co.done && (!co.owner || !co.owner.gameObject.activeInHierarchy)) co.done = true;
				if (!co.done && Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) ActivationChanged(g, false);
				// The destroyed scripts get no OnDestroy message here, unlike Unity.
				foreach (var d in g.SelfAndDescendants().ToArray()) { d.destroyed = true; foreach (var c in d.components) c.destroyed = true; }
				g.transform.parent?.Children.Remove(g.transform);
				objects.RemoveAll(x => x.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				behaviours.RemoveAll(b => b.destroyed);
			}
		}
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { None, C, R, Escape, LeftArrow, RightArrow }

	/// <summary>Set by the host: a press, moves and a release of the mouse, and key presses.
	/// Down and up last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down, up;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>
		/// Only button 0 is tracked here, so the other buttons always read false, unlike Unity,
		/// which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int b) => b == 0 && held;
		public static bool GetMouseButtonDown(int b) => b == 0 && down;
		public static bool GetMouseButtonUp(int b) => b == 0 && up;
		public static bool GetKeyDown(KeyCode k) => keys.Contains(k);
		public static void Press(Vector3 position) { mousePosition = position; held = down = true; }
		public static void Release() { held = false; up = true; }
		public static void PressKey(KeyCode k) => keys.Add(k);
		internal static void EndFrame() { down = up = false; keys.Clear(); }
	}

	public enum RuntimePlatform { Android, WindowsPlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool quitRequested;
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadLevel(string name) => Engine.RequestLoad(name);
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
		/// <summary>
		/// Only sets quitRequested and frames go on running, while a built Unity player would
		/// close.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static TextWriter Output = Console.Out;
		public static void Log(object message) => Output.WriteLine(message);
		public static void LogError(object message) => Output.WriteLine("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Stands in for the Android bridge: prints the call.</summary>
	public class AndroidJavaClass
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string method, params object[] args) => Debug.Log($"[Android] {className}.{method}({string.Join(", ", args)})");
	}

	/// <summary>Kept in a plain file (one "key, type, value" line each, tab-separated), so a second run
	/// sees the first run's values. The file is FilePath; the PLAYERPREFS environment variable sets it.</summary>
	public static class PlayerPrefs
	{
		public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
		static Dictionary<string, (string type, string value)> data;
		static string loadedFrom;

		static Dictionary<string, (string type, string value)> Data
		{
			get
			{
				if (data != null && loadedFrom == FilePath) return data;
				data = new Dictionary<string, (string, string)>();
				loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length == 3) data[p[0]] = (p[1], p[2]);
					}
				return data;
			}
		}

		/// <summary>
		/// Each set writes the whole file at once, while Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		static void Set(string key, string type, string value) { Data[key] = (type, value); Save(); }
		public static void Save() => File.WriteAllLines(FilePath, Data.Select(d => d.Key + "\t" + d.Value.type + "\t" + d.Value.value));
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void SetInt(string key, int v) => Set(key, "int", v.ToString());
		public static int GetInt(string key, int fallback = 0) => Data.TryGetValue(key, out var v) && int.TryParse(v.value, out int i) ? i : fallback;
		/// <summary>
		/// Tabs and line breaks become spaces so that each entry stays on one line of the file,
		/// while Unity stores strings unchanged.
		/// </summary>
		public static void SetString(string key, string v) => Set(key, "string", v.Replace('\t', ' ').Replace('\n', ' '));
		public static string GetString(string key, string fallback = "") => Data.TryGetValue(key, out var v) ? v.value : fallback;
	}
}
