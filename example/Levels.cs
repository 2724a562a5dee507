// The host's part (stand-in for Unity's level scenes and the equipment prefabs): scenes 2..13 "level1".."level12" with the components and field values the editor would have set.
using System;
using UnityEngine;
using static Art;

/// <summary>
/// Builds in code the equipment prefab table and the objects of each level scene. Prefabs has to
/// run before Level, because Level hands the shared equipment array to the new EquipmentControl,
/// and an earlier call would hand it null. Net, Gear and Trap each make one prefab and register it
/// through Player.Prefab, and Catcher gives nets and gear a trigger box with a FishCatcher of the
/// given capacity. Level then sets up the cameras, the level manager and its map objects, the ocean
/// and water collider, the terrain and harbour, the bounds, the spawn markers and three fish
/// swarms.
/// </summary>
static class Levels
{
	/// <summary>
	/// Indexed by (int)EquipmentType, so slot 0 (none) stays null; the same array object is given
	/// to every level's EquipmentControl.
	/// </summary>
	static GameObject[] equipment;		// per EquipmentType

	// the equipment prefabs, made once before the player starts; capacities let every order's target be reached
	public static void Prefabs()
	{
		// Twelve slots cover EquipmentType values 0 through 11; trapLifter, the highest, is 11, so
		// a smaller array would throw here.
		equipment = new GameObject[12];
		equipment[(int)EquipmentType.smallNet] = Net(EquipmentType.smallNet, 150);
		equipment[(int)EquipmentType.mediumNet] = Net(EquipmentType.mediumNet, 250);
		equipment[(int)EquipmentType.largeNet] = Net(EquipmentType.largeNet, 400);
		// The trap lifter reuses the net layout with capacity 1: FishCatcher counts one lifted
		// trap as one fill and ignores further contacts once filled reaches 1.
		equipment[(int)EquipmentType.trapLifter] = Net(EquipmentType.trapLifter, 1);
		equipment[(int)EquipmentType.surfaceLine] = Gear(EquipmentType.surfaceLine, 100, Vector3.zero);
		equipment[(int)EquipmentType.groundLine] = Gear(EquipmentType.groundLine, 250, Vector3.zero);
		// Hoop nets put their catcher 3 m down and 15 m astern of the anchor; both line kinds
		// leave it at the anchor, and createLine later moves each hook.
		equipment[(int)EquipmentType.smallHoopNet] = Gear(EquipmentType.smallHoopNet, 1500, new Vector3(0, -3, -15));
		equipment[(int)EquipmentType.mediumHoopNet] = Gear(EquipmentType.mediumHoopNet, 2000, new Vector3(0, -3, -15));
		equipment[(int)EquipmentType.largeHoopNet] = Gear(EquipmentType.largeHoopNet, 2500, new Vector3(0, -3, -15));
		// Traps get no Equipment or FishCatcher; the argument becomes Trap.catchAmount, which a
		// lifting catcher adds to catch tub 0.
		equipment[(int)EquipmentType.smallTraps] = Trap("trap_small", 40);
		equipment[(int)EquipmentType.largeTraps] = Trap("trap_large", 120);
	}

	// a net (or trap lifter) hanging from a boom: its catcher is lowered by the rope to the bottom node
	static GameObject Net(EquipmentType type, int capacity)
	{
		GameObject go = new GameObject(type.ToString());
		Equipment eq = Add<Equipment>(go);
		eq.type = type;
		eq.hasAnimation = Add<Animation>(go);
		Animate(eq.hasAnimation, "NetDown", 1f);
		Animate(eq.hasAnimation, "NetDown_long", 2f);
		// The bottom node sits 3 m below the boom, the same offset as the catcher, so the rope's
		// target and bottomPos mark where the net hangs.
		GameObject bottom = Go("bottom", go, new Vector3(0, -3, 0));
		eq.catcher = Catcher(go, capacity, new Vector3(0, -3, 0), new Vector3(4, 4, 4));
		eq.catcher.gameObject.active = false;
		GameObject ropeGo = Go("rope", go);
		Add<MeshRenderer>(ropeGo);
		BoatRope rope = Add<BoatRope>(ropeGo);
		rope.source = go.transform;
		rope.target = bottom.transform;
		rope.net = eq.catcher.transform;
		rope.bottomPos = bottom.transform;
		Player.Prefab(go);
		return go;
	}

