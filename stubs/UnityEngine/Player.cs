// Stand-in for the Unity player (not Unity's code): scene registry, the frame loop driven by the player's commands, the text screen on standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Player
	{
		internal static float FrameTime = 1f / 30f;		// one fixed frame step of game time
		internal static float SettleTime = 0.5f;			// run after each command before the screen is printed

		internal class SceneInfo
		{
			public string name;
			public Action build;
		}
		static Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();

		// the host registers the builder of each scene; Application.LoadLevel(index) runs it
		public static void AddScene(int index, string name, Action build)
		{
			SceneInfo s = new SceneInfo();
			s.name = name;
			s.build = build;
			scenes[index] = s;
		}

		internal static SceneInfo Scene(int index)
		{
			SceneInfo s;
			return scenes.TryGetValue(index, out s) ? s : null;
		}

		// a prefab template: copied by Instantiate, never woken up, updated or unloaded itself
		public static void Prefab(GameObject template) { Engine.MarkPrefab(template); }

		internal static bool Running { get { return Engine.playing && !Engine.quit; } }
		internal static string Screen { get { return GUIScreen.notice == null ? GUIScreen.last : GUIScreen.notice + "\n" + GUIScreen.last; } }

		public static void Start(int scene)
		{
			Engine.playing = true;
			Engine.Build(scene);
			Wait(SettleTime);
		}

		internal static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
		}

		static void Act(ControlKind kind, string text, int number, string value)
		{
			GUIAction a = new GUIAction();
			a.kind = kind;
			a.text = text;
			a.number = number;
			a.value = value;
			GUIScreen.action = a;
			Wait(SettleTime);
		}

		internal static void Click(string text) { Act(ControlKind.Press, text, 0, null); }
		internal static void Click(int number) { Act(ControlKind.Press, null, number, null); }
		internal static void Type(string text) { Act(ControlKind.Type, null, 0, text); }
		internal static void Type(int number, string text) { Act(ControlKind.Type, null, number, text); }
		internal static void Slide(int number, float value) { Act(ControlKind.Slide, null, number, value.ToString(CultureInfo.InvariantCulture)); }
		internal static void Press(KeyCode key) { Input.Press(key, 0f); Wait(SettleTime); }
		internal static void Hold(KeyCode key, float seconds) { Input.Press(key, seconds); Wait(seconds + SettleTime); }

		// one command line as a player types it; returns the screen
		internal static string Command(string line)
		{
			GUIScreen.notice = null;
			string[] words = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string verb = words.Length > 0 ? words[0].ToLowerInvariant() : "";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			string[] args = rest.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			int n;
			float f;
			KeyCode key;
			switch (verb)
			{
				case "look": break;
				case "quit": Engine.quit = true; break;
				case "wait":
					if (Number(rest, out f)) Wait(f); else GUIScreen.notice = "(wait SECONDS)";
					break;
				case "click":
					if (int.TryParse(rest, out n)) Click(n); else Click(rest);
					break;
				case "type":
					if (args.Length == 2 && int.TryParse(args[0], out n)) Type(n, args[1]); else Type(rest);
					break;
				case "slide":
					if (args.Length == 2 && int.TryParse(args[0], out n) && Number(args[1], out f)) Slide(n, f); else GUIScreen.notice = "(slide N VALUE)";
					break;
				case "key":
					if (Key(rest, out key)) Press(key); else GUIScreen.notice = "(unknown key: " + rest + ")";
					break;
				case "hold":
					if (args.Length == 2 && Key(args[0], out key) && Number(args[1], out f)) Hold(key, f); else GUIScreen.notice = "(hold KEY SECONDS)";
					break;
				default:
					GUIScreen.notice = "(commands: look, click TEXT|N, type [N] TEXT, slide N VALUE, key NAME, hold NAME SECONDS, wait SECONDS, quit)";
					break;
			}
			return Screen;
		}

		static bool Number(string s, out float f) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f); }
		static bool Key(string s, out KeyCode key) { return Enum.TryParse(s, true, out key) && Enum.IsDefined(typeof(KeyCode), key); }

		// reads commands until quit, end of input or Application.Quit; prints the screen after each
		public static int Run(TextReader input, TextWriter output)
		{
			Print(output);
			string line;
			while (Running && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				output.WriteLine("> " + line.Trim());
				Command(line);
				Print(output);
			}
			return 0;
		}

		static void Print(TextWriter output)
		{
			output.WriteLine("----------------------------------------");
			output.Write(Screen);
			output.Flush();
		}
	}
}
