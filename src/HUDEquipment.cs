/*
 * Draws the in-game equipment HUD: a small window naming the equipment, plus one or two progress
 * counters that depend on the current mission type. SetEquipmentString stores the chosen equipment
 * type and its localized name in static fields, which the window functions read. Update copies the
 * boat's catcher fill and capacity each frame. OnGUI picks one of three window functions and
 * places icons and counter labels using the public rects array.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/HUD Equipment")]
public class HUDEquipment : GUIBrick
{
	//private
	private int myWindowMainID;
	private int myWindowClockID;
	
	/// <summary>
	/// Used as string.Format patterns, with the current amount as {0} and the target as {1}.
	/// </summary>
	private static string hud_catchamount;
	private static string hud_trapamount;
	private static string hud_missionamount;
	
	public static string catchString;
	
	/// <summary>
	/// Index 0 holds the equipment window, 1 and 2 the catcher icon and counter, 3 and 4 the
	/// mission icon and counter.
	/// </summary>
	public Rect[] rects;
	
	//GUIStyles
	private GUIStyle styleClock;
	private GUIStyle styleSpeed;
	private GUIStyle styleSpeedUnit;
	private GUIStyle styleEquipmentText;
	private GUIStyle styleDamageText;
	private GUIStyle styleTrapImage;
	
	public Texture2D texAmount1;
	public Texture2D texAmount2;
	
	private Color color1;
	private Color color2;
	
	public Texture2D texTrapSmall;
	public Texture2D texTrapLarge;
	
	//local vars for catching amount
	private int catchercurrent = 0;
	private int catchermax = 0;
	
	/// <summary>
	/// wnd_HUD_Traps uses this to choose the large or small trap picture.
	/// </summary>
	private static EquipmentType equipmentType;
	/* ################################################################# */
	/* get equipment string by type */
	/* ################################################################# */
	public static string SetEquipmentString(EquipmentType type)
	{
		// Each equipment type maps to the localization key of the same name; a type missing from
		// the switch leaves catchString at its previous value. hud_trapamount is assigned only
		// here, so this must run before a trap mission draws.
		equipmentType = type;
		switch(type)
		{
			case EquipmentType.groundLine:
			{
			    catchString = Localization.GetLocString("groundLine");
				break;
			}
			case EquipmentType.surfaceLine:
			{
			    catchString = Localization.GetLocString("surfaceLine");
				break;
			}
			case EquipmentType.smallNet:
			{
			    catchString = Localization.GetLocString("smallNet");
				break;
			}
			case EquipmentType.mediumNet:
			{
			    catchString = Localization.GetLocString("mediumNet");
				break;
			}
			case EquipmentType.largeNet:
			{
			    catchString = Localization.GetLocString("largeNet");
				break;
			}
			case EquipmentType.smallTraps:
			{
			    catchString = Localization.GetLocString("smallTraps");
				break;
			}
			case EquipmentType.largeTraps:
			{
			    catchString = Localization.GetLocString("largeTraps");
				break;
			}
			case EquipmentType.smallHoopNet:
			{
			    catchString = Localization.GetLocString("smallHoopNet");
				break;
			}
			case EquipmentType.mediumHoopNet:
			{
			    catchString = Localization.GetLocString("mediumHoopNet");
				break;
			}
			case EquipmentType.largeHoopNet:
			{
			    catchString = Localization.GetLocString("largeHoopNet");
				break;
			}
		}
		hud_trapamount = Localization.GetLocString("hud_trapamount");
		hud_catchamount = Localization.GetLocString("hud_catchamount");
		return catchString;
	}
	/* ################################################################# */
	/* unity base functions */
	/* ################################################################# */
	void Start() 
	{
		#region GUIStyle init
		
		styleSpeed = main_skin.GetStyle("styleSpeed");
		styleSpeedUnit = main_skin.GetStyle("styleSpeedUnit");
		
		styleClock = main_skin.GetStyle("styleClock");
		styleDamageText = main_skin.GetStyle("styleDamageText");
		styleEquipmentText = main_skin.GetStyle("styleEquipmentText");
		styleTrapImage = main_skin.GetStyle("styleTrapImage");
		
		#endregion
		
		//init wondows	
		myWindowMainID		= GUIInterface.GetWindowID();
		myWindowClockID		= GUIInterface.GetWindowID();
		
		// hud_missionamount is set only here and is shown as a plain label, not as a format.
		hud_catchamount = Localization.GetLocString("hud_catchamount");
		hud_missionamount = Localization.GetLocString("hud_missionamount");
		
		// Ensures five rectangles, since OnGUI reads indices 0 to 4; new ones stay zero-sized
		// until set.
		if (rects == null || rects.Length == 0)
			rects = new Rect[5];
	}
	void Update()
	{
		// Copied each frame so the net counter shows the boat's current fill against its capacity.
		catchercurrent = PlayerBoat.CatchersFilled;
		catchermax = PlayerBoat.CatchersCapacity;
	}
	/* ################################################################# */
	/* private sub functions */
	/* ################################################################# */
	void wnd_HUD_Nets(int windowID)
	{
		GUILayout.BeginVertical();
			GUILayout.Label(catchString, styleEquipmentText);
			GUILayout.Label(hud_missionamount, styleEquipmentText);
		GUILayout.EndVertical();
	}
	
	void wnd_HUD_Lines(int windowID)
	{
		GUILayout.BeginVertical();
			// The negative space moves the label up by 4 pixels.
			GUILayout.Space(-4f);
			GUILayout.Label(hud_missionamount, styleEquipmentText);
		GUILayout.EndVertical();
	}
	
	void wnd_HUD_Traps(int windowID)
	{
		GUILayout.BeginVertical();
			// Only largeTraps gets the large picture; every other type shows the small one.
			if(equipmentType == EquipmentType.largeTraps)
			{
				GUILayout.Label(texTrapLarge, styleTrapImage);
			}
			else
			{
				GUILayout.Label(texTrapSmall, styleTrapImage);
			}
			
			GUILayout.Label(catchString, styleEquipmentText);
		GUILayout.EndVertical();
	}
	
	/* ################################################################# */
	/* unity default onGUI function */
	/* ################################################################# */
	private void OnGUI()
	{
		if(gameObject.active == false)return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Trap, line and hoop-net missions show only mission progress; any other type also shows
		// the catcher fill in rects 1 and 2. Every branch reads StateControl.currentMission, so it
		// must be set while this HUD is active.
		if(StateControl.currentMissionType == MissionType.collectTraps)
		{
			GUI.Window(myWindowMainID, rects[0], wnd_HUD_Traps, "");
			GUI.DrawTexture(rects[3],texAmount2, ScaleMode.StretchToFill,true);
			GUI.Label(rects[4], string.Format(hud_trapamount, StateControl.currentMission.currentAmount, StateControl.currentMission.targetAmount), styleDamageText);
		}
		else if(StateControl.currentMissionType == MissionType.catchWithGroundLine || StateControl.currentMissionType == MissionType.catchWithSurfaceLine)
		{
			GUI.Window(myWindowMainID, rects[0], wnd_HUD_Lines, "");
			GUI.DrawTexture(rects[3],texAmount2, ScaleMode.StretchToFill,true);
			GUI.Label(rects[4], string.Format(hud_catchamount, StateControl.currentMission.currentAmount, StateControl.currentMission.targetAmount), styleDamageText);
		}
		else if(StateControl.currentMissionType == MissionType.catchWithHoopNet)
		{
			GUI.Window(myWindowMainID, rects[0], wnd_HUD_Lines, "");
			GUI.DrawTexture(rects[3],texAmount2, ScaleMode.StretchToFill,true);
			GUI.Label(rects[4], string.Format(hud_catchamount, StateControl.currentMission.currentAmount, StateControl.currentMission.targetAmount), styleDamageText);
		}
		else 
		{
			GUI.Window(myWindowMainID, rects[0], wnd_HUD_Nets, "");
			GUI.DrawTexture(rects[1],texAmount1, ScaleMode.StretchToFill,true);
			GUI.Label(rects[2], string.Format(hud_catchamount, catchercurrent, catchermax), styleDamageText);
			
			GUI.DrawTexture(rects[3],texAmount2, ScaleMode.StretchToFill,true);
			GUI.Label(rects[4], string.Format(hud_catchamount, StateControl.currentMission.currentAmount, StateControl.currentMission.targetAmount), styleDamageText);
		}
		
	}
}