	// gear towed astern: a line's first hook (EquipmentControl adds the others) or a hoop net
	static GameObject Gear(EquipmentType type, int capacity, Vector3 catcher)
	{
		GameObject go = new GameObject(type.ToString());
		Equipment eq = Add<Equipment>(go);
		eq.type = type;
		// Towed gear gets a 6 m box, wider than the 4 m box of hanging nets.
		eq.catcher = Catcher(go, capacity, catcher, new Vector3(6, 6, 6));
		Player.Prefab(go);
		return go;
	}

	/// <summary>
	/// The catcher is a child trigger box, so FishCatcher's OnTriggerStay runs for swarms, traps
	/// and terrain it overlaps; capacity caps how many fish or traps it counts.
	/// </summary>
	static FishCatcher Catcher(GameObject parent, int capacity, Vector3 position, Vector3 size)
	{
		GameObject go = Go("catcher", parent, position);
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = true;
		FishCatcher catcher = Add<FishCatcher>(go);
		catcher.capacity = capacity;
		return catcher;
	}

	static GameObject Trap(string name, int catchAmount)
	{
		GameObject go = new GameObject(name);
		BoxCollider box = Add<BoxCollider>(go);
		box.size = new Vector3(6, 6, 6);
		box.isTrigger = true;
		Add<Trap>(go).catchAmount = catchAmount;
		Player.Prefab(go);
		return go;
	}

