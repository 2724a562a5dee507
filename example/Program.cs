// The host's part (stand-in for the Unity player's build settings): registers the scenes, makes the prefabs and plays scene 0 on standard input.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Assets.Prefabs();
		Player.AddScene(0, "intro", Scenes.Intro);
		Player.AddScene(1, "main", Scenes.Menu);
		for (int level = 1; level <= 12; level++)
		{
			int n = level;
			Player.AddScene(n + 1, "level" + n, () => Levels.Level(n));
		}
		Player.Start(0);
		return Player.Run(Console.In, Console.Out);
	}
}
