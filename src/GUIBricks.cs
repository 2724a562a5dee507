/*
 * Draws the game's screens as Unity immediate-mode GUI bricks that derive from GUIBrick: mission
 * briefing, equipment status HUD, in-game end, pause and exit menus, main menu, exit confirmation,
 * profile slot list and profile deletion dialog. Each brick takes a window ID from GUIInterface
 * and looks up its styles and localized texts in Start. Each OnGUI then applies the inherited
 * alpha, skin, layer and colour, positions its Rect against the current screen size and draws a
 * window whose callback lays out labels and buttons. Buttons switch screens through
 * GUIInterface.GotoBrick(from, to, false), or start StateControl coroutines that leave the mission
 * or the engine. Static setters fill shared static texts so other code can prepare the briefing,
 * HUD and end screens before they appear.
 */
using UnityEngine;
using System;

//
// Fischkutter GUI Bricks
//

#region HUD screens
//
// HUD - Mission screen
//
[AddComponentMenu("Fischkutter/GUI/HUD Mission")]
public class HUDMission : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private GUIStyle styleCaption, styleText;
	private Rect position;
	//
	// attached
	//
	//
	// local variables
	//
	public static string display_title;
	/// <summary>
	/// These texts are static so SetMissionBriefing can prepare them without a reference to the
	/// brick, and wnd_Mission reads them again on every GUI pass.
	/// </summary>
	public static string display_goal;
	public static string display_info;
	public static string display_tipp;
	/// <summary>
	/// Holds the "continue" label right after SetMissionBriefing; the first click in wnd_Mission
	/// replaces it with buttonTextStandard, and that label then stays until SetMissionBriefing runs
	/// again.
	/// </summary>
	public static string buttonText;
	public static string buttonTextStandard;
	
	/// <summary>
	/// Loads the four localized briefing texts for the mission type and fills their placeholders
	/// from StateControl's current mission data and the current key bindings, so it must run after
	/// those are set.
	/// </summary>
	public static void SetMissionBriefing(MissionType type)
	{
		switch (type)
		{
		case MissionType.catchWithNet:
			display_title = Localization.GetLocString("mission_fishingnets_title");
			display_goal = Localization.GetLocString("mission_fishingnets_goal");
			display_info = Localization.GetLocString("mission_fishingnets_info");
			display_tipp = Localization.GetLocString("mission_fishingnets_tipp");
			// The goal template takes {0} as the target amount and {1} as the fish name, so a
			// target of 20 puts 20 into the sentence next to that fish's name.
			display_goal = string.Format( display_goal, StateControl.currentMissionTargetAmount, StateControl.currentMissionFishName);
			break;
		case MissionType.catchWithHoopNet:
			display_title = Localization.GetLocString("mission_hoopnets_title");
			display_goal = Localization.GetLocString("mission_hoopnets_goal");
			display_info = Localization.GetLocString("mission_hoopnets_info");
			display_tipp = Localization.GetLocString("mission_hoopnets_tipp");
			display_goal = string.Format( display_goal, StateControl.currentMissionTargetAmount, StateControl.currentMissionFishName);
			break;
		case MissionType.catchWithSurfaceLine:
			display_title = Localization.GetLocString("mission_surfacelines_title");
			display_goal = Localization.GetLocString("mission_surfacelines_goal");
			display_info = Localization.GetLocString("mission_surfacelines_info");
			display_tipp = Localization.GetLocString("mission_surfacelines_tipp");
			display_goal = string.Format( display_goal, StateControl.currentMissionTargetAmount, StateControl.currentMissionFishName);
			break;
		case MissionType.catchWithGroundLine:
			display_title = Localization.GetLocString("mission_groundlines_title");
			display_goal = Localization.GetLocString("mission_groundlines_goal");
			display_info = Localization.GetLocString("mission_groundlines_info");
			display_tipp = Localization.GetLocString("mission_groundlines_tipp");
			display_goal = string.Format( display_goal, StateControl.currentMissionTargetAmount, StateControl.currentMissionFishName);
			break;
		case MissionType.collectTraps:
			display_title = Localization.GetLocString("mission_collecttraps_title");
			// For trap missions the title is also a template: {0} gets the localized mission sub
			// type, looked up with the enum value's name as the key, and the goal uses the same
			// name in place of a fish name.
			display_title = string.Format( display_title, Localization.GetLocString( StateControl.currentMission.missionSubType.ToString()));
			display_goal = Localization.GetLocString("mission_collecttraps_goal");
			display_info = Localization.GetLocString("mission_collecttraps_info");
			display_tipp = Localization.GetLocString("mission_collecttraps_tipp");
			display_goal = string.Format( display_goal, StateControl.currentMissionTargetAmount, Localization.GetLocString( StateControl.currentMission.missionSubType.ToString()));
			break;
		// Only display_info is set here, so title, goal and tip keep whatever an earlier call left
		// in them.
		default:
			display_info = "no mission";
			break;
		}
		
		
		// Info and tip may refer to {0} the big map key, {1} the left pivot arm key and {2} the
		// right pivot arm key; each key code name gets a "key_" prefix to find its localized
		// label, so the text follows the current bindings.
		display_info = string.Format( display_info, 
		                             Localization.GetLocString("key_"+InputInterface.ControlKeys[ControlKey.hudShowBigMap].keyCode.ToString()),
		                             Localization.GetLocString("key_"+InputInterface.ControlKeys[ControlKey.actionPivotarmsLeft].keyCode.ToString()),
		                             Localization.GetLocString("key_"+InputInterface.ControlKeys[ControlKey.actionPivotarmsRight].keyCode.ToString())
		                             );
		display_tipp = string.Format( display_tipp, 
		                             Localization.GetLocString("key_"+InputInterface.ControlKeys[ControlKey.hudShowBigMap].keyCode.ToString()),
		                             Localization.GetLocString("key_"+InputInterface.ControlKeys[ControlKey.actionPivotarmsLeft].keyCode.ToString()),
		                             Localization.GetLocString("key_"+InputInterface.ControlKeys[ControlKey.actionPivotarmsRight].keyCode.ToString())
		                             );
		
		buttonText = Localization.GetLocString("mission_btn_continue");
		buttonTextStandard = Localization.GetLocString("mission_btn");
	}
	/// <summary>
	/// The fixed 640x550 size matches the 320 and 275 offsets that OnGUI uses to centre the window.
	/// </summary>
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		styleCaption = main_skin.GetStyle("styleCaption");
		styleText = main_skin.GetStyle("styleText");
		position = new Rect(0, 0, 640, 550);
	}
	/// <summary>
	/// Window callback: caption, goal, info and tip stacked with spacing, and one button that
	/// closes the briefing.
	/// </summary>
	void wnd_Mission(int windowID) {
		GUILayout.BeginVertical();
		
		//Result
		GUILayout.Label(display_title, styleCaption);
		GUILayout.Space(8);
		GUILayout.Label(display_goal, styleText);
		
		GUILayout.Space(16);
		GUILayout.Label(display_info, styleText);
		
		GUILayout.Space(16);
		GUILayout.Label(display_tipp, styleText);
		
		// Flexible space pushes the button to the bottom of the fixed-height window, whatever the
		// length of the texts.
		GUILayout.FlexibleSpace();
		
		//Buttons
		if (GUILayout.Button(buttonText)){
			GUIInterface.SndClick();
			GUIInterface.HideBrick("hud_mission");
			
			// The label is reset only after HideBrick, so the next time this brick is shown it
			// reads as the standard button.
			buttonText = buttonTextStandard;
		}
		
		GUILayout.Space(4);
		GUILayout.EndVertical();
	}
	void OnGUI()
	{
		// Nothing is drawn and no GUI state is changed while the object is inactive.
		if (!gameObject.active) return;
		
		// The inherited alpha goes into gui_color before GUI.color is set, so fading the brick
		// fades every control in its window.
		gui_color.a = alpha;
		GUI.skin = main_skin;
		// In Unity, GUI code with a lower depth draws over code with a higher depth, so layer
		// orders this brick against the others.
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Recomputed on every GUI pass so the window stays centred after a resize; a 1280x720
		// screen puts its corner at (320, 85).
		position.x = Screen.width / 2 -  320;
		position.y = Screen.height / 2 -  275;
		
		GUI.Window(mywindowID, position, wnd_Mission, "", style_window);
	}	
}

