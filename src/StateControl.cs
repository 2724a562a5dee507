using UnityEngine;
using System.Collections;

[AddComponentMenu("Fischkutter/State Control")]
public class StateControl : MonoBehaviour {
	public static EngineStartMode		Engine_StartMode;				// for starting the game in hyperspeed ;) for debugging
	public        EngineStartMode		_Engine_StartMode;				// for starting the game in hyperspeed ;) for debugging
	public static bool					Engine_Ready;					// turns on when Engine_Ini() is done -> localization and settings are ready
	public static GameState				Game_State;						// basic game state var to handle different situations needing different behaviours... like INGAME needs mouse lock status, while other states wont take care of this
	public static bool					Game_Running;					// turns on, when camera is up and level loaded and in the game (playerstates arent anymore mainmenu) and stops movement of stuff etc and turns off when returning to mainmenu or so
	public static bool					Game_Paused;					// handles pause act statements like showing pausemenu and so, shows cursor or such
	public static bool					Game_LevelReady;				// turns on when level is loaded and initialized to play in
	public        bool					_Game_Running;
	public        bool					_Game_Paused;
	public        bool					_Game_LevelReady;

	public static System.DateTime		Game_Time;

	public SoundLibrary	sounds;

	public static bool					Game_Successful;
	public static bool					Game_Ended;

	/// <summary>
	/// Holds the timeScale from just before the last physical pause. A second pause with no unpause
	/// in between stores 0 here, so calls are expected to alternate.
	/// </summary>
	private static float				savedTimeScale;					// since we have to set physics to nill, we have to remember the last timeScale value
	/// <summary>
	/// Tells Game_Exit whether timeScale is currently forced to 0 and has to be put back before it
	/// waits on the loading fade.
	/// </summary>
	private static bool					GamePausedPhysical;				// keeps in mind, if there is a "external" timescale 0 being used, so the engine wont switch from physical pause back to normal (when looking at tutorial or remember dialog

	public static bool					Debug_Enabled;					// turns on when debugging is active
	public        bool					_Debug_Enabled;
	public        bool					_Debug_Win;						// just for easy win
	public        Mission				Debug_Mission;					// mission used in debug mode
	public        AssetStore			assets;

	// singleton instance
	public static StateControl			instance;

	// general properties
	public static PlayerProfile			currentProfile;				// handles the game profile to be used
	public Mission						_currentMission;				// just for info, mission to be played
	public static Mission				currentMission;				// handles the missiondata to be played, active boat while ingame, summary of kind of fish etc
	public static CompanyBoat			currentMissionBoat;			// handles the boat to be used in the current mission 
	public static int					menuProfileSelected = -1;
	public static MissionType			currentMissionType = MissionType.nan;
	public static string				currentMissionFishName = "";
	public static int					currentMissionTargetAmount = 1;
	public static int[]					currentMissionCatchNumbers;
	public static string				currentPlayerName;				// basic info for getting the current playername
	public BoatModel					Debug_CreateBoat = BoatModel.Boat01_Small;	// only used for debugging..., the active player boat while ingame, gets editable with admin !!!


	public CameraControl				currentCamera;					// handles the camera to be used in the current state
	public Environment					currentEnvironment;				// handles the environment data used atm
	public PlayerBoat					currentPlayer;					// handles the boatdata to be used atm, maybe this is no use, because of the playerdata available. This gets needed if you want to swap boats and so on
	public LevelManager					currentLevel;					// handles the level data used atm, needed where?

	/// <summary>
	/// Pausing stores the current timeScale and sets it to 0. Unpausing writes the stored value
	/// back, so a scale of 0.5 before the pause is 0.5 again afterwards.
	/// </summary>
	public static void SetPaused(bool state){
		// set control for cursor, pause menu etc
		Game_Paused						= state;
		Screen.showCursor				= state;
		GUIInterface.SetBrickState("ingame_main", state);

		if(Game_Paused){
			savedTimeScale				= Time.timeScale;		// remembers time scale for physical pausing
			Time.timeScale				= 0f;
			GamePausedPhysical			= true;
			AudioListener.pause			= true;
		}else{
			Time.timeScale				= savedTimeScale;		// restores time scale for continuing physical operations
			GamePausedPhysical			= false;
			AudioListener.pause			= false;
		}
	}

