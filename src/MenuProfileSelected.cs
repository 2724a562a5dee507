/*
 * Shows a 256 by 256 window for StateControl.currentProfile with continue, delete and back
 * buttons. Continue hands that profile to the admin classes, saves all profiles, prepares its
 * market, hides the menus and starts the admin coroutine. Delete and back only switch to other
 * bricks by name. Start must run before OnGUI to set the window ID, style and rect.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Profile Selected")]
public class MenuProfileSelected : GUIBrick
{
	// GUI
	private int mywindowID;
	private GUIStyle style_window;
	private Rect position;

	private void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		position = new Rect(0, 0, 256, 256);
	}

	private void wnd_main(int windowID)
	{
		GUILayout.BeginVertical();
			GUILayout.Space(24);
			// The profile name is formatted into the localized text on every pass, so it follows
			// any change to currentProfile.
			GUILayout.Label(string.Format(Localization.GetLocString("menu_txt_selected"), StateControl.currentProfile.name));
			GUILayout.Space(8);
			if (GUILayout.Button(Localization.GetLocString("menu_btn_continue"))) StartAdmin();
			if (GUILayout.Button(Localization.GetLocString("menu_btn_delete")))
			{
				GUIInterface.SndClick();
				GUIInterface.GotoBrick("profile_selected", "profile_delete", false);
			}
			// Rest
			GUILayout.FlexibleSpace();
			if (GUILayout.Button(Localization.GetLocString("menu_btn_back")))
			{
				GUIInterface.SndClick();
				GUIInterface.GotoBrick("profile_selected", "menu_main_profiles", false);
			}
		GUILayout.EndVertical();
	}
	
	private void StartAdmin()
	{
		// Admins mit Profil versorgen
		GUIInterface.SndClick();
		// Each admin class receives the same profile object before profiles are saved and the
		// admin phase starts.
		AdminBoats.profile = StateControl.currentProfile;
		AdminStats.profile = StateControl.currentProfile;
		AdminMissions.profile = StateControl.currentProfile;
		AdminCrew.profile = StateControl.currentProfile;
		AdminMarket.profile = StateControl.currentProfile;
		// Saving happens before the menus are hidden and the admin coroutine begins.
		PlayerProfiles.doSaveProfiles();
		// Markt vorbereiten
		StateControl.currentProfile.getCurrentMarket();
		// laden und weiter...
		GUIInterface.HideBrick("profile_selected");
		GUIInterface.MainMenu_Hide();
		// The coroutine runs on StateControl.instance, not on this brick, which was hidden just
		// before.
		StateControl.instance.StartCoroutine(StateControl.Admin_Start(false));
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
		// Same placement as the profile input window: centred horizontally and kept at least 64
		// pixels from the top.
		position.y = Mathf.Max(Screen.height - 192, 192) - 128;
		GUI.Window(mywindowID, position, wnd_main, string.Format(Localization.GetLocString("menu_txt_selected_title"), StateControl.currentProfile.name), style_window);
	}
}
