// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, coroutine types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { Component c = this as Component; return c is not null && c.m_go is not null ? c.m_go.m_name : m_name; }
			set { Component c = this as Component; if (c is not null && c.m_go is not null) c.m_go.m_name = value; else m_name = value; }
		}

		internal static bool Gone(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = Gone(a), bn = Gone(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		internal Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.m_name = m_name + "(Clone)"; return o; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!Gone(obj)) EngineLoop.s_destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).m_go : obj as GameObject;
			if (go is not null) go.m_transform.Root().m_go.m_keep = true;
		}
		public static Object Instantiate(Object original) { return EngineLoop.Copy(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = EngineLoop.Copy(original);
			Transform t = o is GameObject ? ((GameObject)o).m_transform : o is Component ? ((Component)o).transform : null;
			if (t is not null) { t.position = position; t.rotation = rotation; }
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active = true, m_inScene, m_keep, m_dying;
		internal int m_fillDepth;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, !EngineLoop.s_asset) { }
		internal GameObject(string name, bool inScene)
		{
			m_name = name;
			m_inScene = inScene;
			if (inScene) EngineLoop.s_objects.Add(this);
			m_transform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = m_transform; t is not null; t = t.m_parent) if (!t.m_go.m_active) return false; return true; }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			EngineLoop.Refresh(this);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in EngineLoop.Tree(this)) go.m_active = state;
			EngineLoop.Refresh(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			m_components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b is not null && m_inScene) EngineLoop.s_behaviours.Add(b);
			if (EngineLoop.s_pending != null) { c.m_pending = true; EngineLoop.s_pending.Add(c); }
			else if (!(c is Transform)) { EngineLoop.Fill(c); if (b is not null) b.Sync(); }
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			if (c is not null || m_destroyed) return c;
			// Where no live component of the type exists, this stub adds one of the type
			// EngineLoop.Concrete gives, unlike Unity, whose GetComponent returns null and never
			// adds a component.
			Type t = EngineLoop.Concrete(type);
			return t == null ? null : AddComponent(t);
		}
		public Component GetComponent(string type)
		{
			Type t = EngineLoop.TypeByName(type);
			return t == null ? null : GetComponent(t);
		}
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in m_components) if (c is T && !c.m_destroyed) r.Add((T)(object)c);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			Component any = null;
			foreach (GameObject go in EngineLoop.Tree(this))
			{
				Component c = go.Find(typeof(T));
				if (c is not null && go.activeInHierarchy) return (T)(object)c;
				if (any is null) any = c;
			}
			// Unity searches only active objects and returns null when none has the component;
			// this stub falls back to the first inactive match, then to GetComponent, which may
			// add one.
			return any is not null ? (T)(object)any : GetComponent<T>();
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> r = new List<T>();
			foreach (GameObject go in EngineLoop.Tree(this))
				if (go.activeInHierarchy) r.AddRange(go.GetComponents<T>());
			return r.ToArray();
		}

		public void SendMessage(string methodName) { EngineLoop.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { EngineLoop.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { EngineLoop.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { EngineLoop.Send(this, methodName, value, true, options); }

		/// <summary>Finds an object in the scene by name or path (an active one that has the whole path first, then active, then any); null when its first part is not in the scene, else makes what is missing below it.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			GameObject found = null;
			for (int pass = 0; pass < 3 && found is null; pass++)
				foreach (GameObject go in EngineLoop.s_objects)
					if (!go.m_destroyed && go.m_name == parts[0] && (pass == 2 || go.activeInHierarchy)
						&& (pass > 0 || parts.Length == 1 || Has(go.m_transform, parts[1]))
						&& (!name.StartsWith("/") || go.m_transform.m_parent is null)) { found = go; break; }
			if (found is null) return null;
			// Unity's GameObject.Find returns only active objects and null for an unmatched path;
			// this stub falls back to inactive objects and builds absent children through
			// Transform.Find.
			return parts.Length > 1 ? found.m_transform.Find(parts[1]).m_go : found;
		}
		static bool Has(Transform t, string path)
		{
			foreach (string part in path.Split('/'))
				if (part.Length > 0 && (t = t.m_children.Find(x => x.m_go.m_name == part)) is null) return false;
			return true;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return EngineLoop.s_objects.FindAll(go => !go.m_destroyed && go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;
		internal bool m_pending;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go is null ? null : m_go.m_transform; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public bool active { get { return m_go.active; } set { m_go.active = value; } }
		public Collider collider { get { return m_go.GetComponent<Collider>(); } }
		public Animation animation { get { return m_go.GetComponent<Animation>(); } }
		public Camera camera { get { return m_go.GetComponent<Camera>(); } }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get { return m_euler; } set { m_euler = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(m_euler); } set { m_euler = value.eulerAngles; } }
		/// <summary>
		/// Unity's rotation is the world rotation; this stub returns the local one and ignores
		/// parents.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 position
		{
			// Only parent positions are summed, so unlike Unity, parent rotation and scale do not
			// change the world position.
			get { return m_parent is null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent is null ? value : value - m_parent.position; }
		}
		/// <summary>
		/// The angles are added to the stored Euler angles, unlike Unity, which composes the turn
		/// as a quaternion rotation about the local axes.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { m_euler = m_euler + eulerAngles; }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				for (Transform t = value; t is not null; t = t.m_parent) if (ReferenceEquals(t, this)) return;
				Vector3 world = position;
				if (m_parent is not null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value is not null) value.m_children.Add(this);
				position = world;
				EngineLoop.Refresh(m_go);
			}
		}
		internal Transform Root() { Transform t = this; while (t.m_parent is not null) t = t.m_parent; return t; }

		public int childCount { get { return m_children.Count; } }
		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		/// <summary>Finds a child by name or path, active or not; makes what is missing.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform c = t.m_children.Find(x => x.m_go.m_name == part);
				// Unity's Transform.Find returns null for an absent child; this stub creates it
				// with EngineLoop.MakeChild, except under objects whose names are in
				// EngineLoop.whole, where it returns null.
				if (c is null && EngineLoop.whole.Contains(t.m_go.m_name)) return null;
				t = c ?? EngineLoop.MakeChild(t, part).m_transform;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; MonoBehaviour b = this as MonoBehaviour; if (b is not null) b.Sync(); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_live, m_started;

		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return EngineLoop.StartCoroutine(this, EngineLoop.Call(this, methodName, null, false, EngineLoop.Plain) as IEnumerator);
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.s_invokes.Add(new EngineLoop.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		/// <summary>Brings Awake/OnEnable/OnDisable in line with the object's active state and enabled flag.</summary>
		internal void Sync()
		{
			if (m_destroyed || m_pending || m_go is null || !m_go.m_inScene || m_go.m_dying) return;
			if (!m_awoken && m_go.activeInHierarchy)
			{
				m_awoken = true;
				EngineLoop.Call(this, "Awake", null, false, EngineLoop.LifeCycle);
			}
			bool live = m_awoken && enabled && !m_destroyed && m_go.activeInHierarchy;
			if (live && !m_live) { m_live = true; EngineLoop.Call(this, "OnEnable", null, false, EngineLoop.LifeCycle); }
			else if (!live && m_live)
			{
				m_live = false;
				EngineLoop.Call(this, "OnDisable", null, false, EngineLoop.LifeCycle);
				if (!m_go.activeInHierarchy) foreach (Coroutine co in EngineLoop.s_routines) if (ReferenceEquals(co.owner, this)) co.done = true;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float until;
		internal WWW www;
		internal Coroutine inner;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
