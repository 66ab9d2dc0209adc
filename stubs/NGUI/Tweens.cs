// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale): linear from start to end over duration after delay, then callWhenFinished.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method;
	public float delay;
	public float duration = 1f;
	[HideInInspector] public GameObject eventReceiver;
	public string callWhenFinished;
	float mTime;

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime < delay) return;
		// The method field is never read, so every tween runs linear here, while NGUI shapes the
		// factor by EaseIn, EaseOut or EaseInOut.
		float f = duration > 0f ? Math.Min(1f, (mTime - delay) / duration) : 1f;
		OnUpdate(f);
		if (f < 1f) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	protected abstract void OnUpdate(float factor);

	// Gets or adds the tween on go and restarts it; the receiver and callback of a previous run are cleared.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mTime = 0f;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	float from = 1f, to = 1f;

	protected override void OnUpdate(float factor)
	{
		foreach (UIWidget w in gameObject.GetComponents<UIWidget>()) w.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIWidget[] widgets = go.GetComponents<UIWidget>();
		comp.from = widgets.Length > 0 ? widgets[0].alpha : 1f;
		comp.to = alpha;
		return comp;
	}
}

public class TweenScale : UITweener
{
	Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}