	/// <summary>
	/// Pauses the game the same way as SetPaused(true), and always shows the cursor and the ingame
	/// menu.
	/// </summary>
	public static void SetIngameEnd(){
		// set control for cursor, pause menu etc
		Game_Paused						= true;
		Screen.showCursor				= true;
		GUIInterface.SetBrickState("ingame_main", true);

		if(Game_Paused){
			savedTimeScale				= Time.timeScale;		// remembers time scale for physical pausing
			Time.timeScale				= 0f;
			GamePausedPhysical			= true;
			AudioListener.pause			= true;
		}else{
			Time.timeScale				= savedTimeScale;		// restores time scale for continuing physical operations
			GamePausedPhysical			= false;
			AudioListener.pause			= false;
		}
	}

	/// <summary>
	/// Does nothing if the slot holds no existing profile, so currentProfile keeps its old value.
	/// The id has to be a valid index into PlayerProfiles.Profiles.
	/// </summary>
	public static void ActivateProfile(int id){
		if(PlayerProfiles.Profiles[id].existing){
			currentProfile				= PlayerProfiles.Profiles[id];
		}
	}

	public IEnumerator Engine_Ini(){															// its more organized to start a coroutine here than in the awake...		same with the startgame stuff
		// Checks once per frame, at the end of the frame, until all three managers report ready.
		// Nothing below may read settings, localization or profiles before then.
		while(SettingsManager.ready == false || Localization.ready == false || PlayerProfiles.ready == false){yield return new WaitForEndOfFrame();}		// wait for some instances that cant be started or are not finished in awake and start
		// The setting runs from 0 to 100 and the listener expects 0 to 1, so a setting of 75 gives
		// 0.75.
		AudioListener.volume			= SettingsManager.settings.volume_sound / 100f;		// sets the master volume ...do this better... mastervolume should be the engine volume
		if(DebugManager.isEnabled){
			GUIInterface.ShowBrick("debugconsole");
		}
		
		Engine_Ready					= true;													// so no double admin/startgame starts etc, it enables the settings/localization ready flag
		Game_State						= GameState.startingUp;
		Game_LevelReady					= false;
		Game_Running					= false;
		Game_Paused						= false;
		DebugConsole.Log("[STATE] Engine_Ini: Settings and Loc are ready!");

		switch(Engine_StartMode){															// engine start modes for development. there are 3 available, from loading scenes like when normally call the game or for testing the admin or the current open scene
			case EngineStartMode.Normal:
				DebugConsole.Log("[STATE] EngineStartMode: StartNormal");
				StartCoroutine(Menu_Start());
			break;
			case EngineStartMode.AdminMenu:													// starts the game without menu, but with admin,
				DebugConsole.Log("[STATE] EngineStartMode: StartGameMenu");
				// Makes sure slot 0 holds a profile so ActivateProfile(0) sets currentProfile.
				// Game_Start reads currentProfile.name and would fail on a null profile.
				if(!PlayerProfiles.Profiles[0].existing){
					PlayerProfiles.Profiles[0]	= new PlayerProfile("DebugPlayer");
				}
				ActivateProfile(0);															// activates the first debug profile or makes one, if the settingsmanager doesnt find one
				GUIInterface.Admin_Show(true);												// shows the administrative gui just for debug purpose, so you can start editing stuff
				GUIInterface.HideBrick("fader");
				Game_State		= GameState.adminMenu;
				break;
			// Leaves Game_State at startingUp and starts nothing, so the open scene runs on its
			// own.
			case EngineStartMode.CurrentSceneDebug:
				DebugConsole.Log("[STATE] EngineStartMode: StartCurrentScene");
				GUIInterface.HideBrick("fader");
				break;
			case EngineStartMode.CurrentSceneGame:
				DebugConsole.Log("[STATE] EngineStartMode: CurrentSceneGame");					// hurry to start what is in the scene
				if(!PlayerProfiles.Profiles[0].existing){
					PlayerProfiles.Profiles[0]	= new PlayerProfile("DebugPlayer");
				}
				ActivateProfile(0);
				StartCoroutine(Game_Start(GameMode.ModeDebug));									// starts current scene in debug mode
				break;
			default:
				break;
		}
	}

