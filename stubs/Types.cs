// Stand-in for the Unity engine's value types, services and built-in components (UnityEngine,
// UnityEngine.UI, UnityEngine.SceneManagement): only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this / magnitude : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	/// <summary>Art is a blank placeholder.</summary>
	public class Sprite : Object { }

	public class HideInInspector : Attribute { }

	public static class Random
	{
		static System.Random random = new System.Random ((int)DateTime.Now.Ticks);
		public static void InitState (int seed) { random = new System.Random (seed); }
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts a fixed 1/30 s here. Unity's deltaTime is the measured time of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 30f; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
		/// <summary>
		/// Only button 0 can read pressed in this stub, unlike Unity, which also reports the other
		/// mouse buttons.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && Engine.mouseHeld; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.mouseDown; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>Kept in memory, and in a file between runs where the start names one.</summary>
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static string path;

		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }

		public static void Save ()
		{
			if (path != null) File.WriteAllLines (path, values.Select (p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}

		public static void Load (string file)
		{
			path = file;
			if (!File.Exists (file)) return;
			foreach (string[] p in File.ReadAllLines (file).Select (l => l.Split ('\t', 3)))
				values [p [0]] = p [1] == "i" ? int.Parse (p [2]) : p [2];
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, LinuxPlayer }

	public enum SystemLanguage { English, Russian, Arabic, French, Vietnamese, Portuguese }

	public static class Application
	{
		/// <summary>
		/// Always Android, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// Taken from the leading code of the LANG variable, where Unity asks the operating system.
		/// Any unmatched code gives English.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
				string[] codes = { "ru", "ar", "fr", "vi", "pt" };
				int i = Array.FindIndex (codes, c => lang.StartsWith (c));
				return i < 0 ? SystemLanguage.English : (SystemLanguage)(i + 1);
			}
		}

		public static void LoadLevel (string name) { Engine.nextScene = name; }
		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c); }
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Logs the object's name instead of playing sound.
		/// </summary>
		public void Play () { Debug.Log ("AudioSource.Play: " + name); }
	}

	public class Rigidbody : Component { }

	/// <summary>A circle on the ground plane: radius around the object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Sprite sprite;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour { }

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.sceneIndex }; }
		public static void LoadScene (int sceneBuildIndex) { Engine.nextScene = Engine.scenes [sceneBuildIndex].name; }
	}
}
