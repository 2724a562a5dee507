/*
 * Shows a map render texture in a 256x256 box at the bottom-right corner, and switches the static
 * GUICamera and GUIMap objects on and off together with this component.
 */
using UnityEngine;

public class HUDMap : GUIBrick
{
	//private
	private int mywindowID;
	
	//GUIStyle
	private GUIStyle style_window;
	
	//pos + size
	private Rect position;
	
	public RenderTexture texMap;
	
	public static GameObject GUICamera;
	public static GameObject GUIMap;
	
	#region unity default functions
	private void Start()
	{
		style_window = main_skin.GetStyle("window");
		position = new Rect(0, 0, 256, 256);
	}
	
	private void OnEnable()
	{
		if(GUICamera != null)GUICamera.active = true;
		if(GUIMap != null)GUIMap.active = true;
	}
	
	private void OnDisable()
	{
		if(GUICamera != null)GUICamera.active = false;
		if(GUIMap != null)GUIMap.active = false;
	}
		
	private void OnGUI()
	{
        gui_color.a = this.alpha;
		GUI.skin = this.main_skin;
		GUI.depth = this.layer;
		GUI.color = gui_color;
		
		
		// 266 is the 256 box plus a 10-pixel margin from the right and bottom edges.
		position.x = Screen.width - 266;
		position.y = Screen.height - 266;
		GUI.Box(position,texMap, style_window);
	}
	#endregion
	
}
