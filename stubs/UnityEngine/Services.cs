// Stand-in for the Unity engine: the engine services the game's scripts call. What a device would do
// (open a url, play a movie, log, load a level) is recorded as an event for the host.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		// A file Resources/<path>.xml or .txt is a TextAsset, audio/ holds clips, anything else is art:
		// missing art is a blank placeholder with an Animation and a Renderer.
		public static Object Load(string path)
		{
			Object asset;
			if (s_loaded.TryGetValue(path, out asset))
			{
				return asset;
			}
			string file = Path.Combine(Host.resourcesPath, path);
			if (File.Exists(file + ".xml") || File.Exists(file + ".txt"))
			{
				TextAsset text = new TextAsset();
				text.name = path;
				text.bytes = File.ReadAllBytes(File.Exists(file + ".xml") ? file + ".xml" : file + ".txt");
				asset = text;
			}
			else if (path.StartsWith("audio/"))
			{
				asset = new AudioClip();
				asset.name = path;
			}
			else
			{
				GameObject placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
				placeholder.AddComponent<Animation>();
				placeholder.AddComponent<Renderer>();
				asset = placeholder;
			}
			s_loaded[path] = asset;
			return asset;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Host.s_pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Host.Record("url " + url);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static int GetInt(string key) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return s_values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return s_values.TryGetValue(key, out v) && v is string ? (string)v : string.Empty; }
		public static void DeleteAll() { s_values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Record("log " + message); }
		public static void LogWarning(object message) { Host.Record("warning " + message); }
		public static void LogError(object message) { Host.Record("error " + message); }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return Host.s_touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return Host.s_touches[index];
		}
	}

	public enum iPhoneMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
		{
			// Records only the path; bgColor and controlMode are ignored, and no movie plays.
			Host.Record("movie " + path);
		}
	}
}
