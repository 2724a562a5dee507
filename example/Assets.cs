// The host's part (stand-in for Unity's prefab assets): the asset store's prefabs (boats, captains, crew) and level textures.
using System;
using UnityEngine;
using static Art;

/// <summary>
/// Builds the shared prefab objects (five boats, four captains, four crewmen) once and later copies
/// them into an AssetStore, so Prefabs must run before Fill or Fill hands the store null arrays.
/// </summary>
static class Assets
{
	/// <summary>
	/// Null until Prefabs runs; Fill assigns these same arrays to the store.
	/// </summary>
	static GameObject[] boats, captains, crew;

	// the prefabs, made once before the player starts
	public static void Prefabs()
	{
		boats = new GameObject[5];
		// Slot i holds the model whose enum value is i + 1, so models 1 to 5 fill slots 0 to 4,
		// and Boat subtracts one again to index its per-model tables.
		for (int i = 0; i < 5; i++) boats[i] = Boat((BoatModel)(i + 1));
		captains = new GameObject[4];
		crew = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// A captain gets two animation states and an eye node; a crewman gets one state
			// because Actor skips a null second action.
			GameObject captain = Actor("captain" + (i + 1), "gearleft", "gearright");
			Add<ActorCaptain>(captain).EyeBone = Go("eye", captain, new Vector3(0, 1.7f, 0.1f)).transform;
			captains[i] = captain;
			GameObject man = Actor("crewman" + (i + 1), "jump", null);
			Add<ActorCrewman>(man);
			crew[i] = man;
		}
		Levels.Prefabs();
	}

	public static void Fill(AssetStore store)
	{
		store.prefabBoats = boats;
		store.prefabCaptain = captains;
		store.prefabCrew = crew;
		// Texs numbers the names from 1, giving tex_levelmap1 to tex_levelmap12.
		store.LevelMapTextures = Texs("tex_levelmap", 12);
		store.LevelSonarTextures = Texs("tex_levelsonar", 12);
	}

	static GameObject Actor(string name, string action1, string action2)
	{
		GameObject go = new GameObject(name);
		Animation anim = Add<Animation>(go);
		Animate(anim, action1, 1f);
		// A null second action adds no second clip, which is how crewmen end up with only the jump
		// state.
		if (action2 != null) Animate(anim, action2, 1f);
		Player.Prefab(go);
		return go;
	}

	// a boat of the model with every node PlayerBoat names; the trawlers tow their gear astern and have no booms
	static GameObject Boat(BoatModel model)
	{
		int i = (int)model - 1;
		// Models at or after Trawler01_Small in the enum count as trawlers, so this test depends
		// on the enum order.
		bool trawler = model >= BoatModel.Trawler01_Small;
		// The per-model tables here and below have five entries, indexed by model minus one; for
		// example the third model gets length 20, so size is (6.67, 3, 20).
		float length = new float[] { 12, 16, 20, 15, 19 }[i];
		Vector3 size = new Vector3(length / 3f, 3f, length);
		GameObject go = new GameObject("boat_" + model);
		Add<Rigidbody>(go);
		Add<BoxCollider>(go).size = size;

		BoatPhysics physics = Add<BoatPhysics>(go);
		// Worked through for length 20: mass 30000, volume 60000, drag (150, 120, 30), motorForce
		// 120000 and rudderForce 6000.
		physics.mass = (int)(length * 1500);
		physics.volume = 2 * physics.mass;
		physics.size = size;
		physics.drag = new Vector3(5, 4, 1) * (physics.mass / 1000);
		physics.angularDrag = 2f;
		physics.cogY = -0.5f;
		physics.maxHitPoints = new int[] { 8, 15, 25, 15, 25 }[i];
		physics.motorForce = physics.mass * 4f;
		physics.rudderForce = physics.mass / 5f;

		Boat boat = Add<Boat>(go);
		// One lamp at the bow and one at the stern, both built switched off by Lamp.
		boat.boatLights = new Light[] { Lamp("light_front", go, new Vector3(0, 3, length / 2)), Lamp("light_back", go, new Vector3(0, 3, -length / 2)) };
		LensFlare fog = Add<LensFlare>(Go("light_fog", go, new Vector3(0, 4, length / 2)));
		// The fog flare starts disabled, like the lamps.
		fog.enabled = false;
		boat.fogLights = new LensFlare[] { fog };
		boat.nameplate = Add<TextMesh>(Go("nameplate", go, new Vector3(0, 1, -length / 2)));

		PlayerBoat player = Add<PlayerBoat>(go);
		player.model = model;
		player.type = trawler ? PlayerBoat.BoatType.trawler : PlayerBoat.BoatType.boat;
		player.sounds = Scenes.Sounds();
		player.EngineSound = SoundObject("snd_engine" + (i + 1));
		player.CaptainsNode = Go("captain", go, new Vector3(0, 2, length / 4));
		player.CrewNodes = new GameObject[7];
		// Crew nodes alternate port and starboard (even c at x = -1, odd c at x = 1) and step aft
		// by length / 10; for length 20, z runs from 6.67 at c = 0 down to -5.33 at c = 6.
		for (int c = 0; c < 7; c++) player.CrewNodes[c] = Go("crew" + c, go, new Vector3(c % 2 == 0 ? -1 : 1, 1.5f, length / 3 - c * length / 10));
		player.CameraLookAt = Go("lookat", go, new Vector3(0, 2, 0)).transform;
		player.Shadow = Add<Projector>(Go("shadow", go));
		player.BackAnchor = Go("anchor_back", go, new Vector3(0, 1, -length / 2));
		// Trawlers get empty arm and anchor arrays, so the loop below builds nothing for them.
		player.Pivotarm = new GameObject[trawler ? 0 : 2];
		player.PivotarmAnchor = new GameObject[trawler ? 0 : 2];
		player.PivotarmBasicOut = 0.1f;
		string[] sides = { "left", "right" };
		for (int s = 0; s < player.Pivotarm.Length; s++)
		{
			float x = s == 0 ? -1 : 1;
			GameObject arm = Go("pivotarm_" + sides[s], go, new Vector3(x * size.x / 2, 2, 0));
			Animation anim = Add<Animation>(arm);
			Animate(anim, sides[s] + "ArmRotateIn", 1f);
			Animate(anim, sides[s] + "ArmRotateOut", 1f);
			Animate(anim, sides[s] + "ArmLower", 1f);
			player.Pivotarm[s] = arm;
			// Each anchor hangs 3 units outboard of its arm and 1 below it, and moves with the arm
			// because it is the arm's child.
			player.PivotarmAnchor[s] = Go("anchor_" + sides[s], arm, new Vector3(x * 3, -1, 0));
		}
		// The medium and large boats get two hangar doors, each 3 units further aft than the last;
		// all other models get one.
		player.HangarDoors = new Animation[model == BoatModel.Boat02_Medium || model == BoatModel.Boat03_Large ? 2 : 1];
		for (int d = 0; d < player.HangarDoors.Length; d++)
		{
			Animation door = Add<Animation>(Go("hangardoor" + d, go, new Vector3(0, 1.5f, -d * 3)));
			Animate(door, "door_open", 1f);
			Animate(door, "door_close", 1f);
			player.HangarDoors[d] = door;
		}
		player.CockpitGlassIn = Go("cockpitglass_in", go);
		player.CockpitGlassOut = Go("cockpitglass_out", go);
		player.CockpitMap = Add<MeshRenderer>(Go("cockpit_map", go));
		player.CockpitTVSonar = Add<MeshRenderer>(Go("cockpit_sonar", go));
		player.needleFuel = Go("needle_fuel", go);
		player.needleSpeed = Go("needle_speed", go);
		player.needleCompass = Go("needle_compass", go);
		player.needleHeeling = Go("needle_heeling", go);
		player.needleOil = Go("needle_oil", go);
		Player.Prefab(go);
		return go;
	}

	/// <summary>
	/// Lamps are built off with a 30 unit range.
	/// </summary>
	static Light Lamp(string name, GameObject parent, Vector3 position)
	{
		Light lamp = Add<Light>(Go(name, parent, position));
		lamp.range = 30f;
		lamp.enabled = false;
		return lamp;
	}
}
