// Stand-in for the Unity engine: Time, Application, Screen, QualitySettings, Input, GUI, PlayerPrefs,
// SystemInfo, Resources, Shader and Debug. Devices and hosts print what they would show or do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Application {
		public static int targetFrameRate;
		public static string version = "1.0";
		public static string bundleIdentifier = "";
		public static string loadedLevelName = "";
		public static string persistentDataPath { get { return Engine.dataPath; } }
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
		public static void Quit() { Engine.Print("[quit]"); Engine.quitRequested = true; }
		// Loads a scene from a loaded bundle (or one the host built) at the end of the frame.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public enum KeyCode { F1 = 282, F2 = 283 }

	// No keyboard or pointer: the Player sends OnPress and clicks by name.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
	}

	// OnGUI text is collected for the screen dump; no button is ever pressed.
	public static class GUI {
		public static void Box(Rect r, string text) { Engine.guiText.Add(text); }
		public static void Label(Rect r, string text) { Engine.guiText.Add(text); }
		public static bool Button(Rect r, string text) { Engine.guiText.Add("[" + text + "]"); return false; }
	}

	// Kept in a file in the data folder.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> loaded;
		static string Path { get { return System.IO.Path.Combine(Engine.dataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Prefs {
			get {
				if (loaded == null)
					loaded = File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return loaded;
			}
		}
		public static string GetString(string key, string defaultValue) {
			return Prefs.TryGetValue(key, out var v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) {
			Prefs[key] = value;
			File.WriteAllLines(Path, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class SystemInfo {
		// Stable per data folder: made once and kept there.
		public static string deviceUniqueIdentifier {
			get {
				var path = System.IO.Path.Combine(Engine.dataPath, "device.id");
				if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(path).Trim();
			}
		}
	}

	public static class Resources {
		public static void UnloadUnusedAssets() { }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public static class Debug {
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Engine.Error(message + ""); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}
}
