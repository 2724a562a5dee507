/*
 * Shows the driving HUD in the lower-left corner: clock, speed and a damage bar whose color shifts
 * from green to red, with a damage percentage below it. Update reads speed, damage and time each
 * frame and repaints the damage texture; OnGUI anchors both rectangles to the screen bottom and
 * draws them.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/HUD Main")]
public class HUDMain : GUIBrick
{
	//private
	private int myWindowMainID;
	private int myWindowClockID;
	
	private string hud_speed_unit;
	private string hud_damage;
	
	private string bus_speed;
	private int bus_gear;
	
	private Rect[] rects;

	//GUIStyles
	private GUIStyle styleClock;
	private GUIStyle styleSpeed;
	private GUIStyle styleSpeedUnit;
	
	private GUIStyle styleDamage;
	private GUIStyle styleDamageText;
	
	public Texture2D texDamage;
	private Color colorDamage;
	
	private float speed;
	private float damage;
	
	private string clockstring;
	/* ################################################################# */
	/* unity base functions */
	/* ################################################################# */
	#region unity main functions
	void Start()
	{
		styleClock = main_skin.GetStyle("styleClock");
		styleSpeed = main_skin.GetStyle("styleSpeed");
		styleSpeedUnit = main_skin.GetStyle("styleSpeedUnit");
		styleDamage = main_skin.GetStyle("styleDamage");
		styleDamageText = main_skin.GetStyle("styleDamageText");
		
		myWindowMainID = GUIInterface.GetWindowID();
		myWindowClockID = GUIInterface.GetWindowID();
		
		hud_speed_unit = Localization.GetLocString("hud_speed_unit");
		hud_damage = Localization.GetLocString("hud_damage");
		
		rects = new Rect[2];
		// x 10 keeps both 10 pixels from the left edge; OnGUI sets y each frame.
		rects[0] = new Rect(10, 0, 160, 120);
		rects[1] = new Rect(10, 0, 160, 24);
	}
	
	void Update()
	{
		if(LevelManager.instance != null)
		{
			damage = PlayerBoat.boatDamage;
			// Absolute value, so a negative speed shows as positive.
			speed = Mathf.Abs(PlayerBoat.boatSpeed); 
			
			if(LevelManager.instance.Environment != null)
			{
				// Keeps the first five characters, e.g. 14:32:10 becomes 14:32.
				clockstring = Environment.dayTime.Remove(5);
			}
		}
		
		// Damage 0 gives green, 1 gives red and 0.5 a mix; Color.Lerp clamps values outside 0 to
		// 1. SetPixel needs a readable texture, and Apply uploads the four changed pixels.
		colorDamage = Color.Lerp(Color.green, Color.red, damage);
		colorDamage.a = 0.5f;
		
		texDamage.SetPixel(0,0,colorDamage);
		texDamage.SetPixel(0,1,colorDamage);
		texDamage.SetPixel(1,0,colorDamage);
		texDamage.SetPixel(1,1,colorDamage);
		texDamage.Apply();
	}
	#endregion
	
	#region window
	void wnd_HUD_main(int windowID)
	{
		GUILayout.BeginVertical();
			GUILayout.Label(clockstring, styleClock);
			GUILayout.BeginHorizontal();
				// Speed is multiplied by 0.51444 and shown with one decimal, e.g. 10 gives 5.1.
				GUILayout.Label((speed * 0.51444f).ToString("f1"), styleSpeed);
				GUILayout.Label(hud_speed_unit, styleSpeedUnit);
			GUILayout.EndHorizontal();
			GUILayout.Box("", styleDamage);
		GUILayout.EndVertical();	
	}
	#endregion
	
	private void OnGUI()
	{
		if(gameObject.active == false)return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// The 120-high window ends 34 pixels above the bottom, leaving room for the 24-high damage
		// label beneath it.
		rects[0].y = Screen.height - 154;
		rects[1].y = Screen.height - 34;
		GUI.Window(myWindowMainID, rects[0], wnd_HUD_main, "");
		// Damage 0.374 shows as 37.
		GUI.Label(rects[1], string.Format(hud_damage, Mathf.RoundToInt(damage * 100)), styleDamageText);
	}
	
}
