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
	private void OnEnable()
	{
		if(MapContainer != null)MapContainer.SetActiveRecursively(true);
		if(MapPlayer != null)MapPlayer.active = true;
			
	}
	
	private void OnDisable()
	{
		if(MapPlayer != null)MapPlayer.active = false;
		if(MapContainer != null)MapContainer.SetActiveRecursively(false);
	}
	#endregion
	
}
