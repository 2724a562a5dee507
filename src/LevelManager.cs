using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Serialization;

/// <summary>
/// LevelManager class.
/// <para>Controls all level mainly based events (but no weather and related)</para>
/// </summary>
[AddComponentMenu("Fischkutter/Level Manager")]
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// This is set in Awake, so the last LevelManager to wake wins.
	/// </summary>
	public static LevelManager instance;
	public static SoundLibrary sounds;

	public bool isReady;

	public int thisLevel;

	
	public CameraControl Camera;
	public GUICamControl GUICamera;
	public GameObject GUIMap;
	public GameObject GUIMapAll;
	public GUIMapMarker GUIMapAllPlayer;

	public Environment Environment;
	public PlayerBoat Player;

	public GameObject MissionObjects;
	private GameObject objectMarker;
	private GameObject objectFishes;

	public GameObject Ocean; // necessarry Ocean script for Level, using ObjectOfOcean
	public OceanGraphics OceanSurface; // Script for OceanSurface
	public static float OceanWaterY; // Height of the water surface

	public GameObject LevelObjects; // visual and collidable part of Level with Terrain, WaterSurface and other objects


   	// The Terrain used by Level
	public Terrain Terrain;
	/// <summary>
	/// Valid movement area (warning area if out of)
	/// </summary>
	public BoxCollider MapBounds;
	/// <summary>
	/// AbsoluteMapBounds (fail if out
	/// </summary>
	public BoxCollider MapMoveBounds;
	public Bounds movementWarningBounds;
	public Bounds movementFailtBounds;

	public GameObject Birds; // a birds swarm (AnimalSwarm), will be removed after some time
	public static bool allowCreateSwarms = false;

	private Trap[] fishTraps;
    private Transform[] markerPlayerStart;   // spawnpoints for player in sorted list
    private List<SpawnMarker> trapsLarge, trapsSmall;


	// #################################################################################################### markers
	public static LevelMarkerMode markerMode= LevelMarkerMode.showMissionOnly;

	// does the go is child of current LevelManager?
	public static bool isParent(GameObject go){
		if (instance == null){
			DebugConsole.LogError("[LevelManager] no instance in scene. Add a GameObject with a component 'LevelManager' attached");
			return false;
		}
		// Only direct children count, not deeper descendants.
		return (go.transform.parent == instance.transform);
	}

	
	// Button Click
	public static void SwitchMarkerMode(){
		GUIInterface.SndInput();

		if (markerMode == LevelMarkerMode.noLevelMarkers){
			markerMode = LevelMarkerMode.showMissionOnly;
		}else if (markerMode == LevelMarkerMode.showMissionOnly){
			markerMode = LevelMarkerMode.showAllMarkers;
		}else{
			markerMode = LevelMarkerMode.noLevelMarkers;
		}
	}
	

	/// <summary>
	/// This must run after Initialize has set movementWarningBounds, because player markers outside
	/// it are dropped. Inactive children are included. If no player marker lies inside, the spawn
	/// pick in Initialize throws.
	/// </summary>
	public void CollectMarkers ()
	{
        // create temp list
        List<Transform> transPlayerMarker= new List<Transform>();
		trapsLarge = new List<SpawnMarker>();
		trapsSmall = new List<SpawnMarker>();


        // collect all SpawnMarkers from child of Level MapObjects
        Component[] spawnMarker = MissionObjects.GetComponentsInChildren(typeof(SpawnMarker), true);

        // from spawnMarker get spawnType and move transform of transform list
        // load all markerTrapsLarge to large wait list and markerTrapsSmall to small waitlist
        foreach (SpawnMarker marker in spawnMarker)
        {
            switch (marker.markertype)
            {
                case SpawnType.PlayerBoat:
				// Warning bounds are 85% of the fail bounds, so a boat never starts at the map
				// edge.
				if (movementWarningBounds.Contains(marker.transform.position))
                	transPlayerMarker.Add(marker.transform);
                    break;
                case SpawnType.FishTrapSmall:
                    trapsSmall.Add(marker);
					break;
                case SpawnType.FishTrapLarge:
                    trapsLarge.Add(marker);
					break;
            }
        }

        // safe previous gathered spawnMarker in separated Marker arrays
        markerPlayerStart = transPlayerMarker.ToArray();
	}

	// #################################################################################################### create traps
	/// <summary>
	/// Spawns traps on fair water
	/// </summary>
	/// <remarks>
	/// this method works only to setup traps for a fishTraps mission. 
	/// It allow 1 Marker with a couple of positions to serve as a center. Choose one of each 
	/// type (small, large).
	/// For 'small' Traps we use some center point as corners of an square on which all traps 
	/// are spawn and later on in level gameplay the user can fill up this space over time 
	/// with the same amount of Traps from stock.
	/// For 'large' Traps we have made some trail of trapposition and spawn all in order of 
	/// placement of Markers in TransformList.
	/// </remarks>
	private void createTrapsInLevel ()
	{
		// Only collectTraps missions place traps. The spawn markers are destroyed below in every
		// case.
		if (StateControl.currentMission.missionType == MissionType.collectTraps)
		{
            // setup traps in a 3x3 matrix or custom array
            // (center,center) spawn base for small traps
			if (StateControl.currentMission.missionSubType == EquipmentType.smallTraps)
			{
				// use only one set of 9 waypoints as a spawn location
				SpawnMarker traps = trapsSmall[Random.Range(0, trapsSmall.Count)];
				// After this the GUI marker hangs below GUIMap rather than the spawn marker
				// hierarchy, which is destroyed at the end of this method. Random.Range with int
				// arguments excludes the maximum, so the index stays within the list.
				traps.GUIMarker.transform.parent = GUIMap.transform;
				traps.GUIMarker.transform.position = new Vector3(traps.GUIMarker.transform.position.x, 1f, traps.GUIMarker.transform.position.z);

                // create a new waypoint transform
                Vector3[] trapWaypoints = new Vector3[traps.transform.childCount];
                
				// Each child transform of the chosen marker becomes one trap.
				for (int i = 0; i < traps.transform.childCount; i++)
                {
                    trapWaypoints[i] = traps.transform.GetChild(i).position;
					// Small traps are snapped to the water height. Large traps below keep their
					// waypoint height.
					trapWaypoints[i].y = LevelManager.OceanWaterY;
				}
                
				// create list of Traps
                List<Trap> _traps = new List<Trap>();

                // create the traps at waypoints
				foreach(Vector3 wp in trapWaypoints)
					_traps.Add (EquipmentControl.createTrapSmall(wp, EquipControlState.owned));

                // and save them to fishTraps 
				fishTraps = _traps.ToArray(); 
                // and send to mission
				StateControl.currentMission.targetAmount= fishTraps.Length; 
				// The mission target equals the number of traps spawned, that is, the child count
				// of the chosen marker.
				StateControl.currentMissionTargetAmount= fishTraps.Length;
            }
            // (center,center,center,center) spawn for large traps as thick fishplace
            else if (StateControl.currentMission.missionSubType == EquipmentType.largeTraps)
			{
				// use only one trapspawn marker with several waypoints as spawn location
                SpawnMarker trapLocation = this.trapsLarge[Random.Range(0, trapsLarge.Count)];
                trapLocation.GUIMarker.transform.parent = GUIMap.transform;
                trapLocation.GUIMarker.transform.position = new Vector3(trapLocation.GUIMarker.transform.position.x, 1f, trapLocation.GUIMarker.transform.position.z);

                // create a new waypoint transform
                Vector3[] trapWaypoints = new Vector3[trapLocation.transform.childCount];
				for (int i = 0; i < trapLocation.transform.childCount; i++)
                {
					trapWaypoints[i] = trapLocation.transform.GetChild(i).position;
				}
				
				// create list of Traps
                List<Trap> _traps = new List<Trap>();

                // create the traps at waypoints
				foreach(Vector3 wp in trapWaypoints)
					_traps.Add (EquipmentControl.createTrapLarge(wp, EquipControlState.owned));

                // and save them to fishTraps
				fishTraps = _traps.ToArray(); 
                // and send to mission
				StateControl.currentMission.targetAmount= fishTraps.Length; 
				StateControl.currentMissionTargetAmount= fishTraps.Length;
            }
		}
		
		// remove the spawn containers from scene
		foreach(SpawnMarker trapMarker in trapsLarge)
			UnityEngine.Object.DestroyImmediate(trapMarker.gameObject);
		
		foreach(SpawnMarker trapMarker in trapsSmall)
			UnityEngine.Object.DestroyImmediate(trapMarker.gameObject);
		
		// The lists are nulled, so this method works only once per CollectMarkers call.
		trapsLarge= null;
		trapsSmall= null;
	}

	// initialize this level
	public IEnumerator Initialize()
	{
		// create movement area bounds
		MapBounds.isTrigger = true;
		// The collider is sized from its transform scale. For MapMoveBounds, bounds are read
		// before deactivation, because an inactive collider reports empty bounds.
		MapBounds.size = MapBounds.gameObject.transform.localScale;
		MapBounds.gameObject.active = false;
		
		MapMoveBounds.isTrigger = true;
		MapMoveBounds.size = MapMoveBounds.gameObject.transform.localScale;
		movementFailtBounds = MapMoveBounds.bounds;
		MapMoveBounds.gameObject.active = false;


		#region oceanadaption
		// Only the size changes; the centre stays that of MapMoveBounds. Levels 1 and 11 mix
		// MapMoveBounds x with MapBounds z, level 7 uses MapMoveBounds for both, and all others
		// use MapBounds. The height is always 200.
		if (thisLevel == 1 || thisLevel == 7 || thisLevel == 11)
		{
			if (thisLevel != 7)
			{
				movementFailtBounds.size = new Vector3(MapMoveBounds.size.x, 200, MapBounds.size.z);
			}
			else
			{ // HYPERBOREAI
				movementFailtBounds.size = new Vector3(MapMoveBounds.size.x, 200, MapMoveBounds.size.z);
			}
		}
		else
		{
			movementFailtBounds.size = new Vector3(MapBounds.size.x, 200, MapBounds.size.z);
		}
			
		// create movement area bounds
		MapMoveBounds.size = movementFailtBounds.size;

		movementWarningBounds = movementFailtBounds;
		// This keeps the same centre. For example, a fail box 1000 wide gives a warning box 850
		// wide.
		movementWarningBounds.size *= 0.85f;

		// This must be set before the ocean section picks an OceanSound from it.
		LevelManager.sounds = StateControl.instance.sounds;
		#endregion
		
		#region ocean
		if (Ocean != null)
		{
			OceanSurface = (OceanGraphics)Ocean.GetComponentInChildren(typeof(OceanGraphics));
			
			// Feature: Waves above "bounds" -> a bit higher Wave size (20%)
			Vector3 scale = OceanSurface.transform.localScale;
			// The surface grows 20% in x and z, so a scale of 100 becomes 120. y is unchanged.
			OceanSurface.transform.localScale = new Vector3(scale.x * (1f + 0.2f),	
			                                                scale.y,	
			                                                scale.z * (1f + 0.2f));
			
			// Feature: Starts wetness detection outside of "bounds" -> a bit higher wetness detection shape (20%)
			GameObject waterCol = Ocean.transform.FindChild("WaterCollider").gameObject;
			BoxCollider DetectionCollider = (BoxCollider)waterCol.collider;
			DetectionCollider.size = new Vector3( DetectionCollider.size.x * (1f + 0.2f),	
			                                                   DetectionCollider.size.y,	
			                                                   DetectionCollider.size.z * (1f + 0.2f));
			
			// This must be set before createTrapsInLevel and the map height below, which both read
			// OceanWaterY.
			LevelManager.OceanWaterY = OceanSurface.transform.position.y;
			
			// Feature: OceanSound
			GameObject OceanSound = (GameObject)GameObject.Instantiate(LevelManager.sounds.OceanSound[Random.Range(0, LevelManager.sounds.OceanSound.Length)]);
			OceanSound.transform.parent = Camera.gameObject.transform;
			OceanSound.transform.localPosition = Vector3.zero;
			
			// Start Ocean after all other items were set
			OceanSurface.Initialize();
		}
		
		LevelManager.allowCreateSwarms = true;
		
		// The children "markers" and "fishes" must exist, otherwise .gameObject throws.
		objectMarker = MissionObjects.transform.FindChild("markers").gameObject;
		objectFishes = MissionObjects.transform.FindChild("fishes").gameObject;
		#endregion
		
		CollectMarkers();
		#region map
		
		if (Terrain != null)
		{
			// The distances shrink with viewDistance. For example, a value of 2 gives a basemap
			// distance of 500 and a far clip of 1250. A value of 0 makes these float distances
			// infinite.
			Terrain.basemapDistance = 1000f * (1f/(int)SettingsManager.settings.viewDistance);
			Terrain.detailObjectDistance = 100f * (1f/(int)SettingsManager.settings.viewDistance);
			Terrain.treeDistance = 1500f * (1f/(int)SettingsManager.settings.viewDistance);
			Terrain.treeBillboardDistance = 75f * (1f/(int)SettingsManager.settings.viewDistance);
			Terrain.treeCrossFadeLength = 5;
			Terrain.treeMaximumFullLODCount = 50;
			Terrain.heightmapPixelError = (int)SettingsManager.settings.terrainSmoothness;
			Terrain.heightmapMaximumLOD = (int)SettingsManager.settings.terrainDetail;
		}
		
		Camera.mainCam.farClipPlane = 2500f * (1f/(int) SettingsManager.settings.viewDistance);
		// Integer division truncates: a viewDistance of 3 gives 500, and 7 gives 214. A value of 0
		// throws DivideByZeroException.
		Clipzone.clipDistance = 1500 / (int)SettingsManager.settings.viewDistance;
		
		// #########################################################################
		// Update Weather/Environment things
		// #########################################################################
		// Day starting hour of this level
		// this part contradicts with animated themes
		
		Environment.camSky = Camera.skyCam;
		// With a 70% chance the day starts between hour 8 and 18, otherwise at any hour from 0 to
		// 24.
		if (Random.value < 0.7){
			Environment.dayStartAtHour = (int)(8 + 10 * Random.value );
		}else{
			Environment.dayStartAtHour = (int)(24 * Random.value);
			
		}
		// for now we want some more day than night
		
		// Start weather for this level
		Environment.Initialize(Camera.transform);
		#endregion
		
		#region player
		// #########################################################################
		// Update positions
		// #########################################################################	
		float[] waterheights = new float[] { -0.75f,  1f,  0f,    0.5f,   1.75f}; // use my recalculated area with max draft inc. Model Scaling

		// ######################## select boat
		if (Player == null)
		{
			int boatID = (int)StateControl.currentMission.boatSelected - 1;

			if (boatID < 0)
			{
				DebugConsole.LogError("[LEVELMANAGER] boat ID outside bounds");
			}
			
			// load selected boat
			GameObject nextPlayer = (GameObject)GameObject.Instantiate(StateControl.instance.assets.prefabBoats[boatID]);
			Transform startMarker = markerPlayerStart[Random.Range(0, markerPlayerStart.Length)];
			Vector3 pos = startMarker.position;
			// The spawn height is the ocean object's y plus a per-boat offset. For example,
			// boatSelected 2 spawns 1 unit above.
			pos.y = Ocean.transform.position.y + waterheights[boatID];
			nextPlayer.transform.position = pos;
			nextPlayer.transform.rotation = startMarker.rotation;
			Player = (PlayerBoat)nextPlayer.GetComponent(typeof(PlayerBoat));
			
			// The clamp keeps thisLevel-1 within the 12 map and sonar textures.
			thisLevel = Mathf.Clamp(thisLevel, 1, 12);
			Player.CockpitMap.sharedMaterial.mainTexture = StateControl.instance.assets.LevelMapTextures[thisLevel - 1];
			Player.CockpitTVSonar.sharedMaterial.mainTexture = StateControl.instance.assets.LevelSonarTextures[thisLevel - 1];
			
			// create and initialize model related boat engine sound
			GameObject soundEngine = (GameObject)GameObject.Instantiate(Player.EngineSound);
			soundEngine.transform.parent = Camera.transform; 
			soundEngine.transform.localPosition = Vector3.zero;
			soundEngine.active = false;
			Player.EngineSound = soundEngine;
			Player.Physic.setMotorSound (Player.EngineSound.audio);     // initial engine sound
			((Boat)Player.gameObject.GetComponent(typeof(Boat))).setName(StateControl.currentMissionBoat.name);
		}
		
		Player.transform.parent = MissionObjects.transform;
		EquipmentControl.instance.Container = MissionObjects;
		Player.prepareEquipmentForMission(StateControl.currentMission.missionType);
		// This runs after equipment is prepared and the Container is set, because the traps are
		// created through EquipmentControl.
		createTrapsInLevel();   // FishTrapsMission
		HUDMission.SetMissionBriefing(StateControl.currentMissionType);
		
		Player.Camera = Camera;
		Camera.Player = Player;
		GUICamera.Player = Player.gameObject;
		
		// The cast truncates. For example, 200 max hit points at 0.25 damage gives 150.
		Player.Physic.curHitPoints = (int) (Player.Physic.maxHitPoints * (1f-StateControl.currentMissionBoat.damage));
		#endregion
		
		// #########################################################################
		// Add captain
		// #########################################################################
		#region captain
		
		int captainID= 0;
		// Without a profile, captain prefab 0 is used and no crew is created.
		if (StateControl.currentProfile != null)
			captainID= StateControl.currentProfile.crew[0].faceID;
		
		GameObject nextCaptain = (GameObject)GameObject.Instantiate(StateControl.instance.assets.prefabCaptain[captainID]);
		Player.Captain = (ActorCaptain) nextCaptain.GetComponent(typeof(ActorCaptain));
		Player.Captain.isInCockpit = true;
		
		// create captain
		nextCaptain.transform.parent = Player.CaptainsNode.transform;
		nextCaptain.transform.localPosition = Vector3.zero;
		nextCaptain.transform.localRotation = Quaternion.identity;
		#endregion
		
		// #########################################################################
		// Add passengers
		// #########################################################################
		
		// create crew for mission
		if (StateControl.currentProfile != null)
			Player.createCrew( StateControl.currentProfile.getNeedCrewNumber(StateControl.currentMission.boatSelected) );
		
		// setup cockpit stuff for Controls
		Player.SetupCamera();

		// ##################################################################################################
		#region controls
		// setup the rest of the game
		Player.Initialize();
		Camera.Initialize(CameraState.game_outside);
		
		// setup the map
		HUDMap.GUICamera = GUICamera.gameObject;
		HUDMap.GUIMap = GUIMap;
		GUICamera.Initialize();
		
		// pass the draw setup into HUDMapAll
		HUDMapAll.MapContainer = GUIMapAll;
		HUDMapAll.MapPlayer = GUIMapAllPlayer.gameObject;
		
		// drawing start
		GUIMapAll.SetActiveRecursively(false);
		GUIMap.active = false;
		
		GUIMapAllPlayer.attached = Player.transform;
		GUIMapAllPlayer.gameObject.active = true;
		
		// hack ; no birds during mission
		if (Birds != null)
			DestroyImmediate(Birds);
		#endregion
		EquipmentControl.instance.Container = MissionObjects;

		// ##################################################################################################
		// setup global state values and init all
		Player.Physic.flag_drive_allowed = true;
		HUDStatus.player = Player;

		GUIInterface.HUD_Show_Basic();
		
		StateControl.instance.currentCamera = Camera;
		StateControl.instance.currentEnvironment = Environment;
		StateControl.instance.currentLevel = this;
		StateControl.instance.currentPlayer = Player;

		#region reregisterForMapAll
		// pass the draw setup into HUDMapAll
		Vector3 rePos = GUIMap.transform.position;
		// The map plane sits 0.25 below the water surface, and GUIMapAll is moved to the same
		// spot.
		rePos.y = LevelManager.OceanWaterY - 0.25f;
		GUIMap.transform.position = rePos;
		GUIMapAll.transform.position = GUIMap.transform.position;
		#endregion

		// isReady is set only after every step above has run.
		isReady = true;

		yield return 1;
	}



	void Start ()
	{
		// This registers the level in Start, before Initialize completes.
		StateControl.instance.currentLevel = this;
	}
	
	
	void Awake()
	{
		instance = this;
	}
}