//
// HUD: equipment status screen
//
[AddComponentMenu("Fischkutter/GUI/HUD Status")]
public class HUDStatus : GUIBrick
{

	//
	// internal
	//
	private int myWindowMainID;
	private int myWindowClockID;
	/// <summary>
	/// Static texts filled by SetEquipmentString; they must be set before the HUD draws, because
	/// Update formats hud_catchamount and OnGUI shows the others.
	/// </summary>
	static string hud_amount;
	static string hud_controls;
	static string hud_net_full;
	static string hud_lifter_free;
	static string hud_lifter_full;
	static string hud_catchamount;
	
	/// <summary>
	/// Index 0 is the 256x128 equipment window; 1 and 2 are 24-pixel strips stacked just above it
	/// for status and control hints.
	/// </summary>
	private Rect[] rects;
	/// <summary>
	/// Side indices into the player's SideNetsFilled and SideNetsLowered arrays and into the pivot
	/// arm and lifter texture arrays.
	/// </summary>
	const int left = 0;
	const int right = 1;
	private GUIStyle styleBoxImage;
	private GUIStyle styleInputActive;
	private GUIStyle styleNetFull;
	private GUIStyle styleHoopnet;
	private GUIStyle styleSurfaceLine;
	private GUIStyle styleGroundLine;
	public GUIStyle styleBackText;
	public GUIStyle styleHoopText;
	public Font ArialSmall;
	//
	// attached
	//
	public Texture2D[] texPivotarmIn;
	public Texture2D[] texPivotarmOut;
	public Texture2D[] texLifterIn;
	public Texture2D[] texLifterOut;
	public Texture2D texHoopnetSmall, texHoopnetMedium, texHoopnetLarge, texSurfaceLine, texGroundLine;
	private Texture2D texHoopnet;
	//
	// local variables
	//
	public static PlayerBoat player;
	private string lineAmount;
	private int catchercurrent;
	private int catchermax;
	public static EquipmentType Type;
	