	// level n: a fishing ground of 300 x 300 m around the origin; the boat starts at its south end heading north,
	// the traps lie 20 m ahead, a fish swarm 30 m ahead, the coast (terrain) 50 m to starboard
	public static void Level(int n)
	{
		// The main camera carries CameraControl; the sky camera is its child so it moves with the
		// view, and both carry a glow effect.
		GameObject camGo = Go("Main Camera", null);
		Camera cam = Add<Camera>(camGo);
		Add<AudioSource>(camGo);
		Add<GlowThresholdEffect>(camGo);
		CameraControl control = Add<CameraControl>(camGo);
		control.mainCam = cam;
		GameObject skyGo = Go("Sky Camera", camGo);
		control.skyCam = Add<Camera>(skyGo);
		Add<GlowThresholdEffect>(skyGo);

		// thisLevel is n, while Program registers level n as scene n+1, so level 1 is scene 2.
		LevelManager level = Add<LevelManager>(Go("LevelManager", null));
		level.thisLevel = n;
		level.Camera = control;
		GameObject guiCam = Go("GUICamera", null);
		Add<Camera>(guiCam);
		Add<GUIMap>(guiCam);
		level.GUICamera = Add<GUICamControl>(guiCam);
		level.GUIMap = Go("GUIMap", null);
		level.GUIMapAll = Go("GUIMapAll", null);
		Add<MeshRenderer>(level.GUIMapAll);
		level.GUIMapAllPlayer = MapMarker("marker_player", level.GUIMap);
		level.Environment = Scenes.Sky(control.skyCam, false);

		level.Ocean = Go("Ocean", null);
		// The ocean surface is scaled to 300 × 300, the size of the fishing ground.
		Add<OceanGraphics>(Go("OceanSurface", level.Ocean)).transform.localScale = new Vector3(300, 1, 300);
		// Centred 50 m down with a height of 100, the box spans y -100..0, so its top is the water
		// line; 400 m wide, it reaches 50 m past each edge of the 300 m ground.
		GameObject water = Go("WaterCollider", level.Ocean, new Vector3(0, -50, 0));
		Add<BoxCollider>(water).size = new Vector3(400, 100, 400);
		// A trigger reports overlaps instead of blocking bodies.
		water.collider.isTrigger = true;
		FloatableWater floatable = Add<FloatableWater>(water);
		floatable.waveXMotion1 = floatable.waveYMotion1 = 0.2f;
		floatable.waveFreq1 = 0.5f;
		Add<WaterSpume>(water);

		level.LevelObjects = Go("LevelObjects", null);
		// Centred at x 70 with width 40 and at z -100 with length 80, the box spans x 50..90 and z
		// -140..-60, beside the boat's start at x 0, z -120; a catcher touching it sets
		// boatDamagedEquipment.
		GameObject terrain = Go("Terrain", level.LevelObjects, new Vector3(70, -5, -100));
		level.Terrain = Add<Terrain>(terrain);
		Add<BoxCollider>(terrain).size = new Vector3(40, 30, 80);
		GameObject harbour = Go("Harbour", level.LevelObjects, new Vector3(100, 5, -140));
		Add<MeshRenderer>(Go("Pier", harbour));
		Add<Clipzone>(harbour);
		GameObject lamp = Go("HarbourLamp", harbour, new Vector3(0, 6, 0));
		Add<Light>(lamp).range = 25f;
		Add<LensFlare>(lamp);
		Add<LevelLight>(lamp);

		// Both boxes are scaled by their transform to 300 × 200 × 300 around the origin, the
		// extent of the fishing ground.
		level.MapBounds = BoundsBox("MapBounds");
		level.MapMoveBounds = BoundsBox("MapMoveBounds");
		level.Birds = Go("Birds", null);

		level.MissionObjects = Go("MissionObjects", null);
		GameObject markers = Go("markers", level.MissionObjects);
		// The boat marker sits at z -120, 30 m inside the southern edge at z -150.
		Marker("start", markers, SpawnType.PlayerBoat, new Vector3(0, 0, -120));
		// One trap marker per trap size, both at the same spot; each gets a map marker and two
		// waypoints 5 m to either side, and is named after its type, e.g. "traps_FishTrapSmall".
		foreach (SpawnType type in new SpawnType[] { SpawnType.FishTrapSmall, SpawnType.FishTrapLarge })
		{
			SpawnMarker traps = Marker("traps_" + type, markers, type, new Vector3(0, 0, -100));
			traps.GUIMarker = MapMarker("marker_traps", traps.gameObject).gameObject;
			Go("waypoint1", traps.gameObject, new Vector3(-5, 0, 0));
			Go("waypoint2", traps.gameObject, new Vector3(5, 0, 0));
		}
		GameObject fishes = Go("fishes", level.MissionObjects);
		// The first swarm lies 10 m down on the start line; the other two lie further north, 80 m
		// to port and to starboard.
		Swarm(fishes, new Vector3(0, -10, -60));
		Swarm(fishes, new Vector3(-80, -10, 40));
		Swarm(fishes, new Vector3(80, -10, 60));

		EquipmentControl equipmentControl = Add<EquipmentControl>(Go("EquipmentControl", null));
		// EquipmentControl.create instantiates from this array by (int)type, so it must hold the
		// prefabs built by Prefabs.
		equipmentControl.Prefabs = equipment;
	}

	static GUIMapMarker MapMarker(string name, GameObject parent)
	{
		GUIMapMarker marker = Add<GUIMapMarker>(Go(name, parent));
		marker.manualAttachment = true;
		return marker;
	}

	static BoxCollider BoundsBox(string name)
	{
		GameObject go = Go(name, null);
		go.transform.localScale = new Vector3(300, 200, 300);
		return Add<BoxCollider>(go);
	}

	static SpawnMarker Marker(string name, GameObject parent, SpawnType type, Vector3 position)
	{
		SpawnMarker marker = Add<SpawnMarker>(Go(name, parent, position));
		marker.markertype = type;
		return marker;
	}

	/// <summary>
	/// A 60 × 30 × 60 trigger box, so any catcher overlapping it takes fish from its FishSwarm.
	/// </summary>
	static void Swarm(GameObject parent, Vector3 position)
	{
		GameObject go = Go("swarm", parent, position);
		BoxCollider box = Add<BoxCollider>(go);
		box.size = new Vector3(60, 30, 60);
		box.isTrigger = true;
		Add<FishSwarm>(go);
	}
}
