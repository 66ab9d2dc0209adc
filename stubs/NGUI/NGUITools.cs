// Stand-in for NGUITools: the two helpers the game calls, AddChild and StripSymbols.
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab (or a new empty object when prefab is null) under parent, at its origin with unit scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject("GameObject");
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Removes the [RRGGBB] and [-] colour codes.
	public static string StripSymbols(string text)
	{
		return text == null ? null : Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-)\]", "");
	}
}
