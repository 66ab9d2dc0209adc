// Stand-in for the Unity engine: assets and Resources, WWW/WWWForm, PlayerPrefs, and the Android bridge that answers nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 64 by 64 whatever it holds, where Unity gives the real size.
		/// </summary>
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Set by the host: builds the tree of a prefab by its name (last path segment), or returns null.</summary>
		public static Func<string, GameObject> prefabBuilder;
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> s_blanks = new Dictionary<string, Object>();

		/// <summary>Resources/&lt;path&gt;.txt as a TextAsset, else the prefab of that name, else a blank texture (missing art).</summary>
		public static Object Load(string path)
		{
			// A path with neither a text file nor a prefab gives a shared blank Texture2D here,
			// where Unity's Resources.Load returns null for a missing asset.
			return (Object)Text(path) ?? (Object)Prefab(Name(path)) ?? Blank(path, typeof(Texture2D));
		}
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset)) return Text(path) as T;
			if (typeof(T) == typeof(GameObject)) return Prefab(Name(path)) as T;
			// Other non-component types also get a cached blank instance instead of Unity's null;
			// component types give null.
			return typeof(Component).IsAssignableFrom(typeof(T)) ? null : (T)Blank(path, typeof(T));
		}
		/// <summary>
		/// Empty: nothing is freed, unlike Unity, which unloads unused assets.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static string Name(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

		static TextAsset Text(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { m_name = Name(path), text = File.ReadAllText(file) } : null;
		}

		static Object Blank(string path, Type type)
		{
			Object o;
			string key = type.Name + ":" + path;
			if (!s_blanks.TryGetValue(key, out o))
			{
				s_blanks[key] = o = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
				o.m_name = Name(path);
			}
			return o;
		}

		/// <summary>The prefab asset of that name: built once by prefabBuilder as a template that is not in the scene and never wakes.</summary>
		internal static GameObject Prefab(string name)
		{
			GameObject go;
			if (prefabBuilder == null) return null;
			if (!s_prefabs.TryGetValue(name, out go))
			{
				EngineLoop.Gather(() => go = prefabBuilder(name), true);
				s_prefabs[name] = go;
			}
			return go;
		}

		internal static void Forget() { s_prefabs.Clear(); s_blanks.Clear(); }
	}

	/// <summary>file:// reads the file; http:// is fetched (or posted) in the background.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		volatile bool m_done;
		byte[] m_bytes;
		string m_error;

		public string url { get; private set; }
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				string file = Uri.UnescapeDataString(url.Substring(7));
				try { m_bytes = File.ReadAllBytes(file); }
				catch (Exception) { m_error = "Couldn't open file " + file; }
				m_done = true;
			}
			else if (url.StartsWith("http://") || url.StartsWith("https://"))
				Task.Run(async () =>
				{
					try
					{
						HttpResponseMessage r = form == null ? await s_http.GetAsync(url) : await s_http.PostAsync(url, new FormUrlEncodedContent(form.m_fields));
						m_bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
					catch (Exception e) { m_error = e.Message; }
					finally { m_done = true; }
				});
			else { m_error = "Unsupported URL " + url; m_done = true; }
		}
		public bool isDone { get { return m_done; } }
		/// <summary>
		/// Progress only jumps from 0 to 1; Unity reports the download's progress in between.
		/// </summary>
		public float progress { get { return m_done ? 1f : 0f; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done && m_bytes != null ? m_bytes : new byte[0]; } }
		public string text { get { return m_done && m_bytes != null ? Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF') : ""; } }
		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath; read when first used, written on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly object s_lock = new object();
		static Dictionary<string, string> s_data;
		static string s_dir;

		static Dictionary<string, string> Data()
		{
			string dir = Application.persistentDataPath;
			if (s_data == null || s_dir != dir)
			{
				string file = Path.Combine(dir, "PlayerPrefs.json");
				s_dir = dir;
				s_data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return s_data;
		}
		static string Get(string key, string kind)
		{
			lock (s_lock) { string v; return Data().TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(2) : null; }
		}
		static void Set(string key, string value)
		{
			lock (s_lock)
			{
				if (value == null) Data().Remove(key); else Data()[key] = value;
				Directory.CreateDirectory(s_dir);
				File.WriteAllText(Path.Combine(s_dir, "PlayerPrefs.json"), JsonSerializer.Serialize(s_data));
			}
		}
		internal static void Forget() { lock (s_lock) s_data = null; }

		public static bool HasKey(string key) { lock (s_lock) return Data().ContainsKey(key); }
		public static void DeleteKey(string key) { Set(key, null); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "f:"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "s:") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
	}

	/// <summary>The Android bridge: logs the call (as the device log would show it), calls nothing and answers nothing.</summary>
	public class AndroidJavaObject
	{
		internal AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { Debug.Log("java: " + methodName + "(" + string.Join(", ", args) + ")"); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		/// <summary>
		/// No Java field is read, as Unity would: value types and strings give their default, any
		/// other type a new instance made by its constructor.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return typeof(T).IsValueType || typeof(T) == typeof(string) ? default(T) : (T)Activator.CreateInstance(typeof(T), true); }
	}
}
