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
	void Update()
	{
		if(LevelManager.instance != null)
		{
			damage = PlayerBoat.boatDamage;
			speed = Mathf.Abs(PlayerBoat.boatSpeed); 
			
			if(LevelManager.instance.Environment != null)
			{
				clockstring = Environment.dayTime.Remove(5);
			}
		}
		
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
				GUILayout.Label((speed * 0.51444f).ToString("f1"), styleSpeed);
				GUILayout.Label(hud_speed_unit, styleSpeedUnit);
			GUILayout.EndHorizontal();
			GUILayout.Box("", styleDamage);
		GUILayout.EndVertical();	
	}
	#endregion
	
}