	public static IEnumerator Engine_Exit(){													// this shouldnt happen in webplayer, it would crash Unity
		GUIInterface.ShowBrick("fader");
		// Checks the fader twice a second and goes on only once it is fully opaque. Profiles are
		// saved after the screen is black.
		while(GUIInterface.GetBrick("fader").alpha < 1.0f){yield return new WaitForSeconds(0.5f);}

		PlayerProfiles.doSaveProfiles();														// save profiles before leaving
		if(!Application.isEditor){
			Application.Quit();
		}else{
			DebugConsole.Log("[STATE] editor cant be quit");
		}
	}

	public static IEnumerator Menu_Start(){														// starts mainmenu in fullscreen
		// Only startingUp and adminMenu switch to the main menu. The fader is hidden only on
		// startup, and an ingame call changes nothing.
		switch(Game_State){
			case GameState.startingUp:															// only called on startup, hides loading screen to start mainmenu again
				GUIInterface.MainMenu_Show();
				GUIInterface.HideBrick("fader");
				Game_State	= GameState.mainMenu;
				break;
			case GameState.adminMenu:
				GUIInterface.MainMenu_Show();
				Game_State	= GameState.mainMenu;
				break;
			case GameState.inGame:
				break;
			default:
				break;
		}
		yield break;
	}

