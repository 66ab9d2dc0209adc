// Stand-in for the iTween animation library: the calls the game makes, each a component that runs one tween (linear for every ease type).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeInExpo, easeInBack, easeOutBack, easeInOutBack }

	enum Kind { Move, Scale, Rotate, Value, Shake }

	Kind kind;
	Hashtable args;
	float time, delay, elapsed, fromValue, toValue;
	bool local, started, wholeNumbers;
	Vector3 from, to;

	// Keys are matched whatever their case ("onUpdate" and "onupdate" alike).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Kind.Move, Hash("position", position, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, Hash("amount", amount, "time", time)); }

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.time = tween.Number("time", 1f);
		tween.delay = tween.Number("delay", 0f);
		tween.local = tween.args.ContainsKey("islocal") && (bool)tween.args["islocal"];
	}

	float Number(string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	// The Vector3 under key (or the current value), with "x", "y", "z" given separately taking over.
	Vector3 Goal(string key, Vector3 current)
	{
		Vector3 v = args.ContainsKey(key) ? (Vector3)args[key] : current;
		return new Vector3(Number("x", v.x), Number("y", v.y), Number("z", v.z));
	}

	Vector3 position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (args == null) { Destroy(this); return; } // a copy made by Instantiate
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		// Progress is linear in time whatever easetype says, whereas iTween shapes it by the named
		// ease curve.
		float f = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		switch (kind)
		{
			case Kind.Move: position = Vector3.Lerp(from, to, f); break;
			case Kind.Scale: transform.localScale = Vector3.Lerp(from, to, f); break;
			case Kind.Rotate: transform.localEulerAngles = Vector3.Lerp(from, to, f); break;
			case Kind.Shake:
				float left = 1f - f;
				position = new Vector3(from.x + UnityEngine.Random.Range(-to.x, to.x) * left, from.y + UnityEngine.Random.Range(-to.y, to.y) * left,
					from.z + UnityEngine.Random.Range(-to.z, to.z) * left);
				break;
			case Kind.Value:
				float v = fromValue + (toValue - fromValue) * f;
				Call("onupdate", wholeNumbers ? (object)(int)Math.Round(v) : v);
				break;
		}
		if (f < 1f) return;
		enabled = false;
		Call("oncomplete", null);
		Destroy(this);
	}

	// Reads the start values when the delay is over; an older running tween of the same kind on the object stops.
	void Begin()
	{
		started = true;
		foreach (iTween other in gameObject.GetComponents<iTween>())
			if (other != this && other.enabled && other.started && other.kind == kind && kind != Kind.Value)
			{
				other.enabled = false;
				Destroy(other);
			}
		switch (kind)
		{
			case Kind.Move:
				from = position;
				to = Goal("position", from);
				float speed = Number("speed", 0f);
				if (!args.ContainsKey("time") && speed > 0f)
				{
					Vector3 d = to - from;
					time = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / speed;
				}
				break;
			case Kind.Scale:
				from = transform.localScale;
				to = Goal("scale", from);
				break;
			case Kind.Rotate:
				from = transform.localEulerAngles;
				to = Goal("rotation", from);
				// Each angle turns the short way round.
				to = new Vector3(from.x + Turn(to.x - from.x), from.y + Turn(to.y - from.y), from.z + Turn(to.z - from.z));
				break;
			case Kind.Shake:
				from = position;
				to = Goal("amount", Vector3.zero);
				break;
			case Kind.Value:
				wholeNumbers = args["from"] is int && args["to"] is int;
				fromValue = Number("from", 0f);
				toValue = Number("to", 0f);
				break;
		}
		Call("onstart", null);
	}

	static float Turn(float degrees)
	{
		degrees %= 360f;
		return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
	}

	// Sends the method named under key to key+"target" (default this object) with key+"params", else with value.
	void Call(string key, object value)
	{
		if (!args.ContainsKey(key)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		object arg = args.ContainsKey(key + "params") ? args[key + "params"] : value;
		if (arg == null) target.SendMessage((string)args[key], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage((string)args[key], arg, SendMessageOptions.DontRequireReceiver);
	}
}
