/*
 * Shows a centered window with the map render texture between two captions, and keeps the map
 * objects active only while this component is enabled. OnEnable turns on the whole MapContainer
 * hierarchy and MapPlayer; OnDisable switches them off in reverse order.
 */
using UnityEngine;

public class HUDMapAll : GUIBrick
{
	//private
	private int mywindowID;
	
	//GUIStyle
	private GUIStyle style_window;
	private GUIStyle styleCaption;
	
	//pos + size
	private Rect position;
	
	public static GameObject MapContainer;
	public static GameObject MapPlayer;
	public RenderTexture texMap;
	
	//Localization
	private string hud_map_normal;
	private string hud_map_sonar;
	
	#region unity default functions
	private void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		styleCaption = main_skin.GetStyle("styleCaption");
		hud_map_normal = Localization.GetLocString("hud_map_normal");
		hud_map_sonar = Localization.GetLocString("hud_map_sonar");
		position = new Rect(0, 0, 532, 580);
	}
	
	private void OnEnable()
	{
		// SetActiveRecursively also switches every child of the container.
		if(MapContainer != null)MapContainer.SetActiveRecursively(true);
		if(MapPlayer != null)MapPlayer.active = true;
			
	}
	
	private void OnDisable()
	{
		if(MapPlayer != null)MapPlayer.active = false;
		if(MapContainer != null)MapContainer.SetActiveRecursively(false);
	}
	
	private void wnd_MapAll(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.Label(hud_map_normal, styleCaption);
		GUILayout.Box(texMap, style_window);
		GUILayout.Label(hud_map_sonar, styleCaption);
		GUILayout.EndVertical();
	}
	
	private void OnGUI()
	{
		gui_color.a = this.alpha;
		GUI.skin = this.main_skin;
		GUI.depth = this.layer;
		GUI.color = gui_color;
		
		// Centers the 532x580 window by subtracting half of each size, 266 and 290.
		position.x = Screen.width / 2 - 266;
		position.y = Screen.height / 2 - 290;
		GUI.Window(mywindowID, position, wnd_MapAll, "", style_window);
	}
	#endregion
	
}