	public static IEnumerator Admin_Start(bool fromMission){									// called for admin start or before game starts
		Admin.toolbarSelected = 0;
		GUIInterface.Admin_Show(true);
		Game_State = GameState.adminMenu;

		// calculate and store company business results
		if(fromMission && Game_Ended){															// its the first call after mission was played
			// business calulation
			currentProfile.boats[(int)currentMission.boatSelected - 1].ready	= currentMissionBoat.ready;
			// Game_Lost and Game_Won store 1 - boatDamage on the mission boat, and this turns it
			// back. A boatDamage of 0.3 gives 0.7 on the mission boat and 0.3 here.
			currentProfile.boats[(int)currentMission.boatSelected - 1].damage	= 1f - currentMissionBoat.damage;

			if(Game_Successful){
				currentProfile.company.missionsSuccessful++;							// increase successful mission counter

				// store fish count of successful mission
				currentProfile.company.fishCaught[(int)currentMission.catchWhat1 - 1]	+= currentMissionCatchNumbers[0];					// store fish caught in play range
				currentProfile.company.fishCaught[(int)currentMission.catchWhat2 - 1]	+= currentMissionCatchNumbers[1];					// second type is empty ... theres no such thing as other mission types left!
				currentProfile.company.fishCaught[(int)currentMission.catchWhat3 - 1]	+= currentMissionCatchNumbers[2];					// third type is empty ... theres no such thing as other mission types left!

				float[] fishEarnings	= new float[3];								// sum up income of the tubs combined to one
				// Earnings are the count times the current market price. For example, 40 fish at
				// 2.5 each earn 100.
				fishEarnings[0]			= currentMissionCatchNumbers[0] * currentProfile.company.fishMarketCurrent[(int)currentMission.catchWhat1 - 1];
				fishEarnings[1]			= currentMissionCatchNumbers[1] * currentProfile.company.fishMarketCurrent[(int)currentMission.catchWhat2 - 1];	// also called scrap income
				fishEarnings[2]			= currentMissionCatchNumbers[2] * currentProfile.company.fishMarketCurrent[(int)currentMission.catchWhat3 - 1];

				// Names and earnings are read from currentMission here, before the mission is
				// removed and destroyed below.
				string[] fishNames		= new string[3];							// store fish names for business AND tub display
				fishNames[0]			= Localization.GetLocString(currentMission.catchWhat1.ToString());
				fishNames[1]			= Localization.GetLocString(currentMission.catchWhat2.ToString());
				fishNames[2]			= Localization.GetLocString(currentMission.catchWhat3.ToString());

				float resultItemCount	= currentMissionCatchNumbers[0] + currentMissionCatchNumbers[1] + currentMissionCatchNumbers[2];		// total item count of all tubs -> used for kgs to be displayed

				// remove mission
				currentProfile.MissionList.Remove(currentMission);			// remove mission
				// After this, currentMission refers to a destroyed object. Nothing below reads
				// mission fields, only the arrays filled above.
				DestroyImmediate(currentMission);							// destroy mission instance
				DebugConsole.Log("Mission Removed after Game");

				// display result message
				// message "Excellent fishing"
				string message1				= Localization.GetLocString("msg_mission_income_good");

				// message "short statistics about success
				string message2;
				message2					= Localization.GetLocString("msg_mission_results");
				// The localized text is expected to use placeholders {0} to {10}: name, count and
				// value for each of the three tubs, then the total count and the total value.
				message2					= string.Format(message2, 
				                                                 fishNames[0], currentMissionCatchNumbers[0], Localization.GetCurrency(fishEarnings[0]), 
				                                                 fishNames[1], currentMissionCatchNumbers[1], Localization.GetCurrency(fishEarnings[1]),
				                                                 fishNames[2], currentMissionCatchNumbers[2], Localization.GetCurrency(fishEarnings[2]),
				                                                 resultItemCount, Localization.GetCurrency(fishEarnings[0] + fishEarnings[1] + fishEarnings[2]));	// enter price of each catergoy and do +=
				StateControl.instance.StartCoroutine(AdminMessage.Show(message1, message2, "", ""));
				
				// increase money
				currentProfile.company.money		+= fishEarnings[0] + fishEarnings[1] + fishEarnings[2];					// if theres time do callback and increase 100 to 10000 for suspense
				currentProfile.company.moneyMade	+= fishEarnings[0] + fishEarnings[1] + fishEarnings[2];
				
				// Territories grow by one per successful mission and stop at 12.
				if(currentProfile.territories < 12){															// expand operation area on successful operation
					GUIMessages.Message_Display( Localization.GetLocString("msg_missions_territory_add"));
					currentProfile.territories++;																// add one territory for further operations 
				}
				// The integer Random.Range excludes the upper bound, so this gives 1 or 2
				// missions.
				currentProfile.generateMissions(Random.Range(1, 3));									// chance 1 to 2 missions to appear
				GUIMessages.Message_Display( Localization.GetLocString("msg_missions_added"));											// generates new missions
			}else{															// if failed..., notify company
				currentProfile.company.missionsFailed++;								// failed
			}
		}
		yield break;
	}

	public static IEnumerator Admin_Exit(GameState target){									// called for admin exit and game state goal
		if(target != GameState.mainMenu){
			GUIInterface.ShowBrick("loading");
			// Polls twice a second while the loading brick reports true. Returning to the main
			// menu skips the loading screen.
			while(GUIInterface.GetBrickAlpha("loading")){yield return new WaitForSeconds(0.5f);}
		}

		PlayerProfiles.doSaveProfiles();														// save profiles when leaving the admin
		GUIInterface.Admin_Hide();
		if(target == GameState.mainMenu){
			StateControl.instance.StartCoroutine(Menu_Start());
		}
	}


	public static void doGameStart(){
		instance.StartCoroutine(Game_Start(GameMode.ModeNormal));
	}

