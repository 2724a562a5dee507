using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// jobs 13-15 (mission start, at sea, fishing and mission end) through the program, and the rules they rest on
public class InGameTests
{
	static readonly string[] Anna = { "key Space", "click Play", "click Anna", "click Continue", "click Missions", "click All fishing grounds" };
	static readonly Regex Order = new Regex(@"\[\d+\] ((Net fishing|Surface line|Traps|Hoop net|Ground line)[^\n]*)");

	// a new company (in a new folder) with two hands and the trawler Elizabeth besides the St. May, made again until it has an order
	// of a wanted kind; returns the first order of each kind
	static Dictionary<string, string> Company(out string dir, params string[] wanted)
	{
		while (true)
		{
			dir = Game.NewFolder();
			string output = Game.Play(dir, "key Space", "click Play", "click - empty slot -", "type Anna", "click Found company", "click Anna", "click Continue",
				"click Crew", "click Hire", "click Yes", "click Hire", "click Yes", "click Boats", "click 10", "click Yes",
				"click Missions", "click All fishing grounds", "click Exit", "click Main menu");
			Dictionary<string, string> orders = new Dictionary<string, string>();
			foreach (Match m in Order.Matches(output))
				if (!orders.ContainsKey(m.Groups[2].Value)) orders[m.Groups[2].Value] = m.Groups[1].Value;
			if (wanted.Length == 0) return orders;
			foreach (string kind in wanted) if (orders.ContainsKey(kind)) return orders;
		}
	}

	// the commands that take the order to sea, with the boat that can take it
	static string[] Sail(string order)
	{
		return new[] { "click " + order, "click " + (order.StartsWith("Ground line") ? "Elizabeth" : "St. May"), "click Cast off", "wait 2" };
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
		Dictionary<string, string> orders = Company(out dir);
		List<string> commands = new List<string>(Anna);
		foreach (string order in orders.Values)
			commands.AddRange(With(Sail(order), "key Escape", "click Exit mission", "click Return to port", "click Missions", "click All fishing grounds"));
		List<string> screens = After(Game.Play(dir, commands.ToArray()), "wait 2");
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
			Assert.Matches(@"===  ===\n  \d\d:\d\d\n  0.0\n  m/s\nDamage: 0%", screen);
			Assert.Contains("(hud_map_camera)", screen);
			Assert.Contains("[1] Cast off!", screen);
			Assert.Contains("Cast off! Good fishing.", screen);
			foreach (string part in shows[kind]) Assert.Contains(part, screen);
		}
	}

	[Fact]
	public void AtSeaTheBoatDrivesAndEachKeyShowsItsEffect()
	{
		string dir;
		Dictionary<string, string> orders = Company(out dir, "Net fishing", "Traps");
		string order = orders.ContainsKey("Net fishing") ? orders["Net fishing"] : orders["Traps"];
		string output = Game.Play(dir, With(Anna, With(Sail(order), "click Cast off!", "hold UpArrow 1", "wait 2", "hold DownArrow 1",
			"key Alpha2", "key Alpha3", "key Alpha4", "key Alpha5", "key Alpha6", "key Alpha1", "key M", "key Space", "key Alpha7", "key H",
			"key L", "wait 1.5", "key K", "wait 1.5", "key J", "wait 1.5", "key G", "wait 1.5", "key X", "key R", "hold LeftArrow 1.5", "hold DownArrow 1.5",
			"key R", "key T", "key T", "key Escape", "wait 2", "click Continue", "hold DownArrow 2", "wait 10")));
		Assert.Matches(@"\n  [1-9]\.\d\n  m/s", After(output, "wait 2")[1]);
		string[] cameras = { "first person", "wheelhouse", "follow", "from above", "from behind", "outside" };
		for (int i = 0; i < 6; i++) Assert.Contains("Camera: " + cameras[i], After(output, "key Alpha" + (i == 5 ? 1 : i + 2))[0]);
		Assert.DoesNotContain("(hud_map_camera)", After(output, "key M")[0]);
		Assert.Contains("  Sea chart\n  (hud_mapall_camera)", After(output, "key Space")[1]);
		Assert.Contains("[1] Back to the helm", After(output, "key Alpha7")[0]);
		Assert.Contains("Front lights on", After(output, "wait 1.5")[0]);
		Assert.Contains("Deck lights on", After(output, "wait 1.5")[1]);
		Assert.Contains("Fog lights on", After(output, "wait 1.5")[2]);
		Assert.Contains("Opening the hold doors", After(output, "key G")[0]);
		Assert.Contains("Port boom: manual control", After(output, "key R")[0]);
		Assert.Contains("\nControls\n", After(output, "key R")[0]);
		Assert.Matches(@"\(hud_(arm|lifter)_left_out\)", After(output, "hold DownArrow 1.5")[0]);
		Assert.Contains("Port boom: automatic control", After(output, "key R")[1]);
		Assert.Contains("Starboard boom: manual control", After(output, "key T")[0]);
		string paused = After(output, "wait 2")[2];
		Assert.Contains("=== Pause ===\n  The boat lies still.\n  [2] Exit mission\n  [3] Exit game\n  [4] Continue", paused);
		Assert.DoesNotContain("=== Pause ===", After(output, "click Continue")[0]);
		Assert.Contains("Warning: you are leaving the fishing ground!", After(output, "wait 10")[0]);
	}

	// ---- rules

	static PlayerBoat Boat(BoatModel model)
	{
		PlayerBoat boat = (PlayerBoat)new GameObject("boat").AddComponent(typeof(PlayerBoat));
		boat.model = model;
		return boat;
	}

	[Fact]
	public void EquipmentFollowsTheMissionTypeAndTheBoatModel()
	{
		Dictionary<MissionType, string> gear = new Dictionary<MissionType, string>();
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
		typeof(CameraControl).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cam, null);
		PlayerBoat boat = Boat(BoatModel.Boat01_Small);
		boat.Camera = cam;
		cam.Player = boat;
		boat.CameraLookAt = new GameObject("lookat").transform;
		boat.CameraLookAt.position = new Vector3(10, 2, 30);
		boat.CockpitGlassIn = new GameObject("in");
		boat.CockpitGlassOut = new GameObject("out");
		boat.SetupCamera();
		MethodInfo late = typeof(CameraControl).GetMethod("LateUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (CameraState state in new[] { CameraState.game_outside, CameraState.game_follow, CameraState.game_top, CameraState.game_back })
		{
			cam.SetState(state);
			cam.distance = cam.distance_new;
			late.Invoke(cam, null);
			Assert.Equal(state, cam.inState);
			Assert.InRange(Vector3.Distance(cam.transform.position, boat.CameraLookAt.position), cam.distance - 0.01f, cam.distance + 0.01f);
			Assert.True(Vector3.Dot(cam.transform.forward, (boat.CameraLookAt.position - cam.transform.position).normalized) > 0.99f);
		}
	}

	[Fact]
	public void PauseStopsTimeAndContinueGivesItBack()
	{
		Time.timeScale = 0.5f;
		StateControl.SetPaused(true);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(StateControl.Game_Paused && AudioListener.pause);
		StateControl.SetPaused(false);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(StateControl.Game_Paused || AudioListener.pause);
		Time.timeScale = 1f;
	}
}
