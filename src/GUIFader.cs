using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Fader")]
public class GUIFader : GUIBrick {
	
	public Texture2D texture;

	

	void OnGUI() {
		
		if( !gameObject.active || !ready ) {
			return;
		}

		gui_color.a = alpha;			// use alpha from parent
		// Lower GUI.depth values are drawn above higher ones.
		GUI.depth = layer;				// set the drawing order
		GUI.color = gui_color;			// set the alpha of the texture
		
		Rect fullscreen = new Rect(0, 0, Screen.width, Screen.height);
		GUI.DrawTexture(fullscreen, texture, ScaleMode.StretchToFill);
		
	}
}
