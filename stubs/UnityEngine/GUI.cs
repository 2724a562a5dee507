// Stand-in for the Unity 3/4 engine (not Unity's code): immediate-mode GUI, recorded as the text screen; the player's commands work its controls.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	internal enum ControlKind { Press, Type, Slide }

	// what a command does to the controls in the next GUI pass: press a button / toggle / toolbar item, type into a field, set a slider
	internal class GUIAction
	{
		public ControlKind kind;
		public string text;		// press: the first control with this text
		public int number;		// or the control with this number (type: else the first text field)
		public string value;	// typed text or slider value
		public bool done;
	}

	internal static class GUIScreen
	{
		static StringBuilder lines;
		static int controlCount;
		static int indent;
		internal static GUIAction action;
		internal static string notice;
		internal static string last = "";

		internal static void Draw(List<Behaviour> behaviours)
		{
			if (action != null)
			{
				Pass(behaviours, new Event(EventType.MouseUp, KeyCode.None));
				if (!action.done) notice = "(nothing to press: " + (action.text ?? action.number.ToString()) + ")";
				action = null;
			}
			foreach (KeyCode k in Input.downThisFrame) Pass(behaviours, new Event(EventType.KeyDown, k));
			string screen = Pass(behaviours, new Event(EventType.Repaint, KeyCode.None));
			last = screen;
		}

		static string Pass(List<Behaviour> behaviours, Event e)
		{
			lines = new StringBuilder();
			controlCount = 0;
			indent = 0;
			GUIUtility.nextId = 0;
			Event.current = e;
			foreach (Behaviour b in behaviours)
			{
				if (b.destroyed || !b.enabled || !b.go.activeSelf || Engine.FindMessage(b.GetType(), "OnGUI") == null) continue;
				GUI.color = Color.white;
				GUI.skin = null;
				GUI.depth = 0;
				GUI.changed = false;
				indent = 0;
				Engine.Send(b, "OnGUI");
			}
			return lines.ToString();
		}

		static bool Hidden { get { return GUI.color.a <= 0.01f; } }

		internal static void Line(string text, GUIStyle style)
		{
			if (Hidden || string.IsNullOrEmpty(text)) return;
			string tag = ColorTag(style);
			foreach (string part in text.Split('\n'))
				lines.Append(' ', indent * 2).Append(part).Append(tag).Append('\n');
		}

		static string ColorTag(GUIStyle style)
		{
			if (style == null) return "";
			Color c = style.normal.textColor;
			if (c.r > 0.5f && c.g < 0.5f && c.b < 0.5f) return " (red)";
			if (c.g > 0.5f && c.r < 0.5f && c.b < 0.5f) return " (green)";
			return "";
		}

		internal static string Show(Texture t) { return (object)t == null ? "" : "(" + (t.name.Length > 0 ? t.name : "texture") + ")"; }
		internal static string Show(GUIContent c)
		{
			if (c == null) return "";
			string img = Show(c.image);
			if (string.IsNullOrEmpty(c.text)) return img;
			return img.Length > 0 ? c.text + " " + img : c.text;
		}

		internal static void BeginWindow(string title)
		{
			indent = 0;
			if (!Hidden) lines.Append("=== ").Append(title).Append(" ===\n");
			indent = 1;
		}
		internal static void EndWindow() { indent = 0; }

		// a control the player can work: numbered, and the target of the pending command if it matches
		internal static bool Control(string shown, string text, GUIStyle style, ControlKind kind)
		{
			if (Hidden) return false;
			controlCount++;
			Line("[" + controlCount + "] " + shown, style);
			GUIAction a = action;
			if (a == null || a.done || Event.current.type != EventType.MouseUp || a.kind != kind) return false;
			bool hit = a.number > 0 ? a.number == controlCount : (kind == ControlKind.Type || text == a.text || shown == a.text);
			if (hit) a.done = true;
			return hit;
		}
	}

	public sealed class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public enum TextAnchor { UpperLeft = 0, MiddleRight = 5 }
	public enum ScaleMode { StretchToFill = 0 }
	public enum FocusType { Native = 0 }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, Repaint = 7, Ignore = 11, Used = 12 }

	[Serializable]
	public class GUIStyle
	{
		internal string name = "";
		GUIStyleState normalState = new GUIStyleState();

		public GUIStyle() { }
		/// <summary>
		/// Copies only the name, text colour and alignment, whereas Unity's copy constructor copies
		/// every setting of the style.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normalState.textColor = other.normalState.textColor;
			alignment = other.alignment;
		}
		public GUIStyleState normal { get { return normalState; } }
		public TextAnchor alignment { get; set; }

		/// <summary>
		/// Position and control id are ignored: the content goes out as one more line of screen
		/// text instead of being drawn inside a rectangle.
		/// </summary>
		public void Draw(Rect position, GUIContent content, int controlID) { GUIScreen.Line(GUIScreen.Show(content), this); }
	}

	public class GUISkin : ScriptableObject
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		/// <summary>
		/// A name the skin lacks makes and keeps a new default style here, where Unity reports that
		/// it cannot find the style.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s))
			{
				s = new GUIStyle();
				s.name = styleName;
				styles[styleName] = s;
			}
			return s;
		}
	}

	public class GUIContent
	{
		internal string text = "";
		internal Texture image;

		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		/// <summary>
		/// The tooltip is dropped here, while Unity keeps it as the content's tooltip.
		/// </summary>
		public GUIContent(Texture image, string tooltip) { this.image = image; }
	}

	public sealed class GUILayoutOption { }

	public class Event
	{
		EventType eventType;
		KeyCode key;

		internal Event(EventType type, KeyCode key) { eventType = type; this.key = key; }

		public static Event current { get; internal set; }

		/// <summary>
		/// Only a bare key name or "[enter]" is read here; Unity also takes modifier prefixes such
		/// as ^ or #, and any name that fails to parse gives KeyCode.None in this stub.
		/// </summary>
		public static Event KeyboardEvent(string key)
		{
			KeyCode code;
			if (key == "[enter]") code = KeyCode.KeypadEnter;
			else if (!Enum.TryParse(key, true, out code)) code = KeyCode.None;
			return new Event(EventType.KeyDown, code);
		}

		public EventType type { get { return eventType; } }
		public KeyCode keyCode { get { return key; } }
		/// <summary>
		/// Always (-1, -1) here instead of the pointer position Unity reports, so a rectangle lying
		/// at non-negative coordinates never contains it.
		/// </summary>
		public Vector2 mousePosition { get { return new Vector2(-1, -1); } }
		public EventType GetTypeForControl(int controlID) { return eventType; }
		public void Use() { eventType = EventType.Used; }

		public override bool Equals(object obj)
		{
			Event o = obj as Event;
			return o != null && o.eventType == eventType && o.key == key;
		}
		public override int GetHashCode() { return (int)eventType * 1000 + (int)key; }
	}

	public static class GUIUtility
	{
		internal static int nextId;
		public static int hotControl { get; set; }
		/// <summary>
		/// Hint and focus are ignored: ids just count up from 1, and each screen pass sets the
		/// counter back to 0 first.
		/// </summary>
		public static int GetControlID(int hint, FocusType focus) { return ++nextId; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static int depth { get; set; }
		public static Color color { get; set; }
		public static GUISkin skin { get; set; }
		public static bool changed { get; set; }

		public static void Label(Rect position, string text) { GUIScreen.Line(text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { GUIScreen.Line(text, style); }
		public static void Box(Rect position, Texture image, GUIStyle style) { GUIScreen.Line(GUIScreen.Show(image), style); }
		public static void DrawTexture(Rect position, Texture image) { GUIScreen.Line(GUIScreen.Show(image), null); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, null); }
		/// <summary>
		/// Nothing here places, drags or styles the window; the title becomes a header line, the
		/// contents are indented under it, and the rectangle comes back as given.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			GUIScreen.BeginWindow(text);
			try { func(id); }
			finally { GUIScreen.EndWindow(); }
			return clientRect;
		}
		/// <summary>
		/// These three do nothing in this stub, so Unity's window ordering, control names and
		/// keyboard focus have no effect.
		/// </summary>
		public static void BringWindowToFront(int windowID) { }
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }
	}

	public static class GUILayout
	{
		/// <summary>
		/// Layout groups, spaces and options do nothing here; each drawn item is simply the next
		/// text line.
		/// </summary>
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// The scroll position comes back unchanged, since nothing in this stub ever scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { GUIScreen.Line(text, null); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUIScreen.Line(text, style); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUIScreen.Line(GUIScreen.Show(image), style); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUIScreen.Line(GUIScreen.Show(content), style); }
		public static void Box(string text, params GUILayoutOption[] options) { GUIScreen.Line(text, null); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUIScreen.Line(text, style); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUIScreen.Line(GUIScreen.Show(image), style); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, null, options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Pressed(GUIScreen.Control(text, text, style, ControlKind.Press)); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return Pressed(GUIScreen.Control(GUIScreen.Show(content), content.text, style, ControlKind.Press));
		}
		static bool Pressed(bool hit) { if (hit) GUI.changed = true; return hit; }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			if (GUIScreen.Control((value ? "[x] " : "[ ] ") + text, text, null, ControlKind.Press)) { GUI.changed = true; return !value; }
			return value;
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUIScreen.Control(i == selected ? "*" + texts[i] + "*" : texts[i], texts[i], null, ControlKind.Press)) { result = i; GUI.changed = true; }
			return result;
		}

		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return TextField(text, maxLength, null, options); }
		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			if (!GUIScreen.Control("\"" + text + "\"", null, style, ControlKind.Type)) return text;
			string typed = GUIScreen.action.value;
			if (typed.Length > maxLength) typed = typed.Substring(0, maxLength);
			if (typed != text) GUI.changed = true;
			return typed;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			if (GUIScreen.Control("slider " + value.ToString("0.##") + " (" + leftValue + ".." + rightValue + ")", null, null, ControlKind.Slide))
			{
				float v;
				if (float.TryParse(GUIScreen.action.value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
				{
					v = Mathf.Clamp(v, leftValue, rightValue);
					if (v != value) GUI.changed = true;
					return v;
				}
			}
			return value;
		}

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Window(id, screenRect, func, text, style);
		}
	}
}
