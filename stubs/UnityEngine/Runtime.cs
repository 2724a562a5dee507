// Stand-in for the Unity 3/4 engine (not Unity's code): application, time, input, screen, quality and debug output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13 }

	public sealed class Application
	{
		public static bool isPlaying { get { return Engine.playing; } }
		/// <summary>
		/// isEditor is always false and platform always LinuxPlayer in this stub, whatever the
		/// host, while Unity reports where it actually runs.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\') + "/Data"; } }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			// a scene the host has not registered is an error in the log, and the current scene stays
			if (Player.Scene(index) != null) Engine.levelToLoad = index;
			else Debug.LogError("LoadLevel: no scene " + index + " is registered; the current scene stays");
		}
		public static void Quit() { Engine.quit = true; }
	}

	public sealed class Time
	{
		static float scale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
	}

	// Unity's key codes (the numbers are written to controls.xml)
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
	}

	// the keyboard is the player's command input: "key" presses for one frame, "hold" keeps a key down for a time
	public sealed class Input
	{
		internal static List<KeyCode> downThisFrame = new List<KeyCode>();
		static List<KeyCode> upThisFrame = new List<KeyCode>();
		static List<KeyCode> pressQueue = new List<KeyCode>();
		static Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();		// key -> frames of unscaled time left

		internal static void Press(KeyCode key, float seconds)
		{
			pressQueue.Add(key);
			held[key] = Math.Max(seconds, 0f);
		}

		internal static void BeginFrame()
		{
			downThisFrame = new List<KeyCode>(pressQueue);
			pressQueue.Clear();
		}

		internal static void EndFrame()
		{
			upThisFrame.Clear();
			foreach (KeyCode k in new List<KeyCode>(held.Keys))
			{
				held[k] -= Player.FrameTime;
				if (held[k] <= 1e-4f) { held.Remove(k); upThisFrame.Add(k); }
			}
		}

		public static bool anyKeyDown { get { return downThisFrame.Count > 0; } }
		public static bool GetKey(KeyCode key) { return held.ContainsKey(key) || downThisFrame.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return downThisFrame.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return upThisFrame.Contains(key); }
		/// <summary>
		/// Mouse buttons always read as up and every axis as 0 here, whereas Unity reads the mouse
		/// and the Input Manager's axes.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public struct Resolution
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public int refreshRate { get; internal set; }
	}

	public sealed class Screen
	{
		static Resolution current = Make(1024, 768);
		static Resolution Make(int w, int h) { Resolution r = new Resolution(); r.width = w; r.height = h; r.refreshRate = 60; return r; }

		public static int width { get { return current.width; } }
		public static int height { get { return current.height; } }
		public static bool showCursor { get; set; }
		public static Resolution currentResolution { get { return current; } }
		/// <summary>
		/// The list of resolutions is fixed in this stub, while Unity lists the modes the display
		/// supports.
		/// </summary>
		public static Resolution[] resolutions { get { return new Resolution[] { Make(800, 600), Make(1024, 768), Make(1280, 720), Make(1280, 1024), Make(1920, 1080) }; } }
		/// <summary>
		/// The fullscreen argument is ignored here, whereas Unity switches the window to or from
		/// fullscreen.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { current = Make(width, height); }
	}

	public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }

	public sealed class QualitySettings
	{
		static QualityLevel level = QualityLevel.Good;
		public static QualityLevel currentLevel { get { return level; } }
		public static float shadowDistance { get; set; }
		public static void IncreaseLevel() { if (level < QualityLevel.Fantastic) level++; }
		public static void DecreaseLevel() { if (level > QualityLevel.Fastest) level--; }
	}

	public sealed class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
		public static Color ambientLight { get; set; }
	}

	// log output goes to standard error, the screen stays on standard output
	public sealed class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("[warning] " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		static HashSet<string> reported = new HashSet<string>();
		internal static void LogException(Exception e, string where)
		{
			if (reported.Add(where + e.Message + e.StackTrace)) Console.Error.WriteLine("[exception in " + where + "] " + e);
		}
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// Both draw calls do nothing in this stub, while Unity draws gizmos in the editor's scene
		/// view.
		/// </summary>
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
