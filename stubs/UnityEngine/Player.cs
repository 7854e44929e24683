// Stand-in for Unity's player services: Time, Input, KeyCode, Application, RuntimePlatform,
// Screen, Resources, Debug (printed) and PlayerPrefs (kept in a file under persistentDataPath),
// and SceneManager. Settings that a device would give (platform, data folder, screen size) are
// plain static values that the host sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_frameDelta = 1f / 60;
		internal static bool s_inFixed;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_frameDelta * timeScale; } }
		internal static void Reset() { timeScale = 1; time = 0; s_inFixed = false; }
	}

	public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Input
	{
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static bool s_mouse;
		/// <summary>The host's input for the next frame: a key pressed and released.</summary>
		public static void PressKey(KeyCode key) { s_keys.Add(key); }
		/// <summary>The host's input for the next frame: a touch.</summary>
		public static void Tap() { s_mouse = true; }
		internal static void Clear() { s_keys.Clear(); s_mouse = false; }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		/// <summary>
		/// Unlike Unity, where GetKeyUp is true only on the frame a held key is released, here a
		/// key given by PressKey reads as both down and up in the same frame.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_mouse; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

	public static class Application
	{
		public static int targetFrameRate = 60;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "runner-data");
		public static bool isPlaying { get { return true; } }
		public static void OpenURL(string url) { Engine.Print("open URL: " + url); }
		public static void Quit() { Engine.Print("application quit"); Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 360;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		/// <summary>The host puts an asset (a prefab) in the Resources folder.</summary>
		public static void Register(string path, Object asset) { s_assets[path] = asset; }
		public static Object Load(string path) { return s_assets.TryGetValue(path, out var o) ? o : null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message?.ToString()); }
		public static void LogWarning(object message) { Engine.Print("WARNING " + message); }
		public static void LogError(object message) { Engine.Print("ERROR " + message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string s_loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				// The cache reloads whenever persistentDataPath changes, which Unity's read-only
				// data path never does.
				if (s_values == null || s_loadedFrom != FilePath)
				{
					s_loadedFrom = FilePath;
					s_values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (var line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) s_values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return s_values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}

		/// <summary>
		/// Each set rewrites the whole file at once. Unity instead keeps changes in memory and
		/// writes them when the application quits or PlayerPrefs.Save is called, a method this stub
		/// lacks.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
	}
}

/// <summary>Stand-in for the PlayerPrefsX helper: a bool kept in PlayerPrefs as 1 or 0.</summary>
public static class PlayerPrefsX
{
	public static bool GetBool(string name) { return UnityEngine.PlayerPrefs.GetInt(name, 0) == 1; }
	public static bool GetBool(string name, bool defaultValue)
	{
		return UnityEngine.PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;
	}
	public static void SetBool(string name, bool value) { UnityEngine.PlayerPrefs.SetInt(name, value ? 1 : 0); }
}