	/// <summary>
	/// Chooses the localized amount text by equipment: trap types get the trap amount and lifter
	/// free/full texts, every other type gets the simple catch amount text. The lifter texts are
	/// assigned only in the trap branch.
	/// </summary>
	public static void SetEquipmentString(EquipmentType type)
	{
		if (type == EquipmentType.largeTraps || type== EquipmentType.smallTraps || type == EquipmentType.trapLifter){
			HUDStatus.hud_amount = Localization.GetLocString("hud_trapamount");
			HUDStatus.hud_lifter_free = Localization.GetLocString("hud_lifter_free");
			HUDStatus.hud_lifter_full = Localization.GetLocString("hud_lifter_full");
		}
		else {
			HUDStatus.hud_amount = Localization.GetLocString("hud_catchamount_simple");
		}
		HUDStatus.hud_controls = Localization.GetLocString("hud_controls");
		HUDStatus.hud_net_full = Localization.GetLocString("hud_net_filled");
		HUDStatus.hud_catchamount = Localization.GetLocString("hud_catchamount");
	}
	
	/// <summary>
	/// Takes two window IDs; the status windows drawn in OnGUI all share myWindowMainID because at
	/// most one of them is drawn per pass.
	/// </summary>
	void Start()
	{
		myWindowMainID = GUIInterface.GetWindowID();
		myWindowClockID = GUIInterface.GetWindowID();
		
		styleBoxImage = main_skin.GetStyle("styleBoxImage");
		styleInputActive = main_skin.GetStyle("styleInputActive");
		styleNetFull = main_skin.GetStyle("styleNetFull");
		styleHoopnet = main_skin.GetStyle("styleHoopnet");
		styleSurfaceLine = main_skin.GetStyle("styleSurfaceLine");
		styleGroundLine = main_skin.GetStyle("styleGroundLine");
		
		// The x and y of every rect are 0 here and are set in OnGUI from the screen size.
		rects = new Rect[3];
		rects[0] = new Rect(0, 0, 256, 128);
		rects[1] = new Rect(0, 0, 256, 24);
		rects[2] = new Rect(0, 0, 256, 24);
	}
	
	/// <summary>
	/// Runs every frame: picks the hoop net picture by boat model and rebuilds the catch amount
	/// line from PlayerBoat's static counters.
	/// </summary>
	void Update()
	{
		// Initialize equipment status textures
		if ( StateControl.currentMission.boatSelected == BoatModel.Boat01_Small) texHoopnet = texHoopnetSmall;
		else if( StateControl.currentMission.boatSelected == BoatModel.Trawler01_Small) texHoopnet = texHoopnetMedium;
		else texHoopnet = texHoopnetLarge;
		
		catchercurrent = PlayerBoat.CatchersFilled;
		catchermax = PlayerBoat.CatchersCapacity;
		// hud_catchamount is a template with {0} filled catchers and {1} capacity, so 3 of 10
		// yields HUDEquipment.catchString followed by the formatted text containing 3 and 10.
		lineAmount = HUDEquipment.catchString +" "+ string.Format(HUDStatus.hud_catchamount, catchercurrent, catchermax);
		
	}
	
