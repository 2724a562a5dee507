// The host's part (stand-in for Unity's prefab assets): the asset store's prefabs and level textures.
using System;
using UnityEngine;
using static Art;

static class Assets
{
	public static void Fill(AssetStore store)
	{
		store.LevelMapTextures = Texs("tex_levelmap", 12);
		store.LevelSonarTextures = Texs("tex_levelsonar", 12);
	}
}
