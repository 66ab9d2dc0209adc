// Stand-in for NGUI's layout and scrolling parts (grid, table, panels, root, stretch, text list, spring): only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public bool sorted;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// Active children side by side in one row, 200 units apart, in child order (sorted: by name).
	public void Reposition() { Place(transform, sorted, 0); }

	internal static void Place(Transform parent, bool sorted, int perLine)
	{
		List<Transform> items = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
			if (parent.GetChild(i).gameObject.activeSelf) items.Add(parent.GetChild(i));
		if (sorted) items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < items.Count; i++)
		{
			int x = perLine > 0 ? i % perLine : i, y = perLine > 0 ? i / perLine : 0;
			items[i].localPosition = new Vector3(x * 200f, -y * 200f, items[i].localPosition.z);
		}
	}
}

public class UITable : MonoBehaviour
{
	// Active children one under the other, in child order.
	public void Reposition() { UIGrid.Place(transform, false, 1); }
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;
	public Vector3 scale = Vector3.one;

	// Nothing is drawn, so there is no content bound to scroll within.
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UICenterOnChild : MonoBehaviour
{
	// Nothing is dragged, so the first active child stays centred.
	public GameObject centeredObject
	{
		get
		{
			for (int i = 0; i < transform.childCount; i++)
				if (transform.GetChild(i).gameObject.activeSelf) return transform.GetChild(i).gameObject;
			return null;
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIStretch : MonoBehaviour
{
	[HideInInspector] public Camera uiCamera;
}

public class UITextList : MonoBehaviour
{
	public List<string> lines = new List<string>();

	public void Add(string text) { lines.Add(text); }
	public void Clear() { lines.Clear(); }
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	// Pulls the local position towards target each frame; once there it stops and disables itself.
	void Update()
	{
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, Math.Min(1f, strength * Time.deltaTime));
		Vector3 d = target - pos;
		if (Math.Abs(d.x) + Math.Abs(d.y) + Math.Abs(d.z) < 1f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
