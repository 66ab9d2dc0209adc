// The start (host/): does the host's part, the work of Unity's scenes and prefabs. This file builds a scene's or a
// prefab's objects from the table in Table.cs and hands the builders to the engine stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class SceneTable
	{
		static readonly Assembly Game = typeof(LoadData).Assembly, Engine = typeof(MonoBehaviour).Assembly;
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>Hands the scene and prefab builders to the engine stand-in.</summary>
		public static void Install()
		{
			Application.sceneBuilder = BuildScene;
			Resources.prefabBuilder = BuildPrefab;
			EngineLoop.leftEmpty.UnionWith(Table["empty"]);
			EngineLoop.whole.UnionWith(Table["whole"]);
		}

		/// <summary>Makes the objects that live through every scene; they wake, in table order, when Build returns.</summary>
		public static void MakePersistent()
		{
			EngineLoop.Build(() => Build(Table["persistent"]));
		}

		/// <summary>
		/// Starts as Unity does, with the first scene already loaded when the first Update runs. The stand-in loads a
		/// level at the end of a frame, so the persistent objects are made inside that first load, after the level name
		/// is set (otherwise ConnectServer.Update, seeing no level yet, connects to the code's built-in address).
		/// </summary>
		public static void Start(string firstScene)
		{
			Action<string> scenes = Application.sceneBuilder;
			Application.sceneBuilder = name =>
			{
				Application.sceneBuilder = scenes;
				MakePersistent();
				scenes(name);
			};
			Application.LoadLevel(firstScene);
		}

		static void BuildScene(string name)
		{
			string[] entries;
			if (Table.TryGetValue("scene " + name, out entries)) Build(entries);
			else Debug.Log("host: no scene \"" + name + "\" in the table; it loads empty");
		}

		static GameObject BuildPrefab(string name)
		{
			string[] entries;
			return Table.TryGetValue("prefab " + name, out entries) ? Build(entries)[0] : null;
		}

		/// <summary>
		/// Makes the objects of one table entry list: first every object and component, in order, then the field
		/// settings (so that they may point at any object of the list), then the inactive marks. Returns the roots.
		/// </summary>
		static List<GameObject> Build(string[] entries)
		{
			var made = new Dictionary<string, GameObject>();
			var roots = new List<GameObject>();
			var settings = new List<KeyValuePair<Component, string>>();
			var paths = new Dictionary<Component, string>();
			var inactive = new List<GameObject>();
			foreach (string entry in entries)
			{
				int colon = entry.IndexOf(':');
				string path = (colon < 0 ? entry : entry.Substring(0, colon)).Trim();
				GameObject go = Obj(path, made, roots);
				if (colon < 0) continue;
				foreach (string item in Split(entry.Substring(colon + 1)))
				{
					if (item == "off") { inactive.Add(go); continue; }
					if (item.StartsWith("#")) { go.tag = item.Substring(1); continue; }
					int paren = item.IndexOf('(');
					string typeName = paren < 0 ? item : item.Substring(0, paren).Trim();
					Component c = go.AddComponent(TypeOf(typeName));
					paths[c] = path;
					if (paren >= 0) settings.Add(new KeyValuePair<Component, string>(c, item.Substring(paren + 1, item.LastIndexOf(')') - paren - 1)));
				}
			}
			foreach (var s in settings)
				foreach (string setting in Split(s.Value))
				{
					int eq = setting.IndexOf('=');
					Set(s.Key, setting.Substring(0, eq).Trim(), setting.Substring(eq + 1).Trim(), paths[s.Key], made, roots);
				}
			foreach (GameObject go in inactive) go.SetActive(false);
			return roots;
		}

		/// <summary>The object at a path of this build, made with the objects above it where they are missing.</summary>
		static GameObject Obj(string path, Dictionary<string, GameObject> made, List<GameObject> roots)
		{
			GameObject go;
			if (made.TryGetValue(path, out go)) return go;
			int slash = path.LastIndexOf('/');
			go = new GameObject(path.Substring(slash + 1));
			if (slash < 0) roots.Add(go);
			else go.transform.parent = Obj(path.Substring(0, slash), made, roots).transform;
			made[path] = go;
			return go;
		}

		public static Type TypeOf(string name)
		{
			Type t = Game.GetType(name) ?? Engine.GetType(name) ?? Engine.GetType("UnityEngine." + name);
			if (t == null) throw new ArgumentException("host table: no type " + name);
			return t;
		}

		/// <summary>Sets a field or property (a dotted name reaches into a [Serializable] member, made when empty).</summary>
		static void Set(object target, string name, string value, string self, Dictionary<string, GameObject> made, List<GameObject> roots)
		{
			int dot = name.IndexOf('.');
			if (dot >= 0)
			{
				string outer = name.Substring(0, dot);
				object inner = Get(target, outer);
				if (inner == null)
				{
					inner = Activator.CreateInstance(MemberType(target, outer), true);
					SetMember(target, outer, inner);
				}
				Set(inner, name.Substring(dot + 1), value, self, made, roots);
				return;
			}
			SetMember(target, name, Value(MemberType(target, name), value, self, made, roots));
		}

		static MemberInfo Member(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MemberInfo m = (MemberInfo)t.GetField(name, Members | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
				if (m != null) return m;
			}
			throw new ArgumentException("host table: " + target.GetType().Name + " has no member " + name);
		}
		static Type MemberType(object target, string name)
		{
			MemberInfo m = Member(target, name);
			return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
		}
		static object Get(object target, string name)
		{
			MemberInfo m = Member(target, name);
			return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target);
		}
		static void SetMember(object target, string name, object value)
		{
			MemberInfo m = Member(target, name);
			if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value);
			else ((PropertyInfo)m).SetValue(target, value);
		}

		/// <summary>
		/// A table value as the member's type: "@path" an object of this build (or an existing one; "~" is the entry's
		/// own path), "$name" a prefab asset, "[n]" an array or list of n empty slots, "[a, b]" one of those values,
		/// anything else a number, flag, enum name or text.
		/// </summary>
		static object Value(Type type, string value, string self, Dictionary<string, GameObject> made, List<GameObject> roots)
		{
			if (value.StartsWith("["))
			{
				bool isList = !type.IsArray;
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				string inside = value.Substring(1, value.Length - 2).Trim();
				var items = new List<object>();
				int count;
				if (int.TryParse(inside, out count)) for (int i = 0; i < count; i++) items.Add(null);
				else foreach (string part in Split(inside)) items.Add(Value(element, part, self, made, roots));
				if (!isList)
				{
					Array array = Array.CreateInstance(element, items.Count);
					for (int i = 0; i < items.Count; i++) if (items[i] != null) array.SetValue(items[i], i);
					return array;
				}
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in items) list.Add(item ?? (element.IsValueType ? Activator.CreateInstance(element) : null));
				return list;
			}
			if (value.StartsWith("@") || value.StartsWith("$"))
			{
				GameObject go = value.StartsWith("$") ? Resources.Load(value.Substring(1)) as GameObject : Ref(value.Substring(1), self, made, roots);
				if (go == null) throw new ArgumentException("host table: no prefab " + value);
				if (type == typeof(GameObject)) return go;
				if (type == typeof(Transform)) return go.transform;
				return go.GetComponent(type);
			}
			if (value.StartsWith("\"")) return value.Substring(1, value.Length - 2);
			if (type == typeof(string)) return value;
			if (type.IsEnum) return Enum.Parse(type, value);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static GameObject Ref(string path, string self, Dictionary<string, GameObject> made, List<GameObject> roots)
		{
			if (path == "~" || path.StartsWith("~/")) path = self + path.Substring(1);
			var parts = new List<string>();
			foreach (string part in path.Split('/'))
				if (part == "..") parts.RemoveAt(parts.Count - 1);
				else parts.Add(part);
			path = string.Join("/", parts);
			if (made.ContainsKey(path) || roots.Exists(r => r.name == parts[0])) return Obj(path, made, roots);
			return GameObject.Find(path);
		}

		/// <summary>Splits at the commas that are not inside (), [] or quotes.</summary>
		static List<string> Split(string text)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			bool quoted = false;
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : ',';
				if (c == '"') quoted = !quoted;
				else if (quoted) continue;
				else if (c == '(' || c == '[') depth++;
				else if (c == ')' || c == ']') depth--;
				else if (c == ',' && depth == 0)
				{
					string part = text.Substring(start, i - start).Trim();
					if (part.Length > 0) parts.Add(part);
					start = i + 1;
				}
			}
			return parts;
		}
	}
}