	#region Side Walls
	/// <summary>
	/// Top row shows each side's amount, bottom row shows each pivot arm lowered or raised, with
	/// flexible space centring the pair.
	/// </summary>
	void wnd_HUD_SideNets(int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		// The cast to int drops the fraction, so a fill of 4.7 shows as 4.
		GUILayout.Box( string.Format(hud_amount, (int)player.SideNetsFilled[left]) );
		GUILayout.FlexibleSpace();
		GUILayout.Box( string.Format(hud_amount, (int)player.SideNetsFilled[right]) );
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if ( player.SideNetsLowered[left]) GUILayout.Box( texPivotarmOut[left], styleBoxImage);
		else GUILayout.Box( texPivotarmIn[left], styleBoxImage);
		if (player.SideNetsLowered[right]) GUILayout.Box( texPivotarmOut[right], styleBoxImage);
		else GUILayout.Box( texPivotarmIn[right], styleBoxImage);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
	}
	#endregion
	
	#region Side Lifters
	/// <summary>
	/// Same layout as the side nets, but each side only shows full or free: any fill above zero
	/// counts as full.
	/// </summary>
	void wnd_HUD_SideLifters(int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		if (player.SideNetsFilled[left] > 0.0f) GUILayout.Box( HUDStatus.hud_lifter_full );
		else GUILayout.Box( HUDStatus.hud_lifter_free );
		
		GUILayout.FlexibleSpace();
		
		if (player.SideNetsFilled[right] > 0.0f) GUILayout.Box( HUDStatus.hud_lifter_full );
		else GUILayout.Box( HUDStatus.hud_lifter_free );
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if ( player.SideNetsLowered[left]) GUILayout.Box( texLifterOut[left], styleBoxImage);
		else GUILayout.Box( texLifterIn[left], styleBoxImage);
		if (player.SideNetsLowered[right]) GUILayout.Box( texLifterOut[right], styleBoxImage);
		else GUILayout.Box( texLifterIn[right], styleBoxImage);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
	}
	#endregion
	
	
	#region HoopNets
	/// <summary>
	/// Only the picture chosen in Update for the selected boat model; the amount line for back
	/// equipment is drawn separately in OnGUI.
	/// </summary>
	void wnd_HUD_Hoopnets(int windowID) {
		GUILayout.Box( texHoopnet, styleHoopnet);
		
		
		
	}
	#endregion
	#region SurfaceLine
	
	void wnd_HUD_SurfaceLine(int windowID) {
		GUILayout.Box( texSurfaceLine, styleSurfaceLine);
	}
	#endregion
	#region GroundLine
	void wnd_HUD_GroundLine(int windowID) {
		GUILayout.Box( texGroundLine, styleGroundLine);
	}
	#endregion
	
	/// <summary>
	/// Draws at most one equipment window per pass, plus optional status and control strips above
	/// it.
	/// </summary>
	void OnGUI()
	{
		if (!gameObject.active || player == null) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Bottom-centred stack: on a 1280x720 screen rects[0] sits at (512, 582), rects[1] at y
		// 558 and rects[2] at y 534.
		rects[0].x = Screen.width / 2 - 128;
		rects[0].y = Screen.height - 138;
		rects[1].x = rects[0].x;
		rects[1].y = rects[0].y - 24;
		rects[2].x = rects[0].x;
		rects[2].y = rects[1].y - 24;
		
		// Side equipment takes precedence; back equipment is drawn only when the boat has no side
		// nets.
		if (player.hasSideNets)
		{
			if (player.SideType == EquipmentType.trapLifter) GUI.Window(myWindowMainID, rects[0], wnd_HUD_SideLifters, "");
			else
			{
				GUI.Window(myWindowMainID, rects[0], wnd_HUD_SideNets, "");
				// The net-full warning uses the strip just above the window and appears when
				// either side reports full.
				if (player.SideNetsFull_left || player.SideNetsFull_right) GUI.Label(rects[1], hud_net_full, styleNetFull);
			}
		}
		else if (player.hasBackEquipment)
		{
			if (player.BackType == EquipmentType.surfaceLine) GUI.Window(myWindowMainID, rects[0], wnd_HUD_SurfaceLine, "");
			else if (player.BackType == EquipmentType.groundLine) GUI.Window(myWindowMainID, rects[0], wnd_HUD_GroundLine, "");
			else GUI.Window(myWindowMainID, rects[0], wnd_HUD_Hoopnets, "");
			GUI.Label(rects[1], lineAmount, styleBackText);
		}
		// The control hint does not depend on the equipment type and uses the top strip.
		if (PlayerBoat.equipmentControlActive) GUI.Label(rects[2], hud_controls, styleInputActive);
	}
}
#endregion

