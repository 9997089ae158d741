// Stand-in for the engine's static services: time, input, screen, log, application, saved
// preferences and resources.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
	/// <summary>
	/// A fixed step of 1/60 s a frame; time and deltaTime are scaled by timeScale.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// Holds what the host set for the current frame; presses last one frame, axes until set again.
	/// </summary>
	public static class Input
	{
		static bool mouseDown;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static void Tap()
		{
			mouseDown = true;
		}

		public static void Press(KeyCode key)
		{
			keysDown.Add(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void EndFrame()
		{
			mouseDown = false;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Debug
	{
		/// <summary>
		/// True, as in a development build.
		/// </summary>
		public static bool isDebugBuild = true;

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>
		/// The scene is swapped at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	/// <summary>
	/// Kept in a JSON file at FilePath, written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "standin-playerprefs.json");
		static Dictionary<string, object> values;

		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(filePath)) {
						var data = JsonMapper.ToObject(File.ReadAllText(filePath));
						foreach (var key in data.Keys) {
							values[key] = data[key].IsInt ? (object)(int)data[key] : (string)data[key];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			File.WriteAllText(filePath, JsonMapper.ToJson(Values));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	/// <summary>
	/// Reads the Resources folder copied beside the program, whatever the file's extension.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var folder = Path.GetDirectoryName(full);
			if (Directory.Exists(folder)) {
				foreach (var file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*")) {
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}
	}
}
