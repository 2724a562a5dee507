/*
 * Plays missions end to end through Game.Play and checks the printed screens; it also builds
 * boats, cameras, nets and swarms as bare GameObjects to test the in-game rules directly. Company
 * makes and saves a company with two hands and a second boat, then reads its orders. A later run
 * in the same folder reopens the company with Anna, takes an order to sea with Sail and appends
 * the test's commands. After collects the screen following every echo of a command, so tests index
 * that list by occurrence. The rule tests set static StateControl, LevelManager, FishSwarm and
 * PlayerBoat fields and call private Unity messages by reflection; several reset those statics at
 * the end because every test in the process shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// mission start, at sea, fishing and mission end through the program, and the rules they rest on
public class InGameTests
{
	/// <summary>
	/// This Anna ends on the list of all orders, so the next command can click an order by its
	/// title.
	/// </summary>
	static readonly string[] Anna = { "key Space", "click Play", "click Anna", "click Continue", "click Missions", "click All fishing grounds" };
	static readonly Regex Order = new Regex(@"\[\d+\] ((Net fishing|Surface line|Traps|Hoop net|Ground line)[^\n]*)");

	// a new company (in a new folder) with two hands and the trawler Elizabeth besides the St. May, made again (ten times at most)
	// until it has an order of a wanted kind; returns the first order of each kind
	static Dictionary<string, string> Company(out string dir, params string[] wanted)
	{
		// Each try uses a new folder; the assertion stops the loop once ten companies have all
		// lacked every wanted kind.
		for (int tries = 0; ; tries++)
		{
			Assert.True(tries < 10, "no company got an order of the kinds " + string.Join(", ", wanted));
			dir = Game.NewFolder();
			// Hires two hands, buys the boat behind button 10 (the Elizabeth that Sail uses for
			// ground-line orders), lists all orders and leaves through the main menu so the
			// company is saved.
			string output = Game.Play(dir, "key Space", "click Play", "click - empty slot -", "type Anna", "click Found company", "click Anna", "click Continue",
				"click Crew", "click Hire", "click Yes", "click Hire", "click Yes", "click Boats", "click 10", "click Yes",
				"click Missions", "click All fishing grounds", "click Exit", "click Main menu");
			Dictionary<string, string> orders = new Dictionary<string, string>();
			// The matches run over the whole output, and only the first order seen of each kind is
			// kept, keyed by kind.
			foreach (Match m in Order.Matches(output))
				if (!orders.ContainsKey(m.Groups[2].Value)) orders[m.Groups[2].Value] = m.Groups[1].Value;
			// With no wanted kinds, the first company is accepted whatever it holds; otherwise any
			// one of the wanted kinds is enough.
			if (wanted.Length == 0) return orders;
			foreach (string kind in wanted) if (orders.ContainsKey(kind)) return orders;
		}
	}

	// the commands that take the order to sea, with the boat that can take it
	static string[] Sail(string order)
	{
		// Ground-line orders need the Elizabeth, and every other kind goes out on the St. May; the
		// screen after the closing wait 2 is the mission briefing the tests check.
		return new[] { "click " + order, "click " + (order.StartsWith("Ground line") ? "Elizabeth" : "St. May"), "click Cast off", "wait 2" };
	}

	// a net or trap order of a new company at sea with the St. May, then the commands
	// (a trailing line or hoop net may fill a small order on the way to the coast)
	static string NetOrTrapAtSea(params string[] commands)
	{
		string dir;
		// Company guarantees a net or trap order; the other kinds are removed, so the first value
		// left is one of those two.
		Dictionary<string, string> orders = Company(out dir, "Net fishing", "Traps");
		orders.Remove("Ground line");
		orders.Remove("Surface line");
		orders.Remove("Hoop net");
		// Cast off! leaves the briefing before the test's own commands run.
		return Game.Play(dir, With(Anna, With(Sail(new List<string>(orders.Values)[0]), With(new[] { "click Cast off!" }, commands))));
	}

	static string[] With(string[] first, params string[] more)
	{
		List<string> all = new List<string>(first);
		all.AddRange(more);
		return all.ToArray();
	}

	// the screens printed after each such command
	static List<string> After(string output, string command)
	{
		List<string> screens = new List<string>();
		// The separator includes the newline before the echo, so only a line that is a whole echo
		// splits the text; parts[0] is what came before the first echo and is dropped.
		string[] parts = output.Split("\n> " + command + "\n");
		for (int i = 1; i < parts.Length; i++)
		{
			int next = parts[i].IndexOf("\n> ");
			screens.Add(next < 0 ? parts[i] : parts[i].Substring(0, next));
		}
		return screens;
	}

	[Fact]
	public void MissionOfEachKindStartsWithItsBriefingAndHud()
	{
		string dir;
		// Any company will do; the test then sails every kind it has, one after another.
		Dictionary<string, string> orders = Company(out dir);
		List<string> commands = new List<string>(Anna);
		foreach (string order in orders.Values)
			commands.AddRange(With(Sail(order), "key Space", "key Escape", "click Exit mission", "click Return to port", "click Missions", "click All fishing grounds"));
		string output = Game.Play(dir, commands.ToArray());
		// There is one wait 2 per mission, in the order of orders.Values, which a Dictionary keeps
		// the same as orders.Keys below.
		List<string> screens = After(output, "wait 2");
		Dictionary<string, string[]> shows = new Dictionary<string, string[]>();
		shows["Net fishing"] = new[] { "Net fishing\n  Goal: catch ", "Small net\n  Order\n(hud_amount_nets)\n0 / 300 kg", "  0 kg\n  0 kg\n  (hud_arm_left_in)\n  (hud_arm_right_in)" };
		shows["Surface line"] = new[] { "Surface line fishing\n  Goal: catch ", "(hud_surfaceline)\nSurface line 0 / 600 kg" };
		shows["Traps"] = new[] { "  Collect the ", "traps\n(hud_amount_mission)\n0 / 2 traps", "  Lifter free\n  Lifter free\n  (hud_lifter_left_in)" };
		shows["Hoop net"] = new[] { "Hoop net fishing\n  Goal: catch ", "(hud_hoopnet_small)\nSmall hoop net 0 / 1500 kg" };
		shows["Ground line"] = new[] { "Ground line fishing\n  Goal: catch ", "(hud_groundline)\nGround line 0 / 1500 kg" };
		int n = 0;
		foreach (string kind in orders.Keys)
		{
			string screen = screens[n++];
			// The briefing shows an empty title, a clock, 0.0 m/s and no damage.
			Assert.Matches(@"===  ===\n  \d\d:\d\d\n  0.0\n  m/s\nDamage: 0%", screen);
			Assert.Contains("(hud_map_camera)", screen);
			Assert.Contains("[1] Cast off!", screen);
			Assert.Contains("Cast off! Good fishing.", screen);
			foreach (string part in shows[kind]) Assert.Contains(part, screen);
			// n has already been incremented here, so mission k (counting from 0) reads Space
			// screen k + 1.
			Assert.Contains("  Sea chart\n", After(output, "key Space")[n]);		// each mission's first Space opens the big map ([0] skipped the intro)
		}
	}

	[Fact]
	public void AtSeaTheBoatDrivesAndEachKeyShowsItsEffect()
	{
		string dir;
		Dictionary<string, string> orders = Company(out dir, "Net fishing", "Traps");
		// A net order is preferred; Company ensured that at least one of the two kinds is there.
		string order = orders.ContainsKey("Net fishing") ? orders["Net fishing"] : orders["Traps"];
		string output = Game.Play(dir, With(Anna, With(Sail(order), "click Cast off!", "hold UpArrow 1", "wait 2", "hold DownArrow 1",
			"key Alpha2", "key Alpha3", "key Alpha4", "key Alpha5", "key Alpha6", "key Alpha1", "key M", "key Space", "key Alpha7", "key H",
			"key L", "wait 1.5", "key K", "wait 1.5", "key J", "wait 1.5", "key G", "wait 1.5", "key X", "key R", "hold LeftArrow 1.5", "hold DownArrow 1.5",
			"key R", "key T", "key T", "key Escape", "wait 2", "click Continue", "hold DownArrow 2", "wait 10")));
		// [0] is Sail's own wait 2, while [1] follows a second at full ahead, so the speed must
		// read between 1.0 and 9.9 m/s.
		Assert.Matches(@"\n  [1-9]\.\d\n  m/s", After(output, "wait 2")[1]);
		string[] cameras = { "first person", "wheelhouse", "follow", "from above", "from behind", "outside" };
		// Alpha2 to Alpha6 give the first five cameras and Alpha1 the sixth, hence the special
		// case at i = 5.
		for (int i = 0; i < 6; i++) Assert.Contains("Camera: " + cameras[i], After(output, "key Alpha" + (i == 5 ? 1 : i + 2))[0]);
		Assert.DoesNotContain("(hud_map_camera)", After(output, "key M")[0]);
		Assert.Contains("  Sea chart\n  (hud_mapall_camera)", After(output, "key Space")[1]);
		Assert.Contains("[1] Back to the helm", After(output, "key Alpha7")[0]);
		// The three wait 1.5 screens follow L, K and J in turn.
		Assert.Contains("Front lights on", After(output, "wait 1.5")[0]);
		Assert.Contains("Deck lights on", After(output, "wait 1.5")[1]);
		Assert.Contains("Fog lights on", After(output, "wait 1.5")[2]);
		Assert.Contains("Opening the hold doors", After(output, "key G")[0]);
		// Each R toggles manual control of the port boom: the first turns it on, and the second
		// turns it back to automatic.
		Assert.Contains("Port boom: manual control", After(output, "key R")[0]);
		Assert.Contains("\nControls\n", After(output, "key R")[0]);
		// The first hold DownArrow 1.5 follows LeftArrow under manual control, so the port arm is
		// shown out, or the lifter on a trap order.
		Assert.Matches(@"\(hud_(arm|lifter)_left_out\)", After(output, "hold DownArrow 1.5")[0]);
		Assert.Contains("Port boom: automatic control", After(output, "key R")[1]);
		Assert.Contains("Starboard boom: manual control", After(output, "key T")[0]);
		// The third wait 2 follows Escape, so the game is paused.
		string paused = After(output, "wait 2")[2];
		Assert.Contains("=== Pause ===\n  The boat lies still.\n  [2] Exit mission\n  [3] Exit game\n  [4] Continue", paused);
		Assert.DoesNotContain("=== Pause ===", After(output, "click Continue")[0]);
		// After reversing for two seconds and waiting ten, the warning about leaving the fishing
		// ground is expected.
		Assert.Contains("Warning: you are leaving the fishing ground!", After(output, "wait 10")[0]);
	}

	// hauls both nets in over the open hold and lowers them again, then waits until they are full
	static readonly string[] Haul = { "key R", "hold UpArrow 1.5", "hold RightArrow 1.5", "hold DownArrow 1.5", "hold UpArrow 1.5", "hold LeftArrow 1.5", "hold DownArrow 1.5", "key R",
		"key T", "hold UpArrow 1.5", "hold LeftArrow 1.5", "hold DownArrow 1.5", "hold UpArrow 1.5", "hold RightArrow 1.5", "hold DownArrow 1.5", "key T", "wait 10" };

	[Fact]
	public void NetsCatchInTheSwarmAndTheWonOrderIsBooked()
	{
		string dir;
		string order = Company(out dir, "Net fishing")["Net fishing"];
		// The first number in the order title is the target catch in kg.
		int target = int.Parse(Regex.Match(order, @"\d+").Value);
		// G opens the hold, R and T lower the port and starboard nets, and the boat drives forward
		// and back while the nets fill.
		List<string> commands = new List<string>(With(Anna, With(Sail(order), "click Cast off!", "key G", "wait 2",
			"key R", "hold LeftArrow 1.5", "hold DownArrow 1.5", "key R", "key T", "hold RightArrow 1.5", "hold DownArrow 1.5", "key T",
			"hold UpArrow 2", "wait 4", "hold DownArrow 2", "wait 10")));
		// Two nets of 150 kg haul 300 kg a round, so the rounds are the target divided by 300,
		// rounded up: 700 kg gives (700 + 299) / 300 = 3. Each Haul swings each boom over the open
		// hold to empty it, lowers it again and waits ten seconds.
		int hauls = (target + 299) / 300;
		for (int i = 0; i < hauls; i++) commands.AddRange(Haul);
		commands.AddRange(new[] { "wait 3", "click Back to port", "click OK", "click Missions", "click Boats" });
		string output = Game.Play(dir, commands.ToArray());
		// The first wait 10 ends the fill before any haul, so both nets are full and out.
		Assert.Contains("150 kg\n  150 kg\n  (hud_arm_left_out)\n  (hud_arm_right_out)\nNet full", After(output, "wait 10")[0]);
		Assert.Contains("Catch stowed in the hold.", output);
		// The first two hold DownArrow 1.5 lower the nets before fishing; the third, inside the
		// first Haul, empties the port net, so 150 kg are counted.
		Assert.Contains("(hud_amount_mission)\n150 / " + target + " kg", After(output, "hold DownArrow 1.5")[2]);
		// The result title may print as an empty header with the text below it; Replace makes both
		// layouts read the same.
		Assert.Contains("=== Order completed! ===", output.Replace("===  ===\n  Order completed!", "=== Order completed! ==="));
		string booked = After(output, "click Back to port")[0];
		Match total = Regex.Match(booked, @"Total: (\d+) kg, ([\d.]+) €");
		// The booked total is at least the target and at most one round more than was hauled: 700
		// kg with 3 rounds allows up to 1200.
		Assert.InRange(int.Parse(total.Groups[1].Value), target, (hauls + 1) * 300);		// what the nets held is booked too
		Assert.Contains("Excellent fishing!", booked);
		Assert.Contains("Missions\n  1\n  Successful\n  1\n  Failed\n  0\n  Boats sunk\n  0", booked);
		Assert.Contains("A new fishing ground is open to your company.\nNew orders are waiting in the office.", booked);
		Assert.Contains("Income\n  " + total.Groups[2].Value + " €", booked);
		// [0] is the order list before sailing; after the return, ground 10, Arkona Basin, is on
		// it.
		Assert.Contains("[10] Arkona Basin", After(output, "click Missions")[1]);
		Assert.Contains("St. May\n  (tex_boat1)\n  In your fleet\n  Value:\n  3250.00 €\n  Voyages:\n  1\n  Condition\n  Ready to sail", Game.Last(output));
	}

	[Fact]
	public void CrashingIntoTheCoastSinksTheBoatAndTheLostOrderIsBooked()
	{
		// Full ahead for 2 seconds, then 4 seconds of starboard rudder, puts the St. May on the
		// coast; the second wait shows it sunk.
		string output = NetOrTrapAtSea("hold UpArrow 2", "hold RightArrow 4", "wait 6", "wait 12", "click Back to port", "click Boats");
		Assert.Contains("Damage: 100%", After(output, "wait 12")[0]);
		Assert.Contains("  Order failed\n  The boat has sunk.\n  [1] Back to port", After(output, "wait 12")[0]);
		Assert.Contains("Missions\n  1\n  Successful\n  0\n  Failed\n  1\n  Boats sunk\n  1", After(output, "click Back to port")[0]);
		Assert.Contains("St. May\n  (tex_boat1)\n  In your fleet\n  Value:\n  3250.00 €\n  Voyages:\n  1\n  Condition\n  Sunk", Game.Last(output));
	}

	[Fact]
	public void RunningAgroundSlowlyStrandsTheBoatAndTheDamageIsBooked()
	{
		// Only 0.6 seconds of throttle keeps the boat slow, so the long turn runs it aground; the
		// boat does not sink and is booked with 25 % damage.
		string output = NetOrTrapAtSea("hold UpArrow 0.6", "hold RightArrow 14", "wait 35", "click Back to port", "click Boats");
		Assert.Contains("  Order failed\n  The boat ran aground and is stuck.\n  [1] Back to port\nThe boat is stuck!", After(output, "wait 35")[0]);
		Assert.Contains("St. May\n  (tex_boat1)\n  In your fleet\n  Value:\n  3250.00 €\n  Voyages:\n  1\n  Condition\n  Damaged\n  Damage: 25%", Game.Last(output));
	}

	// ---- rules

	static PlayerBoat Boat(BoatModel model)
	{
		// This gives a bare PlayerBoat with only its model set; nothing else is wired.
		PlayerBoat boat = (PlayerBoat)new GameObject("boat").AddComponent(typeof(PlayerBoat));
		boat.model = model;
		return boat;
	}

	[Fact]
	public void EquipmentFollowsTheMissionTypeAndTheBoatModel()
	{
		Dictionary<MissionType, string> gear = new Dictionary<MissionType, string>();
		// Each entry is side/back gear for BoatModel 1 onward; net and trap orders list only the
		// first models.
		gear[MissionType.catchWithNet] = "smallNet/none mediumNet/none largeNet/none";
		gear[MissionType.catchWithSurfaceLine] = "none/surfaceLine none/surfaceLine none/surfaceLine none/surfaceLine none/surfaceLine";
		gear[MissionType.collectTraps] = "trapLifter/none trapLifter/none";
		gear[MissionType.catchWithHoopNet] = "none/smallHoopNet none/none none/none none/mediumHoopNet none/largeHoopNet";
		gear[MissionType.catchWithGroundLine] = "none/groundLine none/groundLine none/groundLine none/groundLine none/groundLine";
		foreach (KeyValuePair<MissionType, string> g in gear)
		{
			string[] expected = g.Value.Split(' ');
			for (int b = 0; b < expected.Length; b++)
			{
				PlayerBoat boat = Boat((BoatModel)(b + 1));
				boat.prepareEquipmentForMission(g.Key);
				Assert.Equal(expected[b], boat.SideType + "/" + boat.BackType);
			}
		}
	}

	[Fact]
	public void EachGameCameraStateLooksAtTheBoat()
	{
		StateControl.instance = (StateControl)new GameObject("state").AddComponent(typeof(StateControl));
		CameraControl cam = (CameraControl)new GameObject("camera").AddComponent(typeof(CameraControl));
		// Awake is called by hand before the boat and the look-at point are wired in.
		typeof(CameraControl).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cam, null);
		PlayerBoat boat = Boat(BoatModel.Boat01_Small);
		boat.Camera = cam;
		cam.Player = boat;
		boat.CameraLookAt = new GameObject("lookat").transform;
		boat.CameraLookAt.position = new Vector3(10, 2, 30);
		// Astern of a boat heading east means a smaller x.
		boat.CameraLookAt.rotation = boat.transform.rotation = Quaternion.Euler(0, 90, 0);		// the boat heads east
		boat.CockpitGlassIn = new GameObject("in");
		boat.CockpitGlassOut = new GameObject("out");
		boat.SetupCamera();
		MethodInfo late = typeof(CameraControl).GetMethod("LateUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (CameraState state in new[] { CameraState.game_outside, CameraState.game_follow, CameraState.game_top, CameraState.game_back })
		{
			cam.SetState(state);
			// Setting the current distance and angle to the target values lets one LateUpdate show
			// where the state places the camera.
			cam.distance = cam.distance_new;
			cam.rotation_X = cam.rotation_new_X;
			late.Invoke(cam, null);
			Assert.Equal(state, cam.inState);
			// The camera must sit at its distance from the look-at point within 0.01 and point at
			// it, at most 10 % of the distance off.
			Assert.InRange(Vector3.Distance(cam.transform.position, boat.CameraLookAt.position), cam.distance - 0.01f, cam.distance + 0.01f);
			Assert.InRange(Vector3.Distance(cam.transform.position + cam.transform.forward * cam.distance, boat.CameraLookAt.position), 0f, cam.distance * 0.1f);		// it looks at it
			if (state == CameraState.game_follow || state == CameraState.game_back)
				Assert.True(cam.transform.position.x < 10f - cam.distance * 0.5f, state + " camera is not astern");
		}
		cam.lookAtObjects[(int)CameraState.game_ego] = boat.CameraLookAt.gameObject;		// first person: from behind the captain's eye, ahead
		cam.SetState(CameraState.game_ego);
		cam.distance = cam.distance_new;
		late.Invoke(cam, null);
		Assert.True(cam.transform.position.x < 10f - cam.distance * 0.5f, "first person camera does not look ahead");

		// with no boat the camera stays the free debug camera
		CameraControl free = (CameraControl)new GameObject("free").AddComponent(typeof(CameraControl));
		// This camera has no Player, so Initialize leaves it in the debug state although
		// game_outside is asked for.
		free.mainCam = free.skyCam = (Camera)free.gameObject.AddComponent(typeof(Camera));
		free.Initialize(CameraState.game_outside);
		Assert.Equal(CameraState.debug, free.inState);
	}

	[Fact]
	public void PauseStopsTimeAndContinueGivesItBack()
	{
		// A scale of 0.5 shows that resuming restores the earlier scale rather than 1; the last
		// line sets 1 again for later tests.
		Time.timeScale = 0.5f;
		StateControl.SetPaused(true);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(StateControl.Game_Paused);
		StateControl.SetPaused(false);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(StateControl.Game_Paused);
		Time.timeScale = 1f;
	}

	[Fact]
	public void AFilledOrderIsWonOnce()
	{
		InputInterface.GenerateKeys();
		StateControl.instance = (StateControl)new GameObject("state").AddComponent(typeof(StateControl));
		StateControl.currentMission = (Mission)ScriptableObject.CreateInstance("Mission");
		// The current amount equals the 200 target, so the order counts as filled.
		StateControl.currentMission.targetAmount = StateControl.currentMission.currentAmount = 200;
		StateControl.Game_Running = true;
		StateControl.Game_Paused = false;
		Assert.False(StateControl.Game_Update().MoveNext());		// Game_Won is started, and no more each frame until it ends the mission
		// Cleared because the other tests share this static.
		StateControl.Game_Running = false;
	}

	static object Call(object target, string method, params object[] args)
	{
		// Finds a private instance method by name; with no arguments, null is passed to Invoke.
		return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args.Length == 0 ? null : args);
	}

	static T Thing<T>(string name, bool trigger) where T : Component
	{
		GameObject go = new GameObject(name);
		((BoxCollider)go.AddComponent(typeof(BoxCollider))).isTrigger = trigger;
		return (T)go.AddComponent(typeof(T));
	}

	[Fact]
	public void CatchersTakeFishUpToTheirCapacityIntoTheTubsWhileTheMissionRunsAndLiftersOneTrap()
	{
		StateControl.currentMissionType = MissionType.catchWithNet;
		StateControl.currentMissionCatchNumbers = new int[3];
		StateControl.Game_Running = true;
		LevelManager.allowCreateSwarms = true;
		FishSwarm.maxFishCount = 150;
		FishSwarm swarm = Thing<FishSwarm>("swarm", true);
		// 160 updates are more than the swarm needs to reach its cap of 150 and stop there.
		for (int i = 0; i < 160; i++) Call(swarm, "Update");
		Assert.Equal(150, swarm.fishCount);
		FishCatcher net = Thing<FishCatcher>("net", true);
		net.capacity = 100;
		// A net of capacity 100 takes 100 of the 150 fish, leaving 50; the extra stays add nothing
		// once it is full.
		for (int i = 0; i < 110; i++) Call(net, "OnTriggerStay", swarm.collider);
		Assert.Equal(100f, net.filled);
		Assert.Equal(50, swarm.fishCount);
		int[] tubs = StateControl.currentMissionCatchNumbers;
		// The 100 fish are split over the three tubs: the first gets more than the other two
		// together, and those two are not both empty.
		Assert.Equal(100, tubs[0] + tubs[1] + tubs[2]);
		Assert.True(tubs[0] > tubs[1] + tubs[2] && tubs[1] + tubs[2] > 0);
		// With swarm creation off, an Update adds no fish back.
		LevelManager.allowCreateSwarms = false;
		Call(swarm, "Update");
		Assert.Equal(50, swarm.fishCount);

		// once the mission has ended, nothing more is caught
		StateControl.Game_Running = false;
		// With the net emptied and the mission stopped, a stay takes nothing and the tubs keep
		// 100.
		net.Reset();
		Call(net, "OnTriggerStay", swarm.collider);
		Assert.Equal(0f, net.filled);
		Assert.Equal(100, tubs[0] + tubs[1] + tubs[2]);
		StateControl.Game_Running = true;

		// On a trap mission, a lifter of capacity 1 ignores the swarm and picks up the first trap.
		// It carries the trap as a child and books the trap's 40 into the first tub; the second
		// trap finds it full.
		StateControl.currentMissionType = MissionType.collectTraps;
		int before = tubs[0];
		FishCatcher lifter = Thing<FishCatcher>("lifter", true);
		lifter.capacity = 1;
		Trap trap = Thing<Trap>("trap", true);
		trap.catchAmount = 40;
		Call(lifter, "OnTriggerStay", swarm.collider);
		Call(lifter, "OnTriggerStay", trap.collider);
		Call(lifter, "OnTriggerStay", Thing<Trap>("trap2", true).collider);
		Assert.Equal(1f, lifter.filled);
		Assert.Same(trap.transform, lifter.posContainer);
		Assert.Same(lifter.transform, trap.transform.parent);
		Assert.Equal(before + 40, tubs[0]);

		PlayerBoat.boatDamagedEquipment = false;
		// Touching solid ground with the lifter flags damaged equipment on the boat.
		Call(lifter, "OnTriggerStay", Thing<Terrain>("ground", false).collider);
		Assert.True(PlayerBoat.boatDamagedEquipment);
		PlayerBoat.boatDamagedEquipment = false;
		StateControl.Game_Running = false;
	}

	static FieldInfo Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
	}

	static AnimationState State(GameObject go, string name)
	{
		// Reuses the object's Animation if it has one, adds a 1-second clip under the name and
		// returns its state so the test can set its time.
		Animation anim = (Animation)(go.GetComponent(typeof(Animation)) ?? go.AddComponent(typeof(Animation)));
		AnimationClip clip = new AnimationClip();
		clip.length = 1f;
		anim.AddClip(clip, name);
		return anim[name];
	}

	[Fact]
	public void AHauledNetIsEmptiedIntoTheOpenHoldAndCounted()
	{
		InputInterface.GenerateKeys();
		StateControl.currentMission = (Mission)ScriptableObject.CreateInstance("Mission");
		StateControl.currentMissionType = MissionType.catchWithNet;
		GameObject go = new GameObject("boat");
		go.AddComponent(typeof(BoatPhysics));
		PlayerBoat boat = (PlayerBoat)go.AddComponent(typeof(PlayerBoat));
		Call(boat, "Awake");
		Call(boat, "setStringsAndMessages");
		boat.PivotArmSound_rope = new GameObject("rope");
		boat.PivotArmSound_rotate = new GameObject("rotate");
		boat.SideNets = new EquipmentObject[2];
		// For each side, [0] is arms out, [1] net down and [2] arm lowering; they go into the
		// boat's private fields below.
		AnimationState[][] anims = { new AnimationState[2], new AnimationState[2], new AnimationState[2] };
		for (int side = 0; side < 2; side++)
		{
			EquipmentObject net = boat.SideNets[side] = new EquipmentObject();
			net.script = (Equipment)new GameObject("net").AddComponent(typeof(Equipment));
			net.script.type = EquipmentType.smallNet;
			net.script.catcher = net.catcher = Thing<FishCatcher>("catcher", true);
			// Each net is full at 150 of 150, both in its catcher and in the boat's own counts.
			net.catcher.capacity = boat.SideNetsCapacity[side] = 150;
			net.catcher.filled = boat.SideNetsFilled[side] = 150;
			for (int a = 0; a < 3; a++) anims[a][side] = State(go, "anim" + a + side);
		}
		Field(boat, "armsOut").SetValue(boat, anims[0]);
		Field(boat, "netDown").SetValue(boat, anims[1]);
		Field(boat, "PivotarmLowerAnim").SetValue(boat, anims[2]);
		// This is the boat's own array, so the writes below change its rope lengths.
		float[] rope = (float[])Field(boat, "armsRope").GetValue(boat);

		// the left boom swung in, its rope let down: nothing goes into the closed hold
		boat.activeManualControl = 0;
		// The left arm is swung in (arms-out time 0) with its rope let down to 0.8. With the hold
		// closed nothing is counted; once it is open, the 150 kg are booked, the net is emptied
		// and it is marked cleared.
		rope[0] = 0.8f;
		Call(boat, "Update_ManualControl");
		Assert.Equal(0, StateControl.currentMission.currentAmount);
		boat.HangarDoorsOpen = true;
		Call(boat, "Update_ManualControl");
		Assert.Equal(150, StateControl.currentMission.currentAmount);
		Assert.Equal(0f, boat.SideNets[0].catcher.filled);
		Assert.True(boat.SideNetsCleared[0]);

		// the right boom out over the water keeps its catch
		boat.activeManualControl = 1;
		// Arms-out time 1 puts the right arm over the water, so its full net keeps the 150 kg and
		// the count stays.
		anims[0][1].normalizedTime = 1f;
		rope[1] = 1f;
		Call(boat, "Update_ManualControl");
		Assert.Equal(150, StateControl.currentMission.currentAmount);
		Assert.Equal(150f, boat.SideNets[1].catcher.filled);
	}

	[Fact]
	public void ACrashCallsForALightOrAHeavyCrashSound()
	{
		InputInterface.GenerateKeys();
		GameObject go = new GameObject("boat");
		go.AddComponent(typeof(Rigidbody));
		BoatPhysics physics = (BoatPhysics)go.AddComponent(typeof(BoatPhysics));
		// Starts at 20 of 20 hit points; doStart runs the set-up by hand.
		physics.maxHitPoints = physics.curHitPoints = 20;
		Call(physics, "doStart");
		Call(physics, "FixedUpdate");
		// With no hit points lost, no sound is asked for.
		Assert.Equal(0, physics.needSound);
		physics.curHitPoints = 18;								// FloatingObject.OnCollisionEnter took a light hit
		Call(physics, "FixedUpdate");
		// A loss of 2 asks for the light sound (1), and a further loss of 6 for the heavy one (2).
		Assert.Equal(1, physics.needSound);
		physics.curHitPoints = 12;								// and a heavy one
		Call(physics, "FixedUpdate");
		Assert.Equal(2, physics.needSound);
		Assert.Null(typeof(BoatPhysics).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance));		// thrust, rudder and ground contact go by the physics step, not by the frame rate
	}
}
