// Stand-in for the Unity engine (not Unity itself): vectors, rotations, colours and the math helpers
// that the scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		/// <summary>
		/// Prints the full float values, unlike Unity, which rounds each to a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString () { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y) { this.x = x; this.y = y; z = 0; }
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// A real quaternion; an all-zero one acts as no rotation.
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		Quaternion usable { get { return x == 0 && y == 0 && z == 0 && w == 0 ? identity : this; } }

		// Unity's order: about z, then x, then y.
		public static Quaternion Euler (float ex, float ey, float ez)
		{
			return Axis (0, 1, 0, ey) * Axis (1, 0, 0, ex) * Axis (0, 0, 1, ez);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// For the 2D turns the game makes: the angle about z, 0 to 360.
		public Vector3 eulerAngles {
			// x and y are always 0 here even for a tilted rotation, unlike Unity, which returns
			// all three angles.
			get {
				Quaternion q = usable;
				float angle = (float)(2 * Math.Atan2 (q.z, q.w) * 180 / Math.PI) % 360;
				return new Vector3 (0, 0, angle < 0 ? angle + 360 : angle);
			}
		}

		public static Quaternion Inverse (Quaternion q) { q = q.usable; return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			a = a.usable; b = b.usable;
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b) : this (r, g, b, 1) { }
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Acos (float f) { return (float)Math.Acos (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = (float)(180 / Math.PI);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) { random = new System.Random (seed); }

		// Both ends included.
		public static float Range (float min, float max) { return min + (max - min) * random.NextInt64 (0, (1L << 24) + 1) / (float)(1 << 24); }

		// The upper end excluded.
		public static int Range (int min, int max) { return max <= min ? min : random.Next (min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		/// <summary>
		/// Goes to standard output with an "Error: " prefix, unlike Unity, which sends it to its
		/// console as an error entry.
		/// </summary>
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class Application
	{
		// The hosting web page is not here: the script is printed instead of run.
		public static void ExternalEval (string script) { Console.WriteLine ("ExternalEval: " + script); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly System.Collections.Generic.Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string> ();

		public static void SetString (string key, string value) { values[key] = value; }
		public static string GetString (string key) { return values.TryGetValue (key, out string value) ? value : ""; }
		public static void DeleteAll () { values.Clear (); }
	}
}