	/// <summary>
	/// Puts the static boat, mission and fish state back to its starting values and reloads the
	/// fish options from the settings. It also clears currentMission, so a mission has to be set
	/// again after this.
	/// </summary>
	public static void Game_Reset(){
		PlayerBoat.boatDamage					= 0;
		PlayerBoat.boatSunk						= false;
		PlayerBoat.boatStuck					= false;
		PlayerBoat.boatDeadlocked				= false;
		PlayerBoat.boatLocked					= false;
		PlayerBoat.boatStuckTimer				= 0;
		PlayerBoat.boatDamagedEquipment			= false;
		PlayerBoat.missionAreaLeft				= false;
		PlayerBoat.CatchersCapacity				= 1;
		PlayerBoat.CatchersFilled				= 0;

		if(currentMission != null){
			currentMission.currentAmount		= 0;
		}
		currentMission							= null;
		PlayerBoat.equipmentControlActive		= false;
		LevelManager.allowCreateSwarms			= false;

		FishSwarm.showFishInWater				= SettingsManager.settings.showFishInWater;
		FishSwarm.maxFishCount					= (int)SettingsManager.settings.fishAmount;
		FishSwarm.killAnimations				= !SettingsManager.settings.animatedFish;
		FishSwarm.fishVisibleCount				= 0;
	}

	/// <summary>
	/// Only ModeNormal loads a scene. Other modes play the scene that is already open and only wait
	/// for its LevelManager.
	/// </summary>
	public static IEnumerator Game_Start(GameMode mode){
		DebugConsole.Log("[STATE] Game_Start");

		if(!Application.isEditor){
			Screen.showCursor						= false;												// yay! ...deactivate cursor!  wait.. the editor is screwed up, the cursor wont show after goaway from playing and coming back, but community gets no lock.... unity4 GREAT
		}
		GUIInterface.ShowBrick("loading");
		while(GUIInterface.GetBrickAlpha("loading")){yield return new WaitForSeconds(0.5f);}
		GUIInterface.HideBrick("fader");
		if(Game_State == GameState.adminMenu){
			GUIInterface.Admin_Hide();
		}

		DebugConsole.Log("[STATE] Game_Start - setting active mission");
		// In debug mode the inspector mission replaces any mission that was set. A
		// Debug_CreateBoat of 0 keeps the mission's own boat.
		if(Debug_Enabled){
			DebugConsole.Log("[STATE] debug active");
			if(instance.Debug_Mission != null){
				DebugConsole.Log("[STATE] debug mission found");
				currentMission			= instance.Debug_Mission;
				if(instance.Debug_CreateBoat != 0){
					currentMission.boatSelected	= instance.Debug_CreateBoat;
				}
			}else{
				DebugConsole.LogError("[STATE] debug mission not found");
			}
		}else{
			if(currentMission == null){
				DebugConsole.LogError("[STATE] empty mission");
			}else{
				DebugConsole.Log("[STATE] mission found and properly set");
			}
		}

		currentPlayerName		= currentProfile.name;
		currentMissionType		= currentMission.missionType;
		currentMissionCatchNumbers	= new int[3];
		
		int levelID				= 0;
		if(mode == GameMode.ModeNormal){
			// Scene index is wantsLevel + 1, so wantsLevel 3 loads scene 4. A wantsLevel of 0
			// means a random level: Range(1, 12) gives 1 to 11, so the scene is 2 to 12.
			levelID				= currentMission.wantsLevel + 1;
			if(currentMission.wantsLevel == 0){
				levelID			= Random.Range(1, 12) + 1;		// we start random levels with 1 at start
			}
			
			DebugConsole.Log("[STATE] Game_Start - loading level " + levelID);
			Application.LoadLevel(levelID);
		}
		
		// currentLevel is set from outside this class once the level's manager exists. This checks
		// once a frame until then.
		while(StateControl.instance.currentLevel == null){yield return 1;}			// hmm, waits for awake in levelmanager, i dont like it.... wtf
		GUIInterface.speaker	= StateControl.instance.currentLevel.Camera.gameObject.audio;
		DebugConsole.Log("[STATE] Game_Start - level loaded");

		DebugConsole.Log("[STATE] Game_Start - initializing level");
		StateControl.instance.StartCoroutine(	StateControl.instance.currentLevel.Initialize());		// needs yield in little different way in c# (null/1)
		
		// Goes on only after the level's Initialize coroutine, started above, reports ready.
		while(StateControl.instance.currentLevel.isReady == false){yield return 1;}						// wait for it... not "yield return null;" because it has to wait for startscene for instance
		DebugConsole.Log("[STATE] Game_Start - level ready");
		// These three flags are set together only once the level is ready. Game_Update runs only
		// while Game_Running is true.
		Game_LevelReady			= true;
		Game_State				= GameState.inGame;
		Game_Running			= true;

		GUIMessages.Message_Display( Localization.GetLocString("msg_mission_start"));
		GUIInterface.HideBrick("loading");
		while(GUIInterface.GetBrickAlpha("loading")){yield return new WaitForSeconds(0.5f);}
		Screen.showCursor			= true;												// show for updating
		GUIInterface.ShowBrick("hud_mission");
		
		StateControl.instance.StartCoroutine(Game_Update());		// start updating during the mission

	}

