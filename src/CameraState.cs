using UnityEngine;

// camera states of CameraControl; (int)state is the slot in CameraControl.lookAtObjects
public enum CameraState {
	/// <summary>
	/// Values are slot indices, so inserting a state shifts every later slot.
	/// </summary>
	debug = 0,
	game_outside = 1,
	game_ego = 2,
	game_cockpit = 3,
	game_follow = 4,
	game_top = 5,
	game_back = 6,
	game_cutscene = 7,
	menu_level = 8,
	menu_replay = 9,
	menu_help = 10,
	menu_briefing = 11
}