#region Ingame Menus
[AddComponentMenu("Fischkutter/GUI/Menu Ingame End")]
public class MenuIngameEnd : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private GUIStyle styleCaption, styleText;
	/// <summary>
	/// Static and loaded lazily by IniLoc, guarded by hasLoc, so the texts exist once SetEnd has
	/// run, even before this brick's Start.
	/// </summary>
	private static string [] strings;
	private Rect position;
	//
	// attached
	//
	
	//
	// local variables
	//
	public static string display_title;
	public static string display_msg;
	static bool hasLoc = false;
	
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		styleCaption = main_skin.GetStyle("styleCaption");
		styleText = main_skin.GetStyle("styleText");
		position = new Rect(0, 0, 384, 128);
	}
	
	/// <summary>
	/// Picks the end screen texts: success uses the success title and second success text, failure
	/// uses the failed title and a message per fail mode. A fail mode not listed leaves display_msg
	/// from the previous call.
	/// </summary>
	public static void SetEnd(FailMode mode, bool success)
	{
		// wnd_Ingame_End reads strings[5] for its button, so SetEnd has to run before this brick
		// is drawn.
		if (!hasLoc)
			IniLoc();
		
		if (success)
		{
			display_title = strings[0];
			display_msg = strings[6];
		}
		else //failed
		{	
			display_title = strings[1];
			if ( mode == FailMode.stuck) display_msg = strings[3];
			else if ( mode == FailMode.sunk) display_msg = strings[4];
			else if ( mode == FailMode.leftArea) display_msg = strings[7];
			else if ( mode == FailMode.time) display_msg = strings[2];
			else if ( mode == FailMode.damagedEquipment) display_msg = strings[8];
		}
	}
	void wnd_Ingame_End(int windowID) {
		GUILayout.BeginVertical();
		
		
		GUILayout.Label(display_title, styleCaption);
		GUILayout.Space(8);
		GUILayout.Label(display_msg, styleText);
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(strings[5])){
			GUIInterface.SndClick();
			
			// The coroutine runs on StateControl.instance, so it does not depend on this brick's
			// GameObject staying active.
			StateControl.instance.StartCoroutine(StateControl.Game_Exit());
		}
		GUILayout.EndVertical();
	}
	private static void IniLoc()
	{
		// Slot map: 0 success title, 1 failed title, 2 time, 3 stuck, 4 sunk, 5 button, 6 success
		// text, 7 left area, 8 damaged equipment.
		strings = new string[9];
		strings[0] = Localization.GetLocString("mission_successful");
		strings[1] = Localization.GetLocString("mission_failed");
		strings[2] = Localization.GetLocString("mission_failed_time");
		strings[3] = Localization.GetLocString("mission_failed_stuck");
		strings[4] = Localization.GetLocString("mission_failed_sunk");
		strings[7] = Localization.GetLocString("mission_failed_left");
		strings[5] = Localization.GetLocString("mission_button");
		strings[6] = Localization.GetLocString("mission_successful2");
		strings[8] = Localization.GetLocString("mission_failed_damagedEquipment");
		hasLoc = true;
	}
	
	void OnGUI()
	{
		if (!gameObject.active) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  192;
		position.y = Screen.height / 2 -  64;
		
		GUI.Window(mywindowID, position, wnd_Ingame_End, "", style_window);
		// Brought to the front on every pass so the end window stays above any other window open
		// at the same time.
		GUI.BringWindowToFront(mywindowID);
	}	
}
//
// Menu - Game - Exit Game
//
[AddComponentMenu("Fischkutter/GUI/Menu Ingame Exit Game")]
public class MenuIngameExitGame : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private string[] strings;
	private Rect position;
	//
	// attached
	//
	
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		// 0 is the window title, 1 the question, 2 the confirm button and 3 the back button.
		strings = new string[4];
		strings[0] = Localization.GetLocString("ingame_exitgame_title");
		strings[1] = Localization.GetLocString("ingame_exitgame_question");
		strings[2] = Localization.GetLocString("ingame_exitgame_yes");
		strings[3] = Localization.GetLocString("menu_btn_back");
		position = new Rect(0, 0, 256, 256);
	}
	void wnd_Game_Exitgame(int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.Space( 24);
		GUILayout.Label( strings[1]);
		
		GUILayout.FlexibleSpace();

		if (GUILayout.Button(strings[2])){
			// Unpauses before the click sound and before Engine_Exit is started.
			StateControl.SetPaused(false);

			Debug.Log("Trying to exit...");

			GUIInterface.SndClick();
			StateControl.instance.StartCoroutine(StateControl.Engine_Exit());
		}
		if (GUILayout.Button(strings[3])){
			GUIInterface.SndClick();
			
			// Back hides this brick and shows the pause menu again; the first argument names the
			// brick being left.
			GUIInterface.GotoBrick("ingame_exitgame", "ingame_main", false);
		}
		
		GUILayout.Space(4);
		GUILayout.EndVertical();
	}
	
	void OnGUI()
	{
		if (!gameObject.active) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		position.y = Screen.height / 2 -  128;
		
		GUI.Window(mywindowID, position, wnd_Game_Exitgame, strings[0], style_window);
		GUI.BringWindowToFront(mywindowID);
	}	
}
//
// Menu - Game - Exit Mission
//
[AddComponentMenu("Fischkutter/GUI/Menu Ingame Exit Mission")]
public class MenuIngameExitMission : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private string[] strings;
	private Rect position;
	//
	// attached
	//
	
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		strings = new string[4];
		strings[0] = Localization.GetLocString("ingame_exitmission_title");
		strings[1] = Localization.GetLocString("ingame_exitmission_question");
		strings[2] = Localization.GetLocString("ingame_exitmission_yes");
		strings[3] = Localization.GetLocString("menu_btn_back");
		position = new Rect(0, 0, 256, 256);
	}
	void wnd_Game_Exitmission(int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.Space( 24);
		GUILayout.Label( strings[1]);
		
		GUILayout.FlexibleSpace();

		if (GUILayout.Button(strings[2])){
			// Game_Ended is set to false before Game_Exit starts; the end screen starts Game_Exit
			// without changing this flag.
			StateControl.Game_Ended = false;
			
			GUIInterface.SndClick();
			
			StateControl.instance.StartCoroutine(StateControl.Game_Exit());
		}
		if (GUILayout.Button(strings[3])){
			GUIInterface.SndClick();
			
			// Returns to the pause menu without changing the paused state.
			GUIInterface.GotoBrick("ingame_exitmission", "ingame_main", false);
		}
		
		GUILayout.Space(4);
		GUILayout.EndVertical();
	}
	
	void OnGUI()
	{
		if (!gameObject.active) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		position.y = Screen.height / 2 -  128;
		
		GUI.Window(mywindowID, position, wnd_Game_Exitmission, strings[0], style_window);
		GUI.BringWindowToFront(mywindowID);
	}
}
//
// Menu - Game
//
[AddComponentMenu("Fischkutter/GUI/Menu Ingame Main")]
public class MenuIngameMain : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private string[] strings;
	private Rect position;
	//
	// attached
	//
	
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		// 0 title, 1 paused notice, 2 exit mission, 3 exit game, 4 continue.
		strings = new string[5];
		strings[0] = Localization.GetLocString("ingame_main_title");
		strings[1] = Localization.GetLocString("ingame_main_paused");
		strings[2] = Localization.GetLocString("ingame_main_exitmission");
		strings[3] = Localization.GetLocString("ingame_main_exitgame");
		strings[4] = Localization.GetLocString("ingame_main_continue");
		position = new Rect(0, 0, 256, 256);
	}
	void wnd_Game_Main(int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.Space( 24);
		GUILayout.Label( strings[1]);
		GUILayout.Space( 4);
		// The two exit buttons only switch to their confirmation bricks; leaving happens in those
		// bricks.
		if (GUILayout.Button(strings[2])){
			GUIInterface.SndClick();
			
			GUIInterface.GotoBrick("ingame_main", "ingame_exitmission", false);
		}
		if (GUILayout.Button(strings[3])){
			GUIInterface.SndClick();
			
			GUIInterface.GotoBrick("ingame_main", "ingame_exitgame", false);
		}
		
		GUILayout.FlexibleSpace();
		
		// Continue only calls SetPaused(false); it makes no GotoBrick call here.
		if (GUILayout.Button(strings[4])){
			GUIInterface.SndClick();
			
			StateControl.SetPaused(false);
		}
		
		GUILayout.Space(4);
		GUILayout.EndVertical();
	}
	
	void OnGUI()
	{
		if (!gameObject.active) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		position.y = Screen.height / 2 -  128;
		
		GUI.Window(mywindowID, position, wnd_Game_Main, strings[0], style_window);
		GUI.BringWindowToFront(mywindowID);
	}	
}
#endregion

