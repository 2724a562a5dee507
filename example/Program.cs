// The host's part (stand-in for the Unity player's build settings): registers the scenes, makes the prefabs and plays scene 0 on standard input.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Player.AddScene(0, "intro", Scenes.Intro);
		Player.AddScene(1, "main", Scenes.Menu);
		Player.Start(0);
		return Player.Run(Console.In, Console.Out);
	}
}