	public static IEnumerator Game_Update(){
		// Runs once per frame. Game_Lost and Game_Won clear Game_Running, and the branches below
		// also leave directly so they cannot start a second end coroutine.
		while(Game_Running){												// stops when paused or failed or finished
			// Checked outside the pause block, so the menu key can also unpause.
			if(InputInterface.get_control_down(ControlKey.systemMenu)){							// opens ingame menu toogle
				SetPaused(!Game_Paused);
			}
			
			if (!Game_Paused){													// blocks all input, to not effect things in background
				if(InputInterface.get_control_down(ControlKey.hudSwitchMap)){					// HUD controls
					GUIInterface.HUD_Toggle_Map();
				}
				if(InputInterface.get_control_down(ControlKey.hudShowMissionInfo)){				// GUIInterface.GetBrickState("hud_mission")
					GUIInterface.HUD_Toggle_Mission();
				}
				if(InputInterface.get_control_down(ControlKey.hudShowBigMap)){						// GUIInterface.GetBrickState("hud_bigmap")
					GUIInterface.HUD_Toggle_BigMap();
				}
				if(InputInterface.get_control_down(ControlKey.hudSwitch3dMarker)){				// GUIInterface.GetBrickState("hud_stats")
					LevelManager.SwitchMarkerMode();
				}
				
				if(InputInterface.get_control_down(ControlKey.camOutside)){							// Camera Controls
					instance.currentCamera.SetStateWithMessage(CameraState.game_outside);
				}
				if(InputInterface.get_control_down(ControlKey.camCockpit)){							// CameraState.game_cockpit
					instance.currentCamera.SetStateWithMessage(CameraState.game_cockpit);
				}
				if(InputInterface.get_control_down(ControlKey.camEgo)){
					instance.currentCamera.SetStateWithMessage(CameraState.game_ego);
				}
				if(InputInterface.get_control_down(ControlKey.camFollow)){
					instance.currentCamera.SetStateWithMessage(CameraState.game_follow);
				}
				if(InputInterface.get_control_down(ControlKey.camTop)){
					instance.currentCamera.SetStateWithMessage(CameraState.game_top);
				}
				if(InputInterface.get_control_down(ControlKey.camBack)){
					instance.currentCamera.SetStateWithMessage(CameraState.game_back);
				}
				
				if(instance.currentPlayer != null){													// controls the stuff that requires a loaded player
					if(	InputInterface.get_control_down(ControlKey.actionLightBack)){				// Light
						instance.currentPlayer.StartCoroutine(instance.currentPlayer.SwitchLightsBack());				// begin to play with the lights	
					}
					if(InputInterface.get_control_down(ControlKey.actionLightFront)){
						instance.currentPlayer.StartCoroutine(instance.currentPlayer.SwitchLightsFront());
					}
					if(InputInterface.get_control_down(ControlKey.actionLightFog)){
						instance.currentPlayer.StartCoroutine(instance.currentPlayer.SwitchLightsFog());
					}

					if(InputInterface.get_control_down(ControlKey.actionStoreDoors)){				// Doors
						instance.currentPlayer.StartCoroutine(instance.currentPlayer.SwitchHangarDoors());
					}

					if(InputInterface.get_control_down(ControlKey.actionPivotarmsLeft)){
						instance.currentPlayer.SetManualControl(PlayerBoat.left);
					}
					if(InputInterface.get_control_down(ControlKey.actionPivotarmsRight)){
						instance.currentPlayer.SetManualControl(PlayerBoat.right);
					}

					if(InputInterface.get_control_down(ControlKey.actionHorn)){
						instance.currentPlayer.StartCoroutine(instance.currentPlayer.doHorn());
					}

					// boat state handling
					if(PlayerBoat.boatSunk){
						MenuIngameEnd.SetEnd(FailMode.sunk, false);							// set description about fail
						instance.StartCoroutine(Game_Lost());
						yield break;														// needs to stop itself
					}
					if(PlayerBoat.missionAreaLeft){
						MenuIngameEnd.SetEnd(FailMode.leftArea, false);
						instance.StartCoroutine(Game_Lost());
						yield break;
					}
					if(PlayerBoat.boatDeadlocked){
						MenuIngameEnd.SetEnd(FailMode.stuck, false);
						instance.StartCoroutine(Game_Lost());
						yield break;
					}
					if(PlayerBoat.boatDamagedEquipment){
						MenuIngameEnd.SetEnd(FailMode.damagedEquipment, false);
						instance.StartCoroutine(Game_Lost());
						yield break;
					}
				}

				// control win condition fulfilled
				if(currentMission.currentAmount >= currentMission.targetAmount){					// call Game_Won
					instance.StartCoroutine(Game_Won());
					yield break;														// needs to stop itself
				}else{
					if(instance._Debug_Win){
						instance.StartCoroutine(Game_Won());
						yield break;
					}
				}

				// Inside the editor the cursor always stays visible.
				Screen.showCursor		= GUIInterface.GetBrickState("hud_mission") || Application.isEditor;			// shows mouse if map is open..., and space is clicked for rotating around boat and camera state free or there is an open form
			}
			
			yield return 1;
		}
	}

