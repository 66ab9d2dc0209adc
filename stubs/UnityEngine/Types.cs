// Stand-in for the Unity engine: value types, Mathf, Random, and the plain built-in components (colliders, audio, animation, camera, GUI).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Max(0f, Math.Min(1f, t)); return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float len = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return len <= maxDistanceDelta || len == 0f ? target : current + d * (maxDistanceDelta / len);
		}
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		/// <summary>Degrees, applied z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(Vector3 e)
		{
			double r = Math.PI / 360.0;
			Quaternion qx = new Quaternion((float)Math.Sin(e.x * r), 0f, 0f, (float)Math.Cos(e.x * r));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(e.y * r), 0f, (float)Math.Cos(e.y * r));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(e.z * r), (float)Math.Cos(e.z * r));
			return qy * qx * qz;
		}
		public Vector3 eulerAngles
		{
			get
			{
				double d = 180.0 / Math.PI;
				double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z))));
				double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Deg(ex * d), Deg(ey * d), Deg(ez * d));
			}
		}
		static float Deg(double a) { a %= 360.0; return (float)(a < 0 ? a + 360.0 : a); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color gray { get { return grey; } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		/// <summary>
		/// Unity's float Range can return max itself; here NextDouble stays below 1, so max never
		/// comes out.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip's animation event: the function called on this object when a Play ends (the next frame).</summary>
		public string eventName;
		/// <summary>
		/// Nothing animates: Play only queues eventName for the next frame and returns true even
		/// with no clip, where Unity returns false when it cannot play.
		/// </summary>
		public bool Play() { if (!string.IsNullOrEmpty(eventName)) EngineLoop.s_events.Add(this); return true; }
		public bool Play(string animation) { return Play(); }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// These bodies are empty, so no sound plays, unlike Unity's AudioSource.
		/// </summary>
		public void Play() { }
		public void Pause() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class TextEditor
	{
		public GUIContent content = new GUIContent("");
		/// <summary>
		/// Both do nothing here; Unity's Copy puts the selected text on the system clipboard.
		/// </summary>
		public void SelectAll() { }
		public void Copy() { }
	}
}
