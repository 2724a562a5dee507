using UnityEngine;

// which markers the level shows (LevelManager)
public enum LevelMarkerMode {
	/// <summary>
	/// SwitchMarkerMode cycles through these: none, then mission only, then all, then none again.
	/// </summary>
	noLevelMarkers = 0,
	showMissionOnly = 1,
	showAllMarkers = 2
}
