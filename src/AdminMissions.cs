/*
 * Draws the mission-selection screen as one centered 1000x600 window with up to three columns: the
 * territory list, the missions of the chosen territory, and the details of the chosen mission.
 * OnGUI places the window each frame and hands drawing to wnd_Admin, which calls wnd_Boat and
 * wnd_Fish for the detail column. The selection lives in territorySelected and the static
 * missionSelected, so a click changes what the next frame draws. Once a boat is picked, the play
 * button runs PlayMission, which checks boat and crew, copies the mission into StateControl and
 * starts the game. The static profile must be set before the window draws.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Admin Missions")]
public class AdminMissions : GUIBrick
{
	/// <summary>
	/// Set in Start, so each started instance replaces the previous one.
	/// </summary>
	public static AdminMissions instance;
	/// <summary>
	/// Player data that every window draw and PlayMission read and change; nothing in this class
	/// assigns it.
	/// </summary>
	public static PlayerProfile profile;
	
	//private
	private int mywindowID;
	private Rect position;
	private GUIStyle styleScreenTitle;
	private GUIStyle styleBox;
	private GUIStyle styleWindow;
	
	public GUIAdminStyles styles;
	private Vector2 scrollPosition;
	/// <summary>
	/// 0 hides the mission list, -1 shows the missions of every territory, and 1 up to
	/// profile.territories picks one territory, compared with Mission.wantsLevel.
	/// </summary>
	public int territorySelected = 0;
	/// <summary>
	/// Static, so the chosen mission is shared by all instances; null hides the detail column.
	/// </summary>
	public static Mission missionSelected;
	
	/// <summary>
	/// Rebuilt for each territory button while the list draws.
	/// </summary>
	private string currentTerritory;
	
/* ################################################################# */
/* unity main functions */
/* ################################################################# */	
	void Start() 
	{
		instance = this;
		
		// The rectangle only gets its size here; OnGUI sets its position each frame.
		mywindowID	= GUIInterface.GetWindowID();
		styleWindow = main_skin.GetStyle("window");
		styleBox 	= main_skin.GetStyle("box");
		styleScreenTitle = main_skin.GetStyle("styleScreenTitle");
		position = new Rect(0, 0, 1000, 600);
	}
	
