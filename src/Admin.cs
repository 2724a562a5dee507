/*
 * Draws the admin screen's tab bar and turns tab clicks into screen switches. Start builds
 * localized tab labels from AdminScreen, OnGUI places a fixed-size window each frame, and
 * wnd_Toolbar feeds the clicked index into toolbarSelected. The setter of toolbarSelected hides
 * the old screen brick and shows the new one through GUIInterface. The selected tab lives in
 * static fields, so every instance shares it.
 */
using UnityEngine;
[AddComponentMenu("Fischkutter/GUI/Admin BG")]
public class Admin : GUIBrick
{
	int mytoolbarID = 0;
	Rect toolbarPosition;
	Rect clockPosition;

	GUIStyle styleBox;
	GUIStyle styleWindow;
	GUIStyle styleToolbarBG;
	GUIStyle styleClock;
	string[] toolbarContent;
	
	/// <summary>
	/// The index order here is the tab order, and toolbarSelected indexes both the label and the
	/// brick to show.
	/// </summary>
	public static string[] AdminScreen = new string[]{"admin_stats", "admin_missions", "admin_boats", "admin_crew", "admin_market", "admin_exit"};
	public static int toolbarSelectedLast = 0;
	
	static int _current = 0;
	public static int toolbarSelected
	{
		get { return _current; }
		// The setter ignores a change while AdminMessage is visible or when the value is the same,
		// so a redraw that returns the same index plays no click.
		set { if (_current != value && !AdminMessage.isVisible)
		{
			toolbarSelectedLast = _current;
			GUIInterface.SndClick ();
			if (GUIInterface.GetBrickState  ("admin_main"))
				GUIInterface.GotoBrick (AdminScreen[_current], AdminScreen[value], false);
			_current = value;
		}}
	}
	
	
	
	void Start()
	{
		mytoolbarID = GUIInterface.GetWindowID();
		styleWindow = main_skin.GetStyle("window");
		toolbarContent = new string[AdminScreen.Length];
		for (int i = 0; i < AdminScreen.Length; i++)
			toolbarContent[i] = Localization.GetLocString("toolbar_" + AdminScreen[i]);
		toolbarPosition = new Rect(0, 0, 1000, 48);
	}
	
	void wnd_Toolbar(int windowID)
	{ 
		GUILayout.BeginVertical();
		
		GUILayout.Space(4);
		toolbarSelected = GUILayout.Toolbar(toolbarSelected, toolbarContent);
		GUILayout.Space(4);
		
		GUILayout.EndVertical();
	}
	
	
	
	void OnGUI()
	{
		if (!gameObject.active)
			return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Centers the 1000-wide bar and places it 300 above the vertical middle; on a 1280x800
		// screen, x = 140 and y = 100.
		toolbarPosition.x = Screen.width / 2 - 500;
		toolbarPosition.y = Screen.height / 2 - 300;
		
		GUI.Window(mytoolbarID, toolbarPosition, wnd_Toolbar, "", styleWindow);
	}
}
