// Stand-in for the Unity engine's values, plain components and static services, written from what
// the game's scripts call. Sound and particles are printed, one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		/// <summary>
		/// Only x and y are printed, unlike Unity, which prints all three components.
		/// </summary>
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
	}

	public struct Quaternion
	{
		N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll (y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };

		internal static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion { q = N.Quaternion.CreateFromAxisAngle (new N.Vector3 (axis.x, axis.y, axis.z), angle * MathF.PI / 180) };

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

		public static Vector3 operator * (Quaternion a, Vector3 v)
		{
			var r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), a.q);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color red => new Color (1, 0, 0, 1);
		public static Color white => new Color (1, 1, 1, 1);
		public static Color green => new Color (0, 1, 0, 1);

		public override string ToString () => this == red ? "red" : this == white ? "white" : this == green ? "green" : $"rgba({r}, {g}, {b}, {a})";
	}

	public enum FontStyle { Normal, Bold }

	public enum KeyCode { Escape }

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112
	}

	public class Font : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class ConstantForce : Component
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// <summary>
		/// Every collider here starts half a unit on each side; Unity's BoxCollider on an object
		/// with no renderer starts at one unit.
		/// </summary>
		public Vector3 size = new Vector3 (0.5f, 0.5f, 0.5f);
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class AudioSource : Component
	{
		public void Play () => Console.WriteLine ("sound: " + name);
	}

	public class ParticleSystem : Component
	{
		public void Play () => Console.WriteLine ("particles: " + name);
	}

	public class Animator : Component
	{
		public float speed = 1;
		internal string state;

		public void Play (string stateName) => state = stateName;
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random ();

		public static int Range (int min, int max) => min >= max ? min : rng.Next (min, max);

		public static float Range (float min, float max) => min + (float)rng.NextDouble () * (max - min);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine ("log: " + message);
	}

	public static class Time
	{
		internal static double time, levelStart;
		public static float timeScale = 1;

		/// <summary>
		/// Each frame lasts one fixed step of 0.02 s times timeScale, whereas Unity's frame time
		/// varies from frame to frame.
		/// </summary>
		public static float deltaTime => Engine.step * timeScale;

		public static float timeSinceLevelLoad => (float)(time - levelStart);
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) => Engine.levelToLoad = index;

		public static void Quit () => Engine.quitting = true;
	}

	// Kept in a file, one "key<TAB>value" line each, so progress stays from one run to the next.
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? Path.Combine (AppContext.BaseDirectory, "playerprefs.txt");

		static Dictionary<string, string> Read () => File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();

		/// <summary>
		/// Each set reads and rewrites the whole file at once, while Unity keeps changes in memory
		/// until PlayerPrefs.Save or until the game quits.
		/// </summary>
		static void Write (string key, string value)
		{
			var all = Read ();
			all [key] = value;
			File.WriteAllLines (path, all.Select (p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey (string key) => Read ().ContainsKey (key);

		public static int GetInt (string key, int defaultValue = 0) => Read ().TryGetValue (key, out var v) ? int.Parse (v, CultureInfo.InvariantCulture) : defaultValue;

		public static float GetFloat (string key, float defaultValue = 0) => Read ().TryGetValue (key, out var v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue;

		public static void SetInt (string key, int value) => Write (key, value.ToString (CultureInfo.InvariantCulture));

		public static void SetFloat (string key, float value) => Write (key, value.ToString ("R", CultureInfo.InvariantCulture));
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public FontStyle fontStyle;
		public int fontSize = 14;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
