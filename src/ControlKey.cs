using UnityEngine;

// the player's controls; (int)key is saved in controls.xml, so the numbers must stay; the names are localisation keys
public enum ControlKey {
	systemMenu = 0,
	systemConsole = 1,
	systemScreenshot = 2,
	steerAccel = 3,
	steerBrake = 4,
	steerLeft = 5,
	steerRight = 6,
	hudSwitch3dMarker = 7,
	hudSwitchMap = 8,
	hudShowMissionInfo = 9,
	hudShowBigMap = 10,
	camOutside = 11,
	camEgo = 12,
	camCockpit = 13,
	camFollow = 14,
	camTop = 15,
	camBack = 16,
	actionLightFront = 17,
	actionLightBack = 18,
	actionLightFog = 19,
	actionStoreDoors = 20,
	actionPivotarmsLeft = 21,
	actionPivotarmsRight = 22,
	/// <summary>
	/// New keys go after actionHorn with the next number, 24.
	/// </summary>
	actionHorn = 23
}

public enum ControlMode {
	none = 0
}
