// The start (host/): does the host's part. The typed commands that stand in for the screen and the touch input:
//   click PATH | type PATH TEXT | show [PATH] | wait SECONDS | key NAME | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Turns each typed line into an action on the running scene. Run splits off the verb, and
	/// click, type and show find their object through Lookup, which matches a slash-separated path
	/// of names downward from the roots. click sends OnClick as a touch would, type sets a
	/// UIInput's text, and show prints the active tree with what its widgets display. wait only
	/// passes a duration back to the caller through its ref argument; nothing here sleeps. Run
	/// returns false only for quit, which ends the caller's loop.
	/// </summary>
	public static class Commands
	{
		/// <summary>Carries out one command line; false for quit. wait sets how long the frames run before the next one.</summary>
		public static bool Run(string line, ref float wait)
		{
			line = line.Trim();
			if (line.Length == 0) return true;
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			// Only the first space splits, so rest keeps its inner spaces: "type a/b hello world"
			// gives rest "a/b hello world".
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (verb)
			{
				case "quit":
					return false;
				case "wait":
					float seconds;
					// The invariant culture makes "0.5" parse the same under any locale, and a
					// value that does not parse leaves wait unchanged.
					if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) wait = seconds;
					else Say("wait SECONDS");
					break;
				case "click":
				{
					// An object with any disabled collider is reported instead of clicked, since a
					// real touch would not reach it. DontRequireReceiver keeps a click on an
					// object with no OnClick handler silent.
					GameObject go = Lookup(rest);
					if (go == null) Say("no object " + rest);
					else if (Array.Exists(go.GetComponents<Collider>(), c => !c.enabled)) Say("click " + rest + ": its collider is off, no touch reaches it");
					else go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					break;
				}
				case "type":
				{
					string text;
					GameObject go = LookupWithText(rest, out text);
					if (go == null) Say("type PATH TEXT: no object in " + rest);
					else go.GetComponent<UIInput>().text = text;
					break;
				}
				case "show":
				{
					var sb = new StringBuilder();
					// With no path, every root is printed. A path that names no object prints
					// nothing at all, because the break skips the write.
					if (rest.Length == 0) foreach (GameObject root in EngineLoop.Roots()) Show(root, 0, sb);
					else
					{
						GameObject go = Lookup(rest);
						if (go == null) { Say("no object " + rest); break; }
						Show(go, 0, sb);
					}
					Console.Write("[" + Application.loadedLevelName + "]\n" + sb);
					break;
				}
				case "key":
					EngineLoop.PressKey(rest);
					break;
				default:
					Say("commands: click PATH, type PATH TEXT, show [PATH], wait SECONDS, key NAME, quit");
					break;
			}
			return true;
		}

		static void Say(string text) { Debug.Log("host: " + text); }

		/// <summary>An existing object by path (active ones first); the first name is a root or else, as in GameObject.Find, any object.</summary>
		public static GameObject Lookup(string path)
		{
			// Surrounding quotes are dropped so that paths with spaces can be quoted. A leading
			// slash allows only pass 0, which matches the first name against root names. Pass 1
			// matches it against any object at any depth, in pre-order. The first active result
			// wins; otherwise the first inactive one found is returned.
			path = path.Trim().Trim('"');
			if (path.Length == 0) return null;
			string[] names = path.TrimStart('/').Split('/');
			GameObject best = null;
			for (int pass = 0; pass < (path.StartsWith("/") ? 1 : 2); pass++)
				foreach (GameObject root in EngineLoop.Roots())
					foreach (GameObject start in Named(root, names[0], pass == 1))
					{
						GameObject go = Down(start, names);
						if (go != null && go.activeInHierarchy) return go;
						if (best == null) best = go;
					}
			return best;
		}

		static IEnumerable<GameObject> Named(GameObject go, string name, bool deep)
		{
			if (go.name == name) yield return go;
			if (!deep) yield break;
			for (int i = 0; i < go.transform.childCount; i++)
				foreach (GameObject found in Named(go.transform.GetChild(i).gameObject, name, true)) yield return found;
		}

		static GameObject Down(GameObject go, string[] names)
		{
			for (int n = 1; n < names.Length && go != null; n++)
			{
				GameObject next = null;
				for (int i = 0; i < go.transform.childCount; i++)
				{
					GameObject child = go.transform.GetChild(i).gameObject;
					// Among children with the same name, the first is kept unless a later one is
					// active while it is not. With children x (inactive), x (active), x (active),
					// the second is chosen.
					if (child.name == names[n] && (next == null || (!next.activeInHierarchy && child.activeInHierarchy))) next = child;
				}
				go = next;
			}
			return go;
		}

		/// <summary>"PATH TEXT": a quoted path, else the longest run of leading words that names an object.</summary>
		static GameObject LookupWithText(string rest, out string text)
		{
			text = "";
			if (rest.StartsWith("\""))
			{
				int end = rest.IndexOf('"', 1);
				if (end < 0) return null;
				text = rest.Substring(end + 1).Trim();
				return Lookup(rest.Substring(1, end - 1));
			}
			// The whole string is tried first, then it is cut at each space from the right. For
			// "Panel/Input hello world" the tries are that string, then "Panel/Input hello", then
			// "Panel/Input"; if that last one names an object, text is "hello world". A match on
			// the full string gives empty text.
			for (int cut = rest.Length; cut > 0; cut = rest.LastIndexOf(' ', cut - 1))
			{
				GameObject go = Lookup(rest.Substring(0, cut));
				if (go != null) { text = cut < rest.Length ? rest.Substring(cut + 1) : ""; return go; }
				if (cut == 0) break;
			}
			return null;
		}

		/// <summary>The active objects under go, indented, with their components and what the widgets show.</summary>
		static void Show(GameObject go, int depth, StringBuilder sb)
		{
			// An inactive object is skipped together with its whole subtree, so only objects
			// active below the start are listed, each level indented two more spaces.
			if (!go.activeSelf) return;
			sb.Append(' ', depth * 2).Append(go.name);
			var parts = new List<string>();
			// Known NGUI widgets show their value, and any other behaviour shows only its type
			// name. Newlines in a UITextList's lines are escaped so that each object stays on one
			// output line.
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
			{
				if (b is UILabel) parts.Add("label=\"" + ((UILabel)b).text + "\"");
				else if (b is UISprite) parts.Add("sprite=" + ((UISprite)b).spriteName);
				else if (b is UITexture) parts.Add("texture=" + (((UITexture)b).mainTexture == null ? "none" : ((UITexture)b).mainTexture.name));
				else if (b is UICheckbox) parts.Add("checked=" + ((UICheckbox)b).isChecked);
				else if (b is UIInput) parts.Add("input=\"" + ((UIInput)b).text + "\"");
				else if (b is UITextList) parts.Add("lines=[" + string.Join(", ", ((UITextList)b).lines.ConvertAll(l => "\"" + l.Replace("\n", "\\n") + "\"")) + "]");
				else if (b is UIButtonMessage) parts.Add("button->" + ((UIButtonMessage)b).functionName);
				else parts.Add(b.GetType().Name);
			}
			if (parts.Count > 0) sb.Append("  [").Append(string.Join(", ", parts)).Append(']');
			sb.Append('\n');
			for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
		}
	}
}