#region Main Menus
//
// Menu - Main
//
[AddComponentMenu("Fischkutter/GUI/Menu Main")]

public class MenuMain : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private string[] strings;
	private Rect position;
	//
	// attached
	//
	
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		strings = new string[4];
		strings[0] = Localization.GetLocString("menu_main_title");
		strings[1] = Localization.GetLocString("menu_main_play");
		strings[2] = Localization.GetLocString("menu_main_settings");
		strings[3] = Localization.GetLocString("menu_main_exit");
		position = new Rect(0, 0, 256, 256);
	}
	void wnd_Menu_Main(int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Space(36);
		// Each button delegates to a static handler that plays the click and switches bricks.
		if (GUILayout.Button(strings[1])){ //play
			btnPlay();
		}
		GUILayout.Space(4);
		if (GUILayout.Button(strings[2])){ //settings
			btnSettings();
		}
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(strings[3])){ //exit
			btnExit();
		}
		GUILayout.Space(4);
		GUILayout.EndVertical();
	}
	static void btnExit()
	{
		GUIInterface.SndClick();
		GUIInterface.GotoBrick("menu_main", "menu_main_exit", false);
	}
	
	static void btnSettings()
	{
		GUIInterface.SndClick();
		GUIInterface.GotoBrick("menu_main", "menu_settings", false);
	}
	
	static void btnPlay()
	{
		GUIInterface.SndClick();
		GUIInterface.GotoBrick("menu_main", "menu_main_profiles", false);
	}
	
	void OnGUI()
	{
		// Besides being active, the brick waits for the inherited ready flag before drawing.
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		// Keeps the menu low on the screen but never above y 64: at height 1080 the top is 760, at
		// height 300 Max picks 192 and the top is 64.
		position.y = Mathf.Max( Screen.height - 192, 192) - 128;
		
		// GUILayout.Window may return a larger rect to fit its contents; the size is kept, and x
		// and y are recomputed on the next pass.
		position = GUILayout.Window(mywindowID, position, wnd_Menu_Main, strings[0], style_window);
	}	
}
#endregion
#region Main Menus Exit
//
// Menu - Exit
//
[AddComponentMenu("Fischkutter/GUI/Menu Main Exit")]