	public static IEnumerator Game_Timer(){									// counts down the mission time
		// Ticks once per second. WaitForSeconds uses scaled time, so a physical pause, with
		// timeScale at 0, stops the countdown.
		while(Game_Running && currentMission.timeLeft > 0){
			currentMission.timeLeft--;
			yield return new WaitForSeconds(1);
		}
		// run out of time? -> lets calc whats going to happen!!	FailMode.time
		MenuIngameEnd.SetEnd(FailMode.time, false);					// no crash but not supported here... lighting doesnt turn back on or something
		instance.StartCoroutine(Game_Lost());
	}

	public static IEnumerator Game_Lost(){
		LevelManager.instance.Camera.SetState(CameraState.game_cutscene);
		// Sets the flags directly instead of calling SetPaused, so timeScale stays as it is and
		// the cutscene keeps moving.
		Game_Paused				= true;
		Game_Running			= false;
		Game_Successful			= false;
		Game_Ended				= true;

		currentMissionBoat.damage	= 1.0f - PlayerBoat.boatDamage;				// ..over come! :D
		if(PlayerBoat.boatSunk){
			currentMissionBoat.ready	= BoatAvailability.sunken;
			currentProfile.company.missionsShipsSunken++;							// but lets count the ship result seperated from the rest...  it looks better in the ratings
			
			if(PlayerBoat.boatSunk){											// show description message in gui
				// A sunk boat waits 8 more seconds, so the end screen shows after 10 seconds
				// instead of 2.
				yield return new WaitForSeconds(8);						// after the 8 seconds, the status messages get switched
			}
		}

		yield return new WaitForSeconds(2);

		GUIInterface.ShowBrick("ingame_end");					// show end screen which fades black and shows the final screen
		Screen.showCursor		= true;
	}

