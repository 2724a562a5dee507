using UnityEngine;

// states of the game, handled by StateControl
public enum GameState {
	startingUp = 0,
	mainMenu = 1,
	adminMenu = 2,
	inGame = 3
}

// how the engine starts (development), set on StateControl in the scene
public enum EngineStartMode {
	Normal = 0,
	AdminMenu = 1,
	CurrentSceneDebug = 2,
	CurrentSceneGame = 3
}

public enum GameMode {
	ModeNormal = 0,
	ModeDebug = 1
}

// why a mission ended; none when it was won
public enum FailMode {
	/// <summary>
	/// None is 0, the default of a FailMode field, so a field never set reads as a won mission.
	/// </summary>
	none = 0,
	time = 1,
	stuck = 2,
	sunk = 3,
	leftArea = 4,
	damagedEquipment = 5
}
