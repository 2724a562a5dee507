/*
 * Runs the game on scripted commands through Game.Play, each test in a fresh folder from
 * Game.NewFolder, and checks the printed screens and the XML files left in that folder. Calling
 * Game.Play again on the same folder acts as a restart, which shows what was saved. The last test
 * instead calls SettingsManager directly on a new Settings object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// exit, profiles, settings and controls through the program, and the rules they rest on
public class MenuTests
{
	/// <summary>
	/// These commands start the program, open Play and found a profile named Anna in the first
	/// empty slot; tests add more commands through With.
	/// </summary>
	static readonly string[] NewAnna = { "key Space", "click Play", "click - empty slot -", "type Anna", "click Found company" };

	/// <summary>
	/// The shared array is copied into a new list before appending, so NewAnna itself stays
	/// unchanged between tests.
	/// </summary>
	static string[] With(string[] first, params string[] more)
	{
		List<string> all = new List<string>(first);
		all.AddRange(more);
		return all.ToArray();
	}

	[Fact]
	public void ExitAsksAndBackReturnsConfirmEndsTheProgram()
	{
		string dir = Game.NewFolder();
		// The second Exit opens the question again, and Exit game ends the run, so the trailing
		// Play is never echoed.
		string output = Game.Play(dir, "key Space", "click Exit", "click Back", "click Exit", "click Exit game", "click Play");
		Assert.Contains("> click Back\n----------------------------------------\n=== Fischkutter ===", output);
		Assert.DoesNotContain("> click Play", output);
		// The profiles file exists even though no profile was founded.
		Assert.True(File.Exists(Path.Combine(dir, "profiles.xml")));
	}

	[Fact]
	public void NewProfileRefusesBadNamesAndIsKeptAfterRestart()
	{
		string dir = Game.NewFolder();
		// The name Al is refused, then Bo~b is refused, and only Anna is accepted; Back and Exit
		// then end the run.
		string output = Game.Play(dir, "key Space", "click Play", "click - empty slot -", "type Al", "click Found company",
			"type Bo~b", "click Found company", "type Anna", "click Found company", "click Back", "click Exit", "click Exit game");
		Assert.Contains("The name \"Al\" is too short", output);
		Assert.Contains("The name \"Bo~b\" holds a character that is not allowed", output);
		// The second run starts from the files alone, so the listed slot proves that the profile
		// was saved.
		Assert.Contains("[1] Anna", Game.Last(Game.Play(dir, "key Space", "click Play")));
	}

	[Fact]
	public void ContinueOpensTheCompanyAndDeleteEmptiesTheSlot()
	{
		string dir = Game.NewFolder();
		string welcome = Game.Last(Game.Play(dir, With(NewAnna, "click Anna", "click Continue")));
		Assert.Contains("Welcome aboard, Captain Anna!", welcome);
		// Delete profile is clicked twice, and only then does the test expect the slot to be
		// empty.
		string deleted = Game.Last(Game.Play(dir, "key Space", "click Play", "click Anna", "click Delete profile", "click Delete profile"));
		Assert.Contains("[1] - empty slot -", deleted);
	}

	[Fact]
	public void SettingsShowTheChosenValuesAndBackWritesThem()
	{
		string dir = Game.NewFolder();
		string output = Game.Play(dir, "key Space", "click Settings", "click Fastest", "click Custom", "click Windowed mode", "slide 13 30", "look");
		string screen = Game.Last(output);
		Assert.Contains("Quality: Custom", screen);
		// Fastest stays listed at slot 6 while Custom is the chosen level.
		Assert.Contains("[6] Fastest (green)", screen);
		Assert.Contains("[x] Windowed mode", screen);
		Assert.Contains("Sound:          30%", screen);
		Assert.Contains("Water: Simple", screen);
		// Unlike the first run, which ended on look, this run ends with Back, the step the test
		// expects to write settings.xml.
		Game.Play(dir, "key Space", "click Settings", "click Fastest", "slide 13 30", "click Back");
		string xml = File.ReadAllText(Path.Combine(dir, "settings.xml"));
		Assert.Contains("<definedQualityLevel>Fastest</definedQualityLevel>", xml);
		Assert.Contains("<volume_sound>30</volume_sound>", xml);
		Assert.Contains("Quality: Fastest", Game.Last(Game.Play(dir, "key Space", "click Settings")));
		// an own quality level keeps its options at the next start
		Game.Play(dir, "key Space", "click Settings", "click Custom", "click Back");
		Assert.Contains("Water: Simple", Game.Last(Game.Play(dir, "key Space", "click Settings")));
	}

	[Fact]
	public void ControlsTakeAFreeKeyRefuseAnOccupiedOneAndReset()
	{
		string dir = Game.NewFolder();
		// B is free and is taken; M is expected to be in use already, so Astern keeps its key.
		string output = Game.Play(dir, "key Space", "click Settings", "click Controls", "click Ahead", "key B", "click Astern / brake", "key M", "click Back");
		Assert.Contains("Key changed.", output);
		Assert.Contains("This key is already in use.", output);
		string again = Game.Last(Game.Play(dir, "key Space", "click Settings", "click Controls"));
		Assert.Contains("[1] Ahead\n  B\n", again);
		Assert.Contains("[2] Astern / brake\n  Down Arrow\n", again);
		string reset = Game.Last(Game.Play(dir, "key Space", "click Settings", "click Controls", "click Default keys"));
		Assert.Contains("[1] Ahead\n  Up Arrow\n", reset);
		Assert.Contains("Default keys restored.", reset);
	}

	[Fact]
	public void QualityPresetsSetTheirOptions()
	{
		// A new Settings object keeps static values from other tests out of this test.
		SettingsManager.settings = new Settings();
		SettingsManager.setQualityLevel(QualityLevel.Fastest, false);
		Settings s = SettingsManager.settings;
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.Equal(TerrainSmoothness.TerrainSmoothnessLow, s.terrainSmoothness);
		Assert.Equal(ViewDistance.ViewDistanceHigh, s.viewDistance);
		Assert.Equal(WaterMode.WaterModeSimple, s.waterMode);
		Assert.False(s.showFishInWater || s.usePostprocess || s.animatedFish);
		Assert.Equal(0f, s.shadowDistance);

		SettingsManager.setQualityLevel(QualityLevel.Beautiful, false);
		Assert.Equal(TerrainSmoothness.TerrainSmoothnessHigher, s.terrainSmoothness);
		Assert.True(s.usePostprocess && s.showFishInWater);
		Assert.False(s.useHighQualityMenu);
		Assert.Equal(100f, s.shadowDistance);

		// Passing true marks the level as own and keeps the current options, so Higher terrain
		// from Beautiful and the shadow distance of 222 both survive.
		s.shadowDistance = 222f;
		SettingsManager.setQualityLevel(QualityLevel.Fast, true);
		Assert.True(s.isOwnQualityLevel);
		Assert.Equal(TerrainSmoothness.TerrainSmoothnessHigher, s.terrainSmoothness);
		Assert.Equal(222f, s.shadowDistance);
	}
}
