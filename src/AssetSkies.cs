using UnityEngine;
using System;

/// <summary>
/// The explicit values keep each sky type's number fixed if members are reordered.
/// </summary>
public enum SkyType {
	day = 0,
	night = 1,
	dawn = 2
}

// one sky of the Environment: texture, haze colour, fog and whether it may rain
[Serializable()]
public class AssetSkies {
	public SkyType type;
	public Texture2D tex;
	public Color haze;
	public float fog;
	public bool can_rain;
}
