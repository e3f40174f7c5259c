// Stand-in for the Unity engine's runtime services (Resources, PlayerPrefs, Application, Input, Time,
// Screen, Mathf, Random, Vector2, Vector3, Color), and Host, the engine's frame loop, which has no Unity
// counterpart: the player and the tests call it to run frames, tap objects and press keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		// The file of that name under the program's Resources folder: .png a Texture, .wav an
		// AudioClip, .csv a TextAsset.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".png")) {return new Texture {name = name};}
			if (File.Exists(file + ".csv")) {return new TextAsset {name = name, text = File.ReadAllText(file + ".csv")};}
			if (File.Exists(file + ".wav"))
			{
				byte[] wav = File.ReadAllBytes(file + ".wav");
				int byteRate = BitConverter.ToInt32(wav, 28);
				return new AudioClip {name = name, length = (wav.Length - 44) / (float)byteRate};
			}
			return null;
		}
	}

	// Kept in a small file in the working directory, so the next run resumes.
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(f => f[0], f => f[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return int.Parse(GetString(key, defaultValue.ToString()));
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
			File.Delete(FileName);
		}
	}

	public static class Application
	{
		public static event Action quitting;

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			quitting?.Invoke();
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static HashSet<string> keysDown = new HashSet<string>();

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKeyDown(key.ToString());
		}

		public static bool GetKeyDown(string name)
		{
			return keysDown.Contains(name.ToLower());
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
	}

	// The host's part: the scene's root objects and the frame loop.
	public static class Host
	{
		public const float FrameStep = 0.1f;
		internal static List<GameObject> roots = new List<GameObject>();
		private static List<GameObject> taps = new List<GameObject>();

		// Every object active in the hierarchy, parents before children, in scene order.
		public static IEnumerable<GameObject> AllActive()
		{
			return roots.ToList().SelectMany(Active);
		}

		private static IEnumerable<GameObject> Active(GameObject go)
		{
			if (!go.activeSelf) {return Enumerable.Empty<GameObject>();}
			return new[] {go}.Concat(go.transform.children.ToList().SelectMany(t => Active(t.gameObject)));
		}

		public static void Clear()
		{
			roots.Clear();
			taps.Clear();
			Input.keysDown.Clear();
			Time.time = 0f;
		}

		public static void Tap(GameObject go) { taps.Add(go); }

		public static void PressKey(string name) { Input.keysDown.Add(name.ToLower()); }

		// One frame: time moves on, then Start, the queued taps, Update and LateUpdate.
		public static void Frame()
		{
			Time.time += FrameStep;
			foreach (MonoBehaviour mb in Behaviours().Where(mb => !mb.started))
			{
				mb.started = true;
				mb.Call("Start");
			}
			foreach (GameObject go in taps.Where(go => go.activeInHierarchy).ToList())
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					mb.Call("OnMouseDrag");
					mb.Call("OnMouseUp");
				}
			}
			taps.Clear();
			foreach (MonoBehaviour mb in Behaviours().Where(mb => mb.started && mb.gameObject.activeInHierarchy)) {mb.Call("Update");}
			foreach (MonoBehaviour mb in Behaviours().Where(mb => mb.started && mb.gameObject.activeInHierarchy)) {mb.Call("LateUpdate");}
			Input.keysDown.Clear();
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return AllActive().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}
