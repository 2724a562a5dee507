/*
 * Draws a centered, localized loading caption while the brick is active and ready, optionally over
 * a texture stretched across the whole screen.
 */
using UnityEngine;
[AddComponentMenu("Fischkutter/GUI/Loading")]
public class GUILoading : GUIBrick
{
	public GUIStyle style_caption;
	public bool useBG;

	public Texture2D texture;
	
	string loadingText;
	Rect position;
	Rect position2;	
	
	void Start ()
	{
		loadingText = Localization.GetLocString("loading");
		position = new Rect(0, 0, 512, 64);
	}
	
	void OnGUI ()
	{
		if (!this.gameObject.active || !ready) return;
		GUI.skin = main_skin;
		gui_color.a = alpha;
		GUI.color = gui_color;
		
		if (useBG)
		{
			GUI.depth = layer;
			position2.width = Screen.width;
			position2.height = Screen.height;
			GUI.DrawTexture(position2, texture);
		}
		// A lower GUI depth draws in front, so the caption sits above the background.
		GUI.depth = layer-1;
		// Centers the 512x64 box; on a 1280x800 screen it lands at 384, 368.
		position.x = Screen.width /2 - 256;
		position.y = Screen.height / 2 - 32;
		GUI.Label(position, loadingText, style_caption);
	}
}
