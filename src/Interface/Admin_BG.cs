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
	
	public static string[] AdminScreen = new string[]{"admin_stats", "admin_missions", "admin_boats", "admin_crew", "admin_market", "admin_exit"};
	public static int toolbarSelectedLast = 0;
	
	static int _current = 0;
	public static int toolbarSelected
	{
		get { return _current; }
		set { if (_current != value && !AdminMessage.isVisible)
		{
			toolbarSelectedLast = _current;
			GUIInterface.SndClick ();
			if (GUIInterface.GetBrickState  ("admin_main"))
				GUIInterface.GotoBrick (AdminScreen[_current], AdminScreen[value], false);
			_current = value;
		}}
	}
	
	
	
	void wnd_Toolbar(int windowID)
	{ 
		GUILayout.BeginVertical();
		
		GUILayout.Space(4);
		toolbarSelected = GUILayout.Toolbar(toolbarSelected, toolbarContent);
		GUILayout.Space(4);
		
		GUILayout.EndVertical();
	}
	
	
	
}
