/*
 * Shows a 256 by 256 window where the player types a name for a new profile. CreateProfile runs
 * when the create button or Enter is pressed. It validates the text with CheckInput, and on
 * success stores a new PlayerProfile built from the name in PlayerProfiles.Profiles at the slot in
 * StateControl.menuProfileSelected, then returns to the profile list. Start must run before OnGUI
 * because it fills the window ID, styles, strings and errors array that wnd_main reads. The error
 * and errors fields carry the last validation message across GUI passes.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Profile Input")]
public class MenuProfileInput : GUIBrick
{
	// GUI
	private int mywindowID;
	private GUIStyle style_window;
	private GUIStyle style_error;
	
	// Strings
	public static string[] strings;
	
	private void Start()
	{
		// The ID is fetched once so every OnGUI pass draws the same window under the same ID.
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		style_error = main_skin.GetStyle("error");
		// Indices used: 0 back, 1 create, 2 window title, 3 input label, 5 short-name format, 6
		// bad-character format.
		strings = new string[7];
		strings[0] = Localization.GetLocString("menu_btn_back");
		strings[1] = Localization.GetLocString("menu_profile_create");
		strings[2] = Localization.GetLocString("menu_profile_input_title");
		strings[3] = Localization.GetLocString("menu_profile_input_name");
		strings[5] = Localization.GetLocString("menu_profile_error_short");
		strings[6] = Localization.GetLocString("menu_profile_error_chars");
		// errors[0] holds the formatted length message and errors[1] the character message; error
		// selects which one is shown (1 or 2).
		errors = new string[2];
		position = new Rect(0, 0, 256, 256);
	}
	
	// Use this for initialization
	private void OnEnable()
	{
		// Runs every time the brick is enabled, so reopening it starts again from the localized
		// default name.
		content = Localization.GetLocString("menu_profile_new");
	}
	
	// Window
	private Rect position;
	private string content;
	private int error;
	private string[] errors;
	public static PlayerProfile current;
	public Font error_font;
	
	private void wnd_main(int windowID)
	{
		// Eingabe
		GUILayout.BeginVertical();
			GUILayout.Space(24);
			GUILayout.Label(strings[3]);
			GUILayout.Space(8);
			GUI.SetNextControlName("input_profile");
			// The second argument caps typed input at 24 characters.
			content = GUILayout.TextField(content, 24);
			// Focus is forced on every pass so keystrokes go straight into the field without a
			// click.
			GUI.FocusControl("input_profile");
			// Both keypad Enter and Return submit, the same as pressing the create button.
			if(Event.current.Equals(Event.KeyboardEvent("[enter]")) ||
				Event.current.Equals(Event.KeyboardEvent("return")))
			{
				CreateProfile();
			}
			// Tabs and line breaks are removed on every pass after the field has been drawn.
			content = content.Replace("\t", "");
			content = content.Replace("\n", "");
			if (GUI.changed) GUIInterface.SndInput();
			GUILayout.Space(2);
			// With error 0 no message row is drawn.
			if (error == 1) GUILayout.Label(errors[0], style_error);
			else if (error == 2) GUILayout.Label(errors[1], style_error);
			GUILayout.FlexibleSpace();
			
			// Buttons
			if (GUILayout.Button(strings[1])) CreateProfile();
			if (GUILayout.Button(strings[0]))
			{
				GUIInterface.SndMessage();
				GUIInterface.GotoBrick("profile_input", "menu_main_profiles", false);
			}
		GUILayout.EndVertical();
	}
	
	private void CreateProfile()
	{
		if (CheckInput())
		{
			GUIInterface.SndMessageGood();
			// Overwrites whatever profile already sits in the selected slot.
			PlayerProfiles.Profiles[StateControl.menuProfileSelected] = new PlayerProfile(content);
			GUIInterface.GotoBrick("profile_input", "menu_main_profiles", false);
		}
		else GUIInterface.SndMessageBad();
	}
	
	private bool CheckInput()
	{
		// Example: "Al" has length 2, so errors[0] is formatted with "Al", error becomes 1 and
		// creation is refused.
		if (content.Length < 3)
		{
			errors[0] = string.Format(strings[5], content);
			error = 1;
			return false;
		}
		// Buchstaben erlaubt?
		bool chars_error = false;
		// This first loop only detects whether any disallowed entry occurs, stopping at the first
		// hit.
		for (var i = 0; i < ReleaseConfiguration.loc_dontallowinputchars.Length; i++)
		{
			if (content.Contains(ReleaseConfiguration.loc_dontallowinputchars[i]))
			{
				chars_error = true;
				break;
			}
		}
		if (chars_error)
		{
			string new_content = content;
			// Example: if the list held "#" and content were "Bo#b", new_content becomes "Bob".
			// The message is formatted with the original "Bo#b", the field then shows "Bob", and
			// false is returned, so the player has to submit again.
			for (var i = 0; i < ReleaseConfiguration.loc_dontallowinputchars.Length; i++)
			{
				new_content = new_content.Replace(ReleaseConfiguration.loc_dontallowinputchars[i], "");
			}
			errors[1] = string.Format(strings[6], content);
			error = 2;
			content = new_content;
		}
		return !chars_error;
	}

	private void OnGUI()
	{
		// Anzeige
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Fenster
		position.x = Screen.width / 2 - 128;
		// Example: a 1920 by 1080 screen gives x 832 and y max(888,192)-128 = 760, while a
		// 300-pixel-high screen gives y 192-128 = 64.
		position.y = Mathf.Max(Screen.height - 192, 192) - 128;
		GUI.Window(mywindowID, position, wnd_main, strings[2], style_window);
	}
}
