using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsIntroThenMainMenuAndWritesSettings()
	{
		string dir = Game.NewFolder();
		string output = Game.Play(dir, "key Space");
		Assert.Contains("(splash_publisher)", output);
		string menu = Game.Last(output);
		Assert.Contains("Play", menu);
		Assert.Contains("Settings", menu);
		Assert.Contains("Exit", menu);
		Assert.True(File.Exists(Path.Combine(dir, "settings.xml")));
		Assert.True(File.Exists(Path.Combine(dir, "controls.xml")));

		// a settings file cut off (a crash while writing it) leaves the defaults, and the program still starts
		string settings = Path.Combine(dir, "settings.xml");
		// Cutting to 100 characters assumes the written file is longer than that, since Substring
		// throws otherwise.
		File.WriteAllText(settings, File.ReadAllText(settings).Substring(0, 100));
		Assert.Contains("[1] Play", Game.Last(Game.Play(dir, "key Space")));
	}
}

public class DebugAndBackgroundTests
{
	static string WithFiles(string[] files, params string[] commands)
	{
		// The empty marker files go into the shared program folder, so the finally block deletes
		// them before any other test starts the program.
		foreach (string f in files) File.WriteAllText(Path.Combine(Game.ProgramFolder, f), "");
		try { return Game.Play(Game.NewFolder(), commands); }
		finally { foreach (string f in files) File.Delete(Path.Combine(Game.ProgramFolder, f)); }
	}

	[Fact]
	public void DebugConsoleShowsLogLinesFpsAndCheats()
	{
		string output = WithFiles(new[] { "debug.enabled", "cheats.enabled" }, "key Space", "click Play", "click - empty slot -", "type Anna",
			"click Found company", "click Anna", "click Continue", "click Missions", "click add Territory", "click All fishing grounds", "click add Mission");
		// Only the output before the first click is checked, so these lines must already appear on
		// the main menu.
		string menu = output.Substring(0, output.IndexOf("> click Play"));
		Assert.Contains("FPS: 30.00", menu);
		Assert.Contains(") [STATE] MainMenu_Show", menu);
		Assert.Contains(") Cheats are enabled!", menu);
		string missions = Game.Last(output);
		Assert.Contains("[10] Arkona Basin", missions);
		Assert.Equal(11, System.Text.RegularExpressions.Regex.Matches(missions, @"\] (Net fishing|Surface line|Traps|Hoop net|Ground line)").Count);
		// Without the debug.enabled marker, no FPS line is shown.
		Assert.DoesNotContain("FPS:", Game.Last(Game.Play(Game.NewFolder(), "key Space")));
		List<string> frames = new List<string> { "key Space" };
		frames.AddRange(System.Linq.Enumerable.Repeat("wait 0.03", 30));		// a screen each frame: one of them ends an fps interval
		Assert.DoesNotContain("FPS: NaN", WithFiles(new[] { "debug.enabled" }, frames.ToArray()));
	}

	[Fact]
	public void MenuBackgroundRunsTheCutsceneAndTheSkyCycles()
	{
		string menu = Game.Last(WithFiles(new[] { "debug.enabled" }, "key Space", "wait 6"));
		Assert.Contains(") MenuScene ready!", menu);
		Assert.Contains(") [WORLD] started day night cycle", menu);

		// the menu's sky as the scene builds it, a little before sunset: its cycle turns the day into night
		Camera cam = (Camera)new GameObject("camera").AddComponent(typeof(Camera));
		Environment sky = Scenes.Sky(cam, true);
		// Awake is invoked by reflection because no engine loop calls it here.
		typeof(Environment).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sky, null);
		sky.dayStartAtHour = 17.9f;
		sky.Skies = new AssetSkies[] { sky.Skies[0], sky.Skies[1], sky.Skies[2] };		// a day, a night and a dawn sky: a random start past the day sky still finds it
		for (int i = 0; i < 20; i++)
		{
			// Each pass resets the clock, and twenty passes are made because the starting sky is
			// chosen at random.
			sky.daySeconds = 0;
			sky.Initialize(cam.transform);
			Assert.Equal(SkyType.day, sky.currentMainSky.type);
		}
		IEnumerator cycle = (IEnumerator)typeof(Environment).GetMethod("Update_DayNight", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sky, null);
		// Each MoveNext runs the coroutine to its next yield without waiting in real time.
		for (int tick = 0; tick < 40; tick++) cycle.MoveNext();
		Assert.Equal(SkyType.night, sky.currentMainSky.type);
	}
}