/* ################################################################# */
/* private sub functions */
/* ################################################################# */
	private void wnd_Boat(int id)
	{
		// Draws boat slot id. The boat appears only when the mission accepts it and it is ready;
		// otherwise the group stays empty. The chosen boat is a plain label so it can't be clicked
		// again, and the others are buttons.
		GUILayout.BeginVertical();
		if(missionSelected.CheckBoat(id)  && profile.boats[id].ready == BoatAvailability.ready)
		{
			// boatSelected holds the slot index plus one: slot 2 stores the BoatModel with value
			// 3, and PlayMission subtracts one again to reach profile.boats[2].
			if((int)missionSelected.boatSelected == id+1)
			{
				GUILayout.Label(new GUIContent(profile.boats[id].name, styles.texBoats[id]), styles.MissionBoatBoxSelected);
			}
			else
			{
				if(GUILayout.Button(new GUIContent(profile.boats[id].name, styles.texBoats[id]), styles.MissionBoatBox))
				{
					GUIInterface.SndClick();
					missionSelected.boatSelected = (BoatModel)System.Enum.ToObject (typeof (BoatModel), id+1);
				}
			}
		}
		GUILayout.EndVertical();
	}
	
	private void wnd_Fish(FishSpecies species)
	{
		// texFish is indexed from zero while species values start at 1, so species 1 uses
		// texFish[0]; the enum name doubles as the localization key.
		GUILayout.BeginVertical(styles.MissionFishBox);
		GUILayout.Label(Localization.GetLocString(species.ToString()), styles.MissionFishName);
		GUILayout.Label(styles.texFish[(int)species-1], styles.MissionFishImage);
		GUILayout.EndVertical();
	}
	
	/* ################################################################# */
	/* window for all admintasks */
	/* ################################################################# */
	private void wnd_Admin(int windowID)
	{
		// Every Begin call here needs its matching End within the same draw, because GUILayout
		// pairs them in order.
		GUILayout.BeginVertical();	
		GUILayout.Space(44);
		GUILayout.Label(Localization.GetLocString("admin_missions"),styleScreenTitle);
		
		GUILayout.BeginHorizontal();
		
		//Terittory List
		
		GUILayout.BeginVertical(styles.MissionTerritoryList);
		
		GUILayout.Label(Localization.GetLocString("admin_missions_territorylist"),styles.MissionSectionTitle);

		GUILayout.Space(10);
			// Territories count from 1 to match the keys territory1, territory2 and so on; in the
			// editor the level number is appended to each entry.
			for(int i = 1; i <= profile.territories; i++)
			{
				currentTerritory = Localization.GetLocString("territory"+i.ToString());
				
				if(Application.isEditor) currentTerritory += "=lvl"+(i.ToString());
				
				if(GUILayout.Button(currentTerritory, (territorySelected==i)?styles.MissionListEntryActive:styles.MissionListEntry))
				{
					GUIInterface.SndClick();
					territorySelected = i;
					// Changing territory clears the mission, so the detail column never shows a
					// mission from another territory.
					missionSelected = null;
				}
			}
			
			if(GUILayout.Button(Localization.GetLocString("territoryall"), (territorySelected==-1)?styles.MissionListEntryActive:styles.MissionListEntry))
			{
				// Choosing all keeps the current mission selection and plays no click sound.
				territorySelected = -1;
			}
			
			if(DebugManager.isEnabled || Application.isEditor)
			{
				// Debug-only helper; the count stops growing at 12.
				if(GUILayout.Button("add Territory") && profile.territories < 12)
				{
					profile.territories++;
				}
			}
			
		GUILayout.EndVertical();
		
		//Mission List
		if(territorySelected != 0)
		{
			GUILayout.BeginVertical(styles.MissionList);
			
			GUILayout.Label(Localization.GetLocString("admin_missions_list"),styles.MissionSectionTitle);
			GUILayout.Space(10);
			
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true);
			
			foreach(Mission m in profile.MissionList)
			{
				// A mission is listed when its wantsLevel equals the chosen territory, or always
				// when all (-1) is chosen.
				if(m.wantsLevel == territorySelected || territorySelected == -1)
				{
					if(GUILayout.Button(m.missionTitle, (missionSelected == m)?styles.MissionListEntryActive:styles.MissionListEntry))
					{
						missionSelected = m;
						GUIInterface.SndClick();
					}
				}
			}
			
			GUILayout.EndScrollView();
			
			if(DebugManager.isEnabled || Application.isEditor)
			{
				if(GUILayout.Button("add Mission"))
				{
					profile.generateMission();
				}
			}
			
			GUILayout.EndVertical();
			
			if(missionSelected != null)
			{
				
				GUILayout.BeginVertical(styles.MissionDetails);
					GUILayout.Label(missionSelected.missionTitle,styles.MissionSectionTitle);
					GUILayout.Space(10);
					
					GUILayout.BeginVertical();
					//Description
					GUILayout.Label(missionSelected.missionDescription, styles.MissionDetailsContent);
					// The territory name comes from the mission's wantsLevel, e.g. wantsLevel 3
					// reads key territory3.
					GUILayout.Label(Localization.GetLocString("admin_missions_territory") + ": " + Localization.GetLocString("territory"+missionSelected.wantsLevel.ToString()), styles.MissionDetailsContent);
					
					GUILayout.Space(20);
					
					//select boat
					GUILayout.Label(Localization.GetLocString("admin_missions_txt_boats"),styles.MissionDetailsCaption);
					GUILayout.Space(10);
					GUILayout.BeginHorizontal();
					// Five fixed slots, 0 to 4, which index profile.boats and styles.texBoats, so
					// both need at least five entries.
					wnd_Boat(0);
					wnd_Boat(1);
					wnd_Boat(2);
					wnd_Boat(3);
					wnd_Boat(4);
					GUILayout.EndHorizontal();
					
					GUILayout.Space(20);
					
					//Main catchtype
					GUILayout.BeginHorizontal();
						//main
						GUILayout.BeginVertical();
						GUILayout.Label(Localization.GetLocString("admin_missions_fishmain"),styles.MissionDetailsCaption);
						GUILayout.Space(10);
						// catchWhat1 is shown as the main catch; catchWhat2 and catchWhat3 sit
						// side by side as the random catch.
						wnd_Fish(missionSelected.catchWhat1);
						GUILayout.EndVertical();
						
						GUILayout.Space(10);
						
						//Random catch
						GUILayout.BeginVertical();
						GUILayout.Label(Localization.GetLocString("admin_missions_fishrandom"),styles.MissionDetailsCaption);
						GUILayout.Space(10);
						GUILayout.BeginHorizontal();
							wnd_Fish(missionSelected.catchWhat2);
							wnd_Fish(missionSelected.catchWhat3);
						GUILayout.EndHorizontal();
						GUILayout.EndVertical();
					GUILayout.EndHorizontal();
					GUILayout.EndVertical();
					GUILayout.FlexibleSpace();
				
					GUILayout.Label(Localization.GetLocString("admin_missions_takeon"),styles.MissionDetailsCaption);
					GUILayout.Space(10);
					
					//play mission
					if(missionSelected.boatSelected != BoatModel.Undefined)
					{
						if(GUILayout.Button(Localization.GetLocString("admin_missions_btn_play"),styles.MissionPlayButton))
						{
							PlayMission();
						}
					}
					else
					{
						GUILayout.Label(Localization.GetLocString("admin_missions_noboat"),styles.MissionNoBoatText);
					}
					
					GUILayout.Space(4);
				GUILayout.EndVertical();
			}
		}
		
		GUILayout.EndHorizontal();
		GUILayout.Space(12);
		GUILayout.EndVertical();
	}

	
	/// <summary>
	/// The game state is reset before the checks, so a failed check still leaves it reset. A boat
	/// that fails checkBoatStatus, or a crew smaller than the boat needs, shows a message and
	/// returns without starting.
	/// </summary>
	private void PlayMission()
	{
		GUIInterface.SndClick();
		StateControl.Game_Reset();
		DebugConsole.Log("[STATE] Game_Start - did Game reset");
		
		//set boat and crewnumber
		int myCrew = profile.getNeedCrewNumber(missionSelected.boatSelected);
		if(profile.checkBoatStatus(missionSelected.boatSelected) == false)
		{
			StartCoroutine(AdminMessage.Show ("", Localization.GetLocString("msg_mission_boatnotready"),"",""));
			return;
		}
		if(profile.getCrewNumber() < myCrew)
		{
			
			StartCoroutine(AdminMessage.Show ("", string.Format(Localization.GetLocString("msg_mission_smallcrew"), profile.getNeedCrewNumber(missionSelected.boatSelected)),"",""));
			return;
		}
		else
		{
			// Extends the hire of the first myCrew members with hiredForDays above 0 by one day
			// each. Example: need 2 and hiredForDays [0,3,5,2] gives [0,4,6,2], and the loop stops
			// after index 2.
			int crewCounted = 0;
			for(int i = 0; i < profile.crew.Length; i++)
			{
				if(profile.crew[i].hiredForDays > 0)
				{
					profile.crew[i].hiredForDays ++;
					crewCounted ++;
				}
				if(crewCounted >= myCrew)break;
			}
		}
		
		// Progress starts at 0; the mission is stored both in the static StateControl field and on
		// its instance.
		missionSelected.currentAmount = 0;//reset mission amount
		StateControl.currentMission = missionSelected;
		StateControl.instance._currentMission = missionSelected;
		
		// Same minus-one mapping as in wnd_Boat: stored values 1 to 5 index boats 0 to 4.
		profile.boats[(int)missionSelected.boatSelected-1].missions ++;//count this boat is doing another mission
		StateControl.currentMissionBoat = profile.boats[(int)missionSelected.boatSelected-1];//set current mission boat
		// fishNames is indexed by catchWhat1 minus one, like texFish.
		StateControl.currentMissionFishName = Localization.fishNames[(int)StateControl.currentMission.catchWhat1-1];//set current mission fish name
		StateControl.currentMissionTargetAmount = StateControl.currentMission.targetAmount;
		
		StateControl.currentPlayerName = profile.name;
		
		// Crew counting and the game start come last, after every StateControl field is filled in.
		profile.addCrewMission(missionSelected.boatSelected);//count CrewMission
		
		//start game();
		StateControl.doGameStart();
	}
	
	/// <summary>
	/// Skips drawing while the object is inactive; otherwise applies the skin, depth and
	/// alpha-faded color before drawing the window.
	/// </summary>
	void OnGUI()
	{
		if (!gameObject.active)
			return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Integer division centers the window: on a 1920x1080 screen x is 460 and y is 240.
		position.x = Screen.width / 2 - 500;
		position.y = Screen.height / 2 - 300;
		
		GUI.Window(mywindowID, position, wnd_Admin, "", styleWindow);
	}
}
