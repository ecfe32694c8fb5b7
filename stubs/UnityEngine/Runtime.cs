// Stand-in for the Unity engine (UnityEngine), not Unity itself: input fed a frame at a time by the
// host, the clock, the screen, PlayerPrefs kept for the run, level loads and quitting recorded for
// the host to carry out, the log, and GUI buttons clicked by typed input.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode {
		Menu
	}

	public enum TouchPhase {
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static HashSet<string> lastHeld = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);

		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		// The keys, virtual buttons and pad controls held on this frame, by name, and the axes.
		public static void NextFrame (IEnumerable<string> keys, Dictionary<string, float> axisValues) {
			lastHeld = held;
			held = new HashSet<string>(keys, StringComparer.OrdinalIgnoreCase);
			axes = new Dictionary<string, float>(axisValues, StringComparer.OrdinalIgnoreCase);
		}

		public static bool GetKey (string name) { return held.Contains(name); }
		public static bool GetKey (KeyCode key) { return GetKey(key.ToString()); }
		public static bool GetKeyDown (string name) { return held.Contains(name) && !lastHeld.Contains(name); }
		public static bool GetKeyUp (string name) { return !held.Contains(name) && lastHeld.Contains(name); }
		public static bool GetButton (string buttonName) { return GetKey(buttonName); }
		public static bool GetButtonDown (string buttonName) { return GetKeyDown(buttonName); }

		public static float GetAxis (string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Time {
		public static float deltaTime = 1f / 30f;
		public static float time;
	}

	public static class Screen {
		public static bool lockCursor;
		public static int width = 1280, height = 720;
	}

	public static class PlayerPrefs {
		public static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

		static T Get<T> (string key, T defaultValue) {
			object value;
			return saved.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat (string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString (string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt (string key, int value) { saved[key] = value; }
		public static void SetFloat (string key, float value) { saved[key] = value; }
		public static void SetString (string key, string value) { saved[key] = value; }
	}

	public static class Application {
		// The build's scenes in order, and what the scripts asked for this frame.
		public static string[] levels = new string[0];
		public static string loadedLevelName = string.Empty;
		public static string levelToLoad;
		public static bool quitRequested;

		public static int loadedLevel { get { return Array.IndexOf(levels, loadedLevelName); } }

		public static void LoadLevel (string name) { levelToLoad = name; }
		public static void LoadLevel (int index) { levelToLoad = levels[index]; }
		public static void Quit () { quitRequested = true; }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public static class GUILayout {
		// The label that typed input clicks on this frame, and the buttons shown.
		public static string clicked;
		public static List<string> shown = new List<string>();

		public static bool Button (string text) {
			shown.Add(text);
			return text == clicked;
		}
	}
}