public class MenuMainExit : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private string[] strings;
	private Rect position;
	//
	// attached
	//
	
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		strings = new string[4];
		strings[0] = Localization.GetLocString("menu_exit_title");
		strings[1] = Localization.GetLocString("menu_exit_question");
		strings[2] = Localization.GetLocString("menu_exit_yes");
		strings[3] = Localization.GetLocString("menu_btn_back");
		position = new Rect(0, 0, 256, 256);
	}
	void wnd_Menu_Exit(int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Space(24);
		GUILayout.Label(strings[1]);
		
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(strings[2])){
			GUIInterface.SndClick();
			
			// Confirm starts Engine_Exit right away on StateControl.instance; no pause state is
			// touched on the main menu.
			StateControl.instance.StartCoroutine(StateControl.Engine_Exit());
		}
		if (GUILayout.Button(strings[3])){
			GUIInterface.SndClick();
			
			// Back returns to the main menu brick.
			GUIInterface.GotoBrick("menu_main_exit", "menu_main", false);
		}
		
		GUILayout.Space(4);
		GUILayout.EndVertical();
		
	}	
		
	void OnGUI()
	{
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		// Same vertical rule as the main menu, so this dialog replaces it at the same place.
		position.y = Mathf.Max( Screen.height - 192, 192) - 128;
		
		GUI.Window(mywindowID, position, wnd_Menu_Exit, strings[0], style_window);
	}	
}
#endregion
#region Main Menus Profiles
//
// Menu - Profiles
//
[AddComponentMenu("Fischkutter/GUI/Menu Main Profiles")]

