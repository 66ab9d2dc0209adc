// Stand-in for the Unity engine: the frame loop, scene building and loading, messages, coroutines, Time, Application, Input, Screen, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Drives the stand-in engine: frames, scene building (Build) and a full reset for tests.</summary>
	public static class EngineLoop
	{
		public static bool quit;

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_routines = new List<Coroutine>();
		internal static readonly List<Repeat> s_invokes = new List<Repeat>();
		internal static readonly List<KeyValuePair<Object, float>> s_destroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Animation> s_events = new List<Animation>();
		internal static List<Component> s_pending;
		internal static bool s_asset;
		internal static string s_level;
		static readonly List<string> s_levels = new List<string>();
		static readonly List<string> s_keys = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		internal sealed class Repeat { internal MonoBehaviour owner; internal string method; internal float next, rate; }

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines and invokes, LateUpdate, then destroys and a pending LoadLevel.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			Time.Advance(deltaTime);
			MonoBehaviour[] all = s_behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (b.m_live && !b.m_destroyed && !b.m_started) { b.m_started = true; Call(b, "Start", null, false, LifeCycle); }
			// FixedUpdate runs exactly once per frame, whatever deltaTime is; Unity runs it zero
			// or more times per frame on its fixed timestep.
			Each(all, "FixedUpdate");
			Each(all, "Update");
			foreach (Coroutine co in s_routines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.m_destroyed) co.done = true;
				else if (co.frame != Time.frameCount && Time.time >= co.until && (co.www == null || co.www.isDone) && (co.inner == null || co.inner.done)) Step(co);
			}
			s_routines.RemoveAll(co => co.done);
			foreach (Repeat r in s_invokes.ToArray())
			{
				if (r.owner.m_destroyed) { s_invokes.Remove(r); continue; }
				if (Time.time < r.next || !r.owner.m_go.activeInHierarchy) continue;
				if (r.rate > 0) r.next = Math.Max(r.next + r.rate, Time.time); else s_invokes.Remove(r);
				Call(r.owner, r.method, null, false, Plain);
			}
			foreach (Animation a in s_events.ToArray())
			{
				s_events.Remove(a);
				if (!a.m_destroyed) a.m_go.SendMessage(a.eventName, SendMessageOptions.DontRequireReceiver);
			}
			Each(all, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in s_destroy.ToArray())
				if (d.Value <= Time.time) { s_destroy.Remove(d); DestroyNow(d.Key); }
			if (s_level != null)
			{
				string level = s_level;
				s_level = null;
				LoadLevel(level);
			}
			Compact();
			s_keys.Clear();
		}

		static void Each(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all) if (b.m_live && b.m_started && !b.m_destroyed) Call(b, message, null, false, LifeCycle);
		}

		/// <summary>Objects and components made inside build wake only when it returns: null fields filled, then Awake/OnEnable in creation order.</summary>
		public static void Build(Action build)
		{
			foreach (Component c in Gather(build, false)) if (c is MonoBehaviour) ((MonoBehaviour)c).Sync();
		}

		internal static List<Component> Gather(Action action, bool asset)
		{
			List<Component> saved = s_pending, list = new List<Component>();
			bool savedAsset = s_asset;
			s_pending = list;
			s_asset = asset;
			try
			{
				action();
				for (int i = 0; i < list.Count; i++) Fill(list[i]);
			}
			finally
			{
				s_pending = saved;
				s_asset = savedAsset;
				foreach (Component c in list) c.m_pending = false;
			}
			return list;
		}

		/// <summary>Tests: destroys every object without messages and clears all state; Time goes back to 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_objects.Clear(); s_behaviours.Clear(); s_routines.Clear(); s_invokes.Clear(); s_destroy.Clear(); s_events.Clear();
			s_levels.Clear(); s_keys.Clear();
			s_pending = null; s_asset = false; s_level = null; quit = false;
			Application.loadedLevelName = "";
			Time.Reset();
			Resources.Forget();
			PlayerPrefs.Forget();
		}

		/// <summary>The host's key input: the key counts as pressed (Input.GetKeyDown) during the next frame.</summary>
		public static void PressKey(string key) { s_keys.Add(key); }
		internal static bool KeyDown(string key) { return s_keys.Exists(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase)); }

		/// <summary>The scene's root objects, in creation order.</summary>
		public static GameObject[] Roots() { return s_objects.FindAll(go => !go.m_destroyed && go.m_transform.m_parent is null).ToArray(); }

		static void Compact()
		{
			s_objects.RemoveAll(go => go.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].m_transform.m_children) list.Add(t.m_go);
			return list;
		}

		internal static void Refresh(GameObject root)
		{
			foreach (GameObject go in Tree(root))
				foreach (Component c in go.m_components.ToArray()) if (c is MonoBehaviour) ((MonoBehaviour)c).Sync();
		}

		internal static void LoadLevel(string name)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.m_transform.m_parent is null && !go.m_keep) DestroyNow(go);
			Compact();
			Application.loadedLevelName = name;
			if (!s_levels.Contains(name)) s_levels.Add(name);
			// OnLevelWasLoaded gets the order in which the level was first loaded since the last
			// Reset, not the build-settings index Unity passes.
			int index = s_levels.IndexOf(name);
			if (Application.sceneBuilder != null) Build(() => Application.sceneBuilder(name));
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_awoken && !b.m_destroyed && b.m_go.activeInHierarchy) Call(b, "OnLevelWasLoaded", index, true, Message);
		}

		// ---- destroying ----

		internal static void DestroyNow(Object o)
		{
			// Destroying a Transform is ignored without a message; Unity refuses it with an error.
			if (Object.Gone(o) || o is Transform) return;
			GameObject go = o as GameObject;
			if (go is not null)
			{
				if (go.m_dying) return;
				List<GameObject> tree = Tree(go);
				List<MonoBehaviour> bs = new List<MonoBehaviour>();
				foreach (GameObject g in tree) { g.m_dying = true; foreach (Component c in g.m_components) if (c is MonoBehaviour) bs.Add((MonoBehaviour)c); }
				foreach (MonoBehaviour b in bs) if (b.m_live) { b.m_live = false; Call(b, "OnDisable", null, false, LifeCycle); }
				foreach (MonoBehaviour b in bs) if (b.m_awoken) Call(b, "OnDestroy", null, false, LifeCycle);
				foreach (GameObject g in tree) { g.m_destroyed = true; foreach (Component c in g.m_components) c.m_destroyed = true; }
				if (go.m_transform.m_parent is not null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				return;
			}
			Component comp = o as Component;
			if (comp is not null)
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if (b is not null && b.m_live) { b.m_live = false; Call(b, "OnDisable", null, false, LifeCycle); }
				if (b is not null && b.m_awoken) Call(b, "OnDestroy", null, false, LifeCycle);
				comp.m_go.m_components.Remove(comp);
			}
			o.m_destroyed = true;
		}

		// ---- making and copying objects ----

		internal static GameObject MakeChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_go.m_inScene);
			go.m_fillDepth = parent.m_go.m_fillDepth;
			go.m_transform.m_parent = parent;
			parent.m_children.Add(go.m_transform);
			return go;
		}

		internal static Type Concrete(Type t)
		{
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t.IsAbstract || t.IsInterface || t.ContainsGenericParameters || !typeof(Component).IsAssignableFrom(t)) return null;
			return t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || !Made(t) ? null : t;
		}

		/// <summary>What the stand-in makes on demand: the engine's and the UI library's types. The project's own components come from the start's table only.</summary>
		internal static bool Made(Type t) { return t.Assembly == typeof(GameObject).Assembly; }

		/// <summary>"Type.field" of fields that the scene leaves empty (the code looks the object up itself); the start's table fills it.</summary>
		public static readonly HashSet<string> leftEmpty = new HashSet<string>();
		/// <summary>Names of objects whose children the start's table writes in full: Transform.Find gives null for one missing there, as Unity does.</summary>
		public static readonly HashSet<string> whole = new HashSet<string>();

		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		internal static Type TypeByName(string name)
		{
			Type t;
			if (!s_types.TryGetValue(name, out t))
				s_types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
					.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			return t;
		}

		/// <summary>Unity's serialized fields: public ones without [NonSerialized], and [SerializeField] ones, base classes included.</summary>
		static FieldInfo[] SerialFields(Type type)
		{
			FieldInfo[] r;
			if (s_fields.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serial(f.FieldType)) list.Add(f);
			return s_fields[type] = list.ToArray();
		}

		static bool Serial(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serial(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serial(t.GetGenericArguments()[0]);
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			return (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		/// <summary>Stands in for the scene's inspector values: null references get a child named after the field.</summary>
		internal static void Fill(Component c)
		{
			if (c is Transform || c.m_go.m_fillDepth > 6) return;
			FillFields(c, c.GetType(), c.m_go.m_transform, "", 0);
		}

		static void FillFields(object target, Type type, Transform owner, string path, int depth)
		{
			foreach (FieldInfo f in SerialFields(type))
			{
				if (f.IsDefined(typeof(HideInInspector), false)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); }
				else if (ft.IsArray)
				{
					Type et = ft.GetElementType();
					if (v == null) f.SetValue(target, Array.CreateInstance(et, 0));
					else if (IsRef(et))
						for (int i = 0; i < ((Array)v).Length; i++)
							if (((Array)v).GetValue(i) == null) ((Array)v).SetValue(MakeRef(owner, et, path, f.Name + i, target), i);
				}
				else if (ft.IsGenericType) { if (v == null) f.SetValue(target, Activator.CreateInstance(ft)); }
				else if (IsRef(ft)) { if (v == null && !leftEmpty.Contains(type.Name + "." + f.Name)) f.SetValue(target, MakeRef(owner, ft, path, f.Name, target)); }
				else if (!ft.IsValueType && !typeof(Object).IsAssignableFrom(ft) && depth < 3 && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				{
					if (v == null) f.SetValue(target, v = Activator.CreateInstance(ft, true));
					FillFields(v, ft, owner, path + f.Name + "/", depth + 1);
				}
			}
		}

		static object MakeRef(Transform owner, Type type, string path, string name, object holder)
		{
			if (type.IsAssignableFrom(holder.GetType())) return null;
			GameObject prefab = Resources.Prefab(name);
			if (prefab is not null) return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
			if (!Made(type)) return null;
			Transform child = owner.Find(path + name);
			child.m_go.m_fillDepth = owner.m_go.m_fillDepth + 1;
			if (type == typeof(GameObject)) return child.m_go;
			return type == typeof(Transform) ? child : child.m_go.GetComponent(type);
		}

		/// <summary>Object.Instantiate: a deep copy of the tree with its serialized field values, references inside the tree pointing to the copies.</summary>
		internal static Object Copy(Object original)
		{
			if (Object.Gone(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).m_go : original as GameObject;
			if (src is null) return original.CloneAsset();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Action copy = () =>
			{
				GameObject top = CopyTree(src, null, map);
				top.m_name = src.m_name + "(Clone)";
				foreach (KeyValuePair<object, object> p in map.ToArray())
					if (p.Key is Component && !(p.Key is Transform))
						foreach (FieldInfo f in SerialFields(p.Key.GetType())) f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map, 0));
			};
			if (s_pending != null) copy(); else Build(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.m_name, parent is null ? !s_asset : parent.m_go.m_inScene);
			go.m_active = src.m_active; go.tag = src.tag; go.layer = src.layer;
			Transform t = go.m_transform, st = src.m_transform;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.localEulerAngles = st.localEulerAngles;
			if (parent is not null) { t.m_parent = parent; parent.m_children.Add(t); }
			map[src] = go; map[st] = t;
			foreach (Component c in src.m_components) if (!(c is Transform) && !c.m_destroyed) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in st.m_children) CopyTree(child.m_go, t, map);
			return go;
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return a;
			}
			if (v is IList)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) l.Add(CopyValue(x, map, depth));
				return l;
			}
			if (depth > 3) return v;
			object o = Activator.CreateInstance(v.GetType(), true);
			foreach (FieldInfo f in SerialFields(v.GetType())) f.SetValue(o, CopyValue(f.GetValue(v), map, depth + 1));
			return o;
		}

		// ---- messages by name ----

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] r;
			if (s_methods.TryGetValue((type, name), out r)) return r;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			return s_methods[(type, name)] = list.ToArray();
		}

		internal const int LifeCycle = 0, Message = 1, Plain = 2;

		/// <summary>Calls a method by name with 0 or 1 parameter (life-cycle messages: 0 only), preferring the one that fits the argument.
		/// Exceptions are logged, as Unity does. Returns what the method returned, or NoMethod.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg, bool hasArg, int mode)
		{
			MethodInfo m = null;
			bool exact = false;
			foreach (MethodInfo x in Methods(b.GetType(), name))
			{
				ParameterInfo[] ps = x.GetParameters();
				if (mode == LifeCycle && ps.Length != 0) continue;
				if (ps.Length == 1 && hasArg && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) continue;
				if (m == null || (!exact && (ps.Length == 1) == hasArg)) { m = x; exact = (ps.Length == 1) == hasArg; }
			}
			if (m == null) return NoMethod;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { hasArg ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator && (mode == Message || (mode == LifeCycle && name == "Start"))) StartCoroutine(b, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
		}
		internal static readonly object NoMethod = new object();

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if (go.m_inScene && go.activeInHierarchy)
				foreach (Component c in go.m_components.ToArray())
					if (c is MonoBehaviour && !c.m_destroyed && Call((MonoBehaviour)c, name, arg, hasArg, Message) != NoMethod) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>
		/// Exceptions go out as a plain log line with an "Exception:" prefix, not at error level as
		/// in Unity.
		/// </summary>
		internal static void LogException(Exception e) { Debug.Log("Exception: " + e); }

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.m_go is null || !owner.m_go.m_inScene || !owner.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) s_routines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.frame = Time.frameCount; co.until = 0; co.www = null; co.inner = null;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WWW) co.www = (WWW)y;
			else if (y is Coroutine) co.inner = (Coroutine)y;
			else if (y is IEnumerator) co.inner = StartCoroutine(co.owner, (IEnumerator)y);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// fixedTime just equals time here, while Unity advances it in fixed-timestep steps.
		/// </summary>
		internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; fixedTime = time; frameCount++; }
		internal static void Reset() { time = deltaTime = fixedTime = 0f; frameCount = 0; timeScale = 1f; }
	}

	public static class Application
	{
		/// <summary>Set by the host: builds the named scene's root objects (run inside EngineLoop.Build).</summary>
		public static Action<string> sceneBuilder;
		/// <summary>
		/// Settable here and by default a save folder under the working directory; Unity's is
		/// read-only and points to a platform-specific folder.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always LinuxPlayer, whatever the host runs on, unlike Unity, which reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void LoadLevel(string name) { EngineLoop.s_level = name; }
		/// <summary>
		/// Only raises EngineLoop.quit for the host to read; Unity closes the player.
		/// </summary>
		public static void Quit() { EngineLoop.quit = true; }
		/// <summary>
		/// Only logs the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Input
	{
		/// <summary>
		/// True only for keys the host passed to EngineLoop.PressKey, matched by name ignoring
		/// case, until the end of the next frame; there is no device input.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return EngineLoop.KeyDown(key.ToString()); }
		public static bool GetKeyDown(string name) { return EngineLoop.KeyDown(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 screen, unlike Unity, which reports the actual resolution.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Debug
	{
		static readonly object s_lock = new object();
		public static void Log(object message) { lock (s_lock) Console.WriteLine(message); }
		public static void LogError(object message) { lock (s_lock) Console.WriteLine("Error: " + message); }
	}

	public enum KeyCode { Escape = 27 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
