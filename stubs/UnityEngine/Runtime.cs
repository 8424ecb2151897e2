// Stand-in for the Unity engine's runtime services (Time, Input, Application, scenes, PlayerPrefs,
// Debug, Screen, Gizmos, the inspector attributes): only the members that the game's scripts and the
// example call. Devices print what they would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode { None, Space, E, Escape, Mouse0 }

	// Keys and buttons are pressed by the host for one frame (Engine.Press).
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.pressed.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
		public static bool GetButtonDown(string buttonName) { return Engine.pressed.Contains(buttonName); }
	}

	public class AsyncOperation
	{
		internal int scene;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(SceneManagement.SceneManager.IndexOf(name)); }
		// The scene is held until allowSceneActivation is true, then switches at the end of that frame.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { scene = SceneManagement.SceneManager.IndexOf(name) };
			Engine.asyncLoads.Add(op);
			Engine.Print("Preloading scene: " + name);
			return op;
		}
		public static void OpenURL(string url) { Engine.Print("Open URL: " + url); }
		public static void Quit()
		{
			Engine.Print("Application.Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> data;

		// Kept in a text file, key=value a line, named by PLAYERPREFS (default PlayerPrefs.txt).
		static Dictionary<string, string> Data
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
				if (p != path)
				{
					path = p;
					data = new Dictionary<string, string>();
					if (File.Exists(p))
						foreach (var line in File.ReadAllLines(p))
							if (line.IndexOf('=') > 0)
								data[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			Data[key] = value;
			File.WriteAllLines(path, data.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("" + message); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen { public static int sleepTimeout; }

	public static class Gizmos
	{
		/// <summary>The wire boxes (centre, size) drawn this frame.</summary>
		public static readonly List<Bounds> drawn = new List<Bounds>();
		public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add(new Bounds(center, size)); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();

		/// <summary>Adds a scene to the build, at the next index; build creates its objects.</summary>
		public static void AddScene(string name, Action build)
		{
			if (IndexOf(name) < 0)
				scenes.Add((name, build));
		}
		internal static int IndexOf(string name) { return scenes.FindIndex(s => s.name == name); }
	}
}