public class MenuMainProfiles : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window, style_slot;
	private Rect position;
	//
	// attached
	//
	private string [] strings;
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		style_slot = main_skin.GetStyle("slot");
		// Ten slots, but only 0 title, 1 prompt, 8 back and 9 empty-slot label are filled; slots 2
		// to 7 stay null.
		strings = new string[10];
		strings[0] = Localization.GetLocString("menu_profiles_title");
		strings[1] = Localization.GetLocString("menu_profiles_choose");
		strings[8] = Localization.GetLocString("menu_btn_back");
		strings[9] = Localization.GetLocString("menu_profiles_empty");
		position = new Rect(0, 0, 256, 384);
	}
	void wnd_Menu_Profiles(int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Space(16);
		
		GUILayout.Label(strings[1]);
		// Negative spacing pulls the prompt and the slots closer together than the skin's default
		// margins.
		GUILayout.Space(-4);
		
		if (PlayerProfiles.Profiles != null)
		{
			// Always draws eight slot buttons, so Profiles must hold at least eight entries once
			// it is not null.
			for (int i=0; i < 8; i++)
			{
				// Unused slots show the empty label; an existing profile shows its name.
				string text = strings[9];
				
				if (PlayerProfiles.Profiles[i].existing)
				{
					text = PlayerProfiles.Profiles[i].name;
				}
				
				if (GUILayout.Button( text, style_slot))
				{
					// The selection and brick switch happen before the click sound, in the same
					// frame as the click.
					SelectProfile(i);
					GUIInterface.SndClick();
				}
				GUILayout.Space(-4);
			}
		}
		GUILayout.Space(8);
		if (GUILayout.Button(strings[8]))
		{
			GUIInterface.GotoBrick("menu_main_profiles", "menu_main", false);
			GUIInterface.SndClick();
		}
		
		
		GUILayout.Space(4);
		GUILayout.EndVertical();
		
	}	
	
	/// <summary>
	/// Stores the slot index for later screens; the delete dialog uses it to clear that slot. An
	/// existing profile becomes currentProfile and opens profile_selected, an empty slot opens
	/// profile_input.
	/// </summary>
	void SelectProfile(int index)
	{
		StateControl.menuProfileSelected = index;
		
		if (PlayerProfiles.Profiles[index].existing)
		{
			StateControl.currentProfile = PlayerProfiles.Profiles[index];
			GUIInterface.GotoBrick("menu_main_profiles", "profile_selected", false);
		}
		else
			GUIInterface.GotoBrick("menu_main_profiles", "profile_input", false);
	}
		
	void OnGUI()
	{
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		position.y = Mathf.Max( Screen.height - 192, 192) - 128;
		
		GUI.Window(mywindowID, position, wnd_Menu_Profiles, strings[0], style_window);
	}	
}
//
// Dialog: delete profile
// 
[AddComponentMenu("Fischkutter/GUI/Profile Delete")]
public class MenuProfileDelete : GUIBrick
{
	//
	// internal
	//
	private int mywindowID;
	private GUIStyle style_window;
	private Rect position;
	//
	// attached
	//
	//
	// local variables
	//
	void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		position = new Rect(0, 0, 256, 256);
	}
	void wnd_main(int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.Space(24);

		// Formats the question with the current profile's name, so currentProfile must be set
		// while this dialog is visible.
		GUILayout.Label( string.Format( Localization.GetLocString("menu_dlg_deleteprofile"), StateControl.currentProfile.name));

		GUILayout.FlexibleSpace();

		if (GUILayout.Button(Localization.GetLocString("menu_btn_delete")))
		{
			DeleteProfile();
		}
		
		if (GUILayout.Button(Localization.GetLocString("menu_btn_back")))
		{
			GUIInterface.SndClick();
			GUIInterface.GotoBrick("profile_delete", "profile_selected", false);
		}
		
		GUILayout.EndVertical();
	}
	
	void DeleteProfile()
	{
		GUIInterface.SndClick();
		
		// Replaces the selected slot with a new PlayerProfile object and clears currentProfile,
		// then goes back to the slot list, which reads the slot's existing flag again.
		PlayerProfiles.Profiles[ StateControl.menuProfileSelected] = new PlayerProfile();
		StateControl.currentProfile = null;
		
		GUIInterface.GotoBrick("profile_delete", "menu_main_profiles", false);
	}
	
	void OnGUI()
	{
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		position.x = Screen.width / 2 -  128;
		// Same vertical placement rule as the other main menu bricks.
		position.y = Mathf.Max( Screen.height - 192, 192) - 128;
		
		// The window title is looked up through Localization on every GUI pass, like the dialog's
		// other texts.
		GUI.Window(mywindowID, position, wnd_main, Localization.GetLocString( "menu_btn_delete"), style_window);
	}
}
#endregion
