using UnityEngine;

// what a SpawnMarker places in the level
public enum SpawnType {
	PlayerBoat = 0,
	FishTrapSmall = 1,
	FishTrapLarge = 2
}
