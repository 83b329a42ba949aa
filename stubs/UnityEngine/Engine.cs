// Stand-in for the Unity engine's player loop and its static services: Engine (host-facing, not Unity API: the frame loop,
// life cycle, coroutines, Invoke, Destroy, scene loads), Time, Input, KeyCode, Application, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class PendingInvoke { internal MonoBehaviour owner; internal string method; internal double due; internal float repeat; }

		internal static double s_Time, s_RealTime;
		internal static float s_DeltaTime;
		internal static int s_Frame;
		internal static bool s_InFrame;
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
		static readonly List<KeyValuePair<Object, double>> s_PendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, int> s_Order = new Dictionary<Type, int>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string s_PendingLevel;
		static readonly List<KeyValuePair<int, Action>> s_Posted = new List<KeyValuePair<int, Action>>();
		const double Epsilon = 1e-5;

		/// <summary>Set by the host: builds the named scene after Application.LoadLevel has cleared the old one.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Exceptions thrown by game callbacks (Unity logs them and goes on); also printed to standard error.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>One frame: time advances, Start, the services' answers (Post), FixedUpdate, Update, Invokes, coroutines,
		/// LateUpdate, end-of-frame Destroy, then a pending Application.LoadLevel.</summary>
		public static void Step(float dt)
		{
			if (s_InFrame) throw new InvalidOperationException("Engine.Step called during a frame");
			s_Frame++;
			s_DeltaTime = dt * Time.timeScale;
			s_Time += s_DeltaTime;
			s_RealTime += dt;
			Input.BeginFrame();
			s_InFrame = true;
			try
			{
				s_Objects.RemoveAll(o => o.m_Destroyed);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				List<MonoBehaviour> list = s_Order.Count == 0 ? new List<MonoBehaviour>(s_Behaviours) : s_Behaviours.OrderBy(b => OrderOf(b.GetType())).ToList();
				foreach (MonoBehaviour b in list)
					if (b.m_Running && !b.m_Started && b.m_CreatedFrame < s_Frame && !b.m_Destroyed) { b.m_Started = true; CallMessage(b, "Start"); }
				RunPosted();
				foreach (MonoBehaviour b in list) if (b.m_Running && b.m_Started && !b.m_Destroyed) CallMessage(b, "FixedUpdate");
				foreach (MonoBehaviour b in list) if (b.m_Running && b.m_Started && !b.m_Destroyed) CallMessage(b, "Update");
				ProcessInvokes();
				ProcessCoroutines();
				foreach (MonoBehaviour b in list) if (b.m_Running && b.m_Started && !b.m_Destroyed) CallMessage(b, "LateUpdate");
			}
			finally { s_InFrame = false; }
			var due = s_PendingDestroys.Where(p => p.Value <= s_Time + Epsilon).ToList();
			s_PendingDestroys.RemoveAll(p => p.Value <= s_Time + Epsilon);
			foreach (var p in due) DestroyNow(p.Key);
			Input.EndFrame();
			if (s_PendingLevel != null) { string level = s_PendingLevel; s_PendingLevel = null; LoadLevelNow(level); }
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too), clears Resources, invokes, coroutines and input, and
		/// sets time to 0. PlayerPrefs are re-read from their file when next used.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroys.Clear(); s_Posted.Clear();
			s_PendingLevel = null;
			s_Time = 0; s_RealTime = 0; s_DeltaTime = 0; s_Frame = 0; Time.timeScale = 1f;
			Resources.Clear();
			Input.Reset();
			PlayerPrefs.Reload();
			Application.s_LoadedLevel = "";
			Screen.orientation = ScreenOrientation.Portrait;
			Exceptions.Clear();
		}

		/// <summary>Every live GameObject of the scene (not assets, not destroyed), active or not, in creation order.</summary>
		public static List<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			for (int i = 0; i < s_Objects.Count; i++) if (s_Objects[i].IsLive) list.Add(s_Objects[i]);
			return list;
		}

		/// <summary>Unity's script execution order: lower runs first (default 0; ties keep creation order).</summary>
		public static void SetExecutionOrder(Type type, int order) => s_Order[type] = order;
		static int OrderOf(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) if (s_Order.TryGetValue(t, out int o)) return o;
			return 0;
		}

		/// <summary>The device's touch for the next frames; GetMouseButtonDown/Up are the edges seen by Step.</summary>
		public static void SetMouse(Vector3 screenPosition, bool down) => Input.Set(screenPosition, down);
		/// <summary>Input.GetKeyDown(key) is true during the next frame (the Android back button is KeyCode.Escape).</summary>
		public static void PressKey(KeyCode key) => Input.Press(key);

		internal static void Register(GameObject go) => s_Objects.Add(go);

		// ---- life cycle ----
		internal static void AddBehaviour(MonoBehaviour b, bool refresh = true)
		{
			b.m_CreatedFrame = s_Frame;
			s_Behaviours.Add(b);
			if (refresh) RefreshBehaviour(b);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (go == null || go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour b) RefreshBehaviour(b);
			foreach (Transform child in go.transform.m_Children.ToArray()) RefreshTree(child.gameObject);
		}

		// Brings a behaviour to the state its object asks for: Awake at first activation, OnEnable/OnDisable on changes,
		// coroutines stopped when the object is inactive.
		internal static void RefreshBehaviour(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			if (b.m_Destroyed || go == null) return;
			bool active = go.IsLive && go.activeInHierarchy;
			if (active && !b.m_Awoken)
			{
				b.m_Awoken = true;
				CallMessage(b, "Awake");
				if (b.m_Destroyed) return;
				active = go.IsLive && go.activeInHierarchy;
			}
			bool run = active && b.m_Enabled;
			if (run && !b.m_Running) { b.m_Running = true; CallMessage(b, "OnEnable"); }
			else if (!run && b.m_Running) { b.m_Running = false; CallMessage(b, "OnDisable"); }
			if (!(go.IsLive && go.activeInHierarchy)) StopCoroutines(b);
		}

		// ---- Destroy ----
		internal static void Destroy(Object obj, float delay, bool delayed)
		{
			if (!Object.Alive(obj)) return;
			if (!s_InFrame && delay <= 0f) DestroyNow(obj);
			else s_PendingDestroys.Add(new KeyValuePair<Object, double>(obj, s_Time + Math.Max(0f, delay)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				List<GameObject> all = go.transform.Descendants(true).ToList();
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour b && b.m_Running && !b.m_Destroyed) { b.m_Running = false; CallMessage(b, "OnDisable"); }
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour b && b.m_Awoken && !b.m_Destroyed) CallMessage(b, "OnDestroy");
				Transform t = go.transform;
				t.m_Parent?.m_Children.Remove(t);
				t.m_Parent = null;
				foreach (GameObject g in all)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
				}
			}
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.m_Running) { b.m_Running = false; CallMessage(b, "OnDisable"); }
					if (b.m_Awoken) CallMessage(b, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.gameObject?.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		// ---- scenes ----
		internal static void LoadLevel(string name)
		{
			if (s_InFrame) s_PendingLevel = name;
			else LoadLevelNow(name);
		}
		static void LoadLevelNow(string name)
		{
			foreach (GameObject go in SceneObjects())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_KeepOnLoad) DestroyNow(go);
			Application.s_LoadedLevel = name;
			SceneLoader?.Invoke(name);
		}

		// ---- methods found by name (private ones too, up the class hierarchy) ----
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			MethodInfo[] found;
			lock (s_Methods)
			{
				if (!s_Methods.TryGetValue((type, name), out found))
				{
					var list = new List<MethodInfo>();
					for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
					s_Methods[(type, name)] = found = list.ToArray();
				}
			}
			int wanted = withArgument ? 1 : 0;
			foreach (MethodInfo m in found) if (m.GetParameters().Length == wanted) return m;
			return found.Length > 0 ? found[0] : null;
		}

		internal static object CallMethod(object target, MethodInfo m, object argument)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object a = argument ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
				if (a != null && !pt.IsInstanceOfType(a)) a = Convert.ChangeType(a, pt);
				args = new[] { a };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is FormatException) { Report(e); }
			return null;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// A life-cycle message: only a method taking no parameter; an IEnumerator Start runs as a coroutine.
		static void CallMessage(MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message, false);
			if (m == null || m.GetParameters().Length != 0) return;
			object result = CallMethod(b, m, null);
			if (result is IEnumerator routine) StartCoroutine(b, routine, null);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!Object.Alive(go)) return;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.m_Destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, hasValue);
				if (m == null) continue;
				received = true;
				object result = CallMethod(b, m, value);
				if (result is IEnumerator routine && go.activeInHierarchy) StartCoroutine(b, routine, null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- answers of outside services ----
		/// <summary>For the service stand-ins (Facebook, Parse): the action runs at the next frame, after Start and before
		/// FixedUpdate, as an answer that came over the network since the last frame; an exception it throws is logged.</summary>
		internal static void Post(Action action) => s_Posted.Add(new KeyValuePair<int, Action>(s_Frame, action));

		static void RunPosted()
		{
			var due = s_Posted.Where(p => p.Key < s_Frame).ToList();
			s_Posted.RemoveAll(p => p.Key < s_Frame);
			foreach (var p in due)
			{
				try { p.Value(); }
				catch (Exception e) { Report(e); }
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
			s_Invokes.Add(new PendingInvoke { owner = owner, method = method, due = s_Time + Math.Max(0f, time), repeat = repeat });

		static void ProcessInvokes()
		{
			List<PendingInvoke> due = s_Invokes.Where(i => i.due <= s_Time + Epsilon).OrderBy(i => i.due).ToList();
			foreach (PendingInvoke i in due)
			{
				if (!s_Invokes.Contains(i)) continue;
				if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (i.repeat >= 0f) i.due += Math.Max(i.repeat, 1e-4);
				else s_Invokes.Remove(i);
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else CallMethod(i.owner, m, null);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null || !owner.isActiveAndEnabledForCoroutines()) return null;
			var co = new Coroutine { owner = owner, methodName = methodName, root = routine };
			co.stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines) if (c.owner == (object)owner) c.done = true;
		}

		// Runs the coroutine up to its next yield: a yielded IEnumerator runs nested, WaitForSeconds waits game time,
		// a yielded Coroutine waits for that coroutine, anything else waits one frame.
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.m_Destroyed) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				co.waitFor = null;
				co.resumeTime = 0;
				co.resumeFrame = s_Frame + 1;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.resumeTime = s_Time + w.m_Seconds;
				else if (y is Coroutine other) co.waitFor = other;
				break;
			}
		}

		static void ProcessCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.done) continue;
				GameObject go = co.owner.gameObject;
				if (co.owner.m_Destroyed || go == null || !go.activeInHierarchy) { co.done = true; continue; }
				bool ready = co.waitFor != null ? co.waitFor.done : s_Frame >= co.resumeFrame && s_Time >= co.resumeTime - Epsilon;
				if (ready) Advance(co);
			}
			s_Coroutines.RemoveAll(c => c.done);
		}
	}

	public static class Time
	{
		public static float time => (float)Engine.s_Time;
		public static float deltaTime => Engine.s_DeltaTime;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount => Engine.s_Frame;
		// Game time too (unscaled), so that runs are repeatable.
		public static float realtimeSinceStartup => (float)Engine.s_RealTime;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, Menu = 319, Mouse0 = 323,
	}

	// The device's touch (as mouse button 0) and keys, fed by Engine.SetMouse / Engine.PressKey.
	public static class Input
	{
		static Vector3 s_Position;
		static bool s_Down, s_PressedSince, s_ReleasedSince, s_FrameDown, s_FrameUp;
		static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>(), s_FrameKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition => s_Position;
		public static bool GetMouseButton(int button) => button == 0 && (s_Down || (s_FrameDown && s_FrameUp));
		public static bool GetMouseButtonDown(int button) => button == 0 && s_FrameDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_FrameUp;
		public static bool GetKeyDown(KeyCode key) => s_FrameKeys.Contains(key);
		public static bool GetKey(KeyCode key) => s_FrameKeys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_FrameKeys.Contains(key);
		public static bool anyKeyDown => s_FrameKeys.Count > 0 || s_FrameDown;

		internal static void Set(Vector3 position, bool down)
		{
			s_Position = position;
			if (down && !s_Down) s_PressedSince = true;
			if (!down && s_Down) s_ReleasedSince = true;
			s_Down = down;
		}
		internal static void Press(KeyCode key) => s_PendingKeys.Add(key);
		internal static void BeginFrame()
		{
			s_FrameDown = s_PressedSince; s_FrameUp = s_ReleasedSince;
			s_PressedSince = s_ReleasedSince = false;
			s_FrameKeys.Clear(); s_FrameKeys.UnionWith(s_PendingKeys); s_PendingKeys.Clear();
		}
		internal static void EndFrame() { s_FrameDown = s_FrameUp = false; s_FrameKeys.Clear(); }
		internal static void Reset()
		{
			s_Position = Vector3.zero;
			s_Down = s_PressedSince = s_ReleasedSince = s_FrameDown = s_FrameUp = false;
			s_PendingKeys.Clear(); s_FrameKeys.Clear();
		}
	}

	public static class Application
	{
		internal static string s_LoadedLevel = "";
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string loadedLevelName => s_LoadedLevel;
		/// <summary>Destroys the scene's objects but those kept with DontDestroyOnLoad and has the host's
		/// Engine.SceneLoader build the named scene (at the end of the frame, or at once outside a frame).</summary>
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	// Prefabs are registered by the host; a path with nothing registered gives a blank placeholder asset.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Registry = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (s_Registry.TryGetValue(path, out Object asset) && Object.Alive(asset)) return asset;
			if (s_Placeholders.TryGetValue(path, out Object placeholder) && Object.Alive(placeholder)) return placeholder;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("Sound/")) placeholder = new AudioClip { name = name };
			else placeholder = new GameObject(name) { m_IsAssetRoot = true };
			return s_Placeholders[path] = placeholder;
		}

		/// <summary>Not Unity API: a new asset GameObject registered at that path (no life cycle under it; Instantiate
		/// makes a live copy).</summary>
		public static GameObject NewPrefab(string path)
		{
			var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { m_IsAssetRoot = true };
			s_Registry[path] = go;
			return go;
		}

		internal static void Clear() { s_Registry.Clear(); s_Placeholders.Clear(); }
	}
}