	public static IEnumerator Game_Won(){
		// Game_Update has already stopped, but the flags stay unchanged for these 2 seconds. The
		// end screen shows after 4 seconds in all.
		yield return new WaitForSeconds(2);

		MenuIngameEnd.SetEnd(FailMode.none, true);				// signal game was winned

		LevelManager.instance.Camera.SetState(CameraState.game_cutscene);
		Game_Paused				= true;
		Game_Running			= false;
		Game_Successful			= true;
		Game_Ended				= true;
		
		currentMissionBoat.damage	= 1.0f - PlayerBoat.boatDamage;						// let the boat get old...   if it sinks it gets out of service.. thats really not nice for them....

		yield return new WaitForSeconds(2);

		GUIInterface.ShowBrick("ingame_end");					// show end screen which fades black and shows the final screen
		Screen.showCursor		= true;
	}

	public static IEnumerator Game_Exit(){
		DebugConsole.Log("[STATE] Game_Exit");
		Game_Paused				= true;
		// Has to come before the fade wait below. WaitForSeconds never finishes while timeScale is
		// 0.
		if(GamePausedPhysical){
			Time.timeScale		= savedTimeScale;
			GamePausedPhysical	= false;
			AudioListener.pause	= false;
		}
		if(!Application.isEditor){
			Screen.showCursor	= false;										// hide when leaving the game			same at start of game_start
		}
		GUIInterface.ShowBrick("loading");
		while(GUIInterface.GetBrick("loading").alpha < 1.0f){yield return new WaitForSeconds(0.5f);}

		Game_Running			= false;
		Game_LevelReady			= false;
		Game_Paused				= false;

		if(GUIInterface.GetBrickState("ingame_exitmission")){
			GUIInterface.HideBrick("ingame_exitmission");		// called when exiting via menu
		}

		GUIInterface.HUD_Hide_All();
		GUIInterface.HideBrick("ingame_end");					// called after a game, when finished successful and pressing continue

		// Scene index 1 is the scene that admin starts in after a mission. Admin_Start(true) then
		// books the results using Game_Ended and Game_Successful.
		Application.LoadLevel(1);
		GUIInterface.HideBrick("loading");
		StateControl.instance.StartCoroutine(Admin_Start(true));		// starts admin again after a mission is played		->		hides the hud
	}


	// unity functions

	void Update () {
		// Copies the inspector values into the statics and the statics back out every frame.
		// Editing the _Game_* fields in the inspector has no effect because they are overwritten.
		Engine_StartMode	= _Engine_StartMode;
		Debug_Enabled		= _Debug_Enabled;
		_Game_Running		= Game_Running;
		_Game_Paused		= Game_Paused;
		_Game_LevelReady	= Game_LevelReady;

		if(!Engine_Ready){															// if the things below are not done, wait
			return;
		}
	}

	void Start () {
		// Start runs before the first Update, so the start mode is copied here so that Engine_Ini
		// sees the inspector value.
		Engine_StartMode				= _Engine_StartMode;
		DebugConsole.Log("[STATE] Engine ini, mode " + Engine_StartMode);			// so something gets executed and a coroutine gets started
		StartCoroutine(Engine_Ini());
	}
	
	void Awake(){
		// The first instance survives scene loads. Any copy that arrives with a later scene
		// destroys itself before it can replace the statics or start Engine_Ini again.
		if(instance != null){														// set single instances, otherwise they'would copy onto ever scene again!
			DestroyImmediate(gameObject);											// and sound listener might crash...  but it offers a two layer state machine -> there is one in the states and another one for the gui states
			return;
		}
		
		instance		= this;

		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(this);

		Game_LevelReady	= false;
		Game_Paused		= false;
		Game_Running	= false;
	}
}
