// Stand-in for the Unity engine (UnityEngine): Input (mouse, keys and touches set by the host for the
// next frame), Time, Screen, Application (level loading, quit, OpenURL), Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Holds only these seven keys, with the same numbers as Unity's KeyCode; no other key exists
	/// here.
	/// </summary>
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
		}
	}

	/// <summary>The input of the current frame. The host fills Engine's pending input; Step makes it current.</summary>
	public static class Input
	{
		internal sealed class State
		{
			internal bool[] down = new bool[3], held = new bool[3], up = new bool[3];
			internal Vector3 mouse;
			internal HashSet<KeyCode> keys = new HashSet<KeyCode>();
			internal Touch[] touches = new Touch[0];

			internal State Copy()
			{
				State s = (State)MemberwiseClone();
				s.down = (bool[])down.Clone();
				s.held = (bool[])held.Clone();
				s.up = (bool[])up.Clone();
				s.keys = new HashSet<KeyCode>(keys);
				return s;
			}
			internal void ClearFrameFlags()
			{
				down = new bool[3];
				up = new bool[3];
				keys.Clear();
				touches = new Touch[0];
			}
		}

		internal static State current = new State(), pending = new State();

		public static Vector3 mousePosition { get { return current.mouse; } }
		public static bool GetMouseButtonDown(int button) { return current.down[button]; }
		public static bool GetMouseButtonUp(int button) { return current.up[button]; }
		public static bool GetKeyDown(KeyCode key) { return current.keys.Contains(key); }
		public static int touchCount { get { return current.touches.Length; } }
		public static Touch GetTouch(int index) { return current.touches[index]; }
	}

	public static class Time
	{
		internal static double timeD, realD;
		internal static int frames;
		static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)timeD; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
	}

	/// <summary>
	/// In Unity both sizes are read-only; here they also have public setters.
	/// </summary>
	public static class Screen
	{
		/// <summary>Settable by the host (default 1280 x 720).</summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	/// <summary>The devices the scripts ask Application.platform about.</summary>
	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		internal static string levelName = "";

		public static string loadedLevelName { get { return levelName; } }
		public static RuntimePlatform platform { get { return Engine.Platform; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.Quit(); }
		/// <summary>
		/// Only writes the URL to the console, where Unity hands it to the browser or system
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
	}

	/// <summary>Resources.Load answers the objects the host registered (Engine.Prefab, Engine.RegisterResource).</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Texture2D> placeholders = new Dictionary<string, Texture2D>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (registered.TryGetValue(path, out o) && !Object.Dead(o) && type.IsInstanceOfType(o))
				return o;
			// Unity returns null for a path with no asset; here an unregistered texture path gives
			// a 64 by 64 Texture2D, made once per path and reused.
			if (type == typeof(Texture) || type == typeof(Texture2D))
			{
				Texture2D t;
				if (!placeholders.TryGetValue(path, out t))
					placeholders[path] = t = new Texture2D(64, 64) { name = path };
				return t;
			}
			return null;
		}
	}

	/// <summary>Int, float and string values kept in a text file (one "kind key value" line each, escaped).</summary>
	public static class PlayerPrefs
	{
		static string filePath = "playerprefs.txt";
		static Dictionary<string, object> data;

		/// <summary>The file the values live in; setting it reloads from that file.</summary>
		public static string FilePath { get { return filePath; } set { filePath = value; data = null; } }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, object>();
					if (File.Exists(filePath))
						foreach (string line in File.ReadAllLines(filePath))
						{
							string[] p = line.Split('\t');
							if (p.Length != 3)
								continue;
							string k = Unescape(p[1]), v = Unescape(p[2]);
							if (p[0] == "i")
								data[k] = int.Parse(v, CultureInfo.InvariantCulture);
							else if (p[0] == "f")
								data[k] = float.Parse(v, CultureInfo.InvariantCulture);
							else
								data[k] = v;
						}
				}
				return data;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Data)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(filePath, sb.ToString());
		}

		/// <summary>
		/// Every change rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, object value)
		{
			Data[key] = value;
			Save();
		}
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key)
		{
			if (Data.Remove(key))
				Save();
		}
		public static void DeleteAll()
		{
			Data.Clear();
			Save();
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
