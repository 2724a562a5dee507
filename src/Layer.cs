using UnityEngine;

// Unity layer indices used by the game (IgnoreRaycast is Unity's, GUIMap a user layer)
public enum Layer {
	IgnoreRaycast = 2,
	/// <summary>
	/// The values must equal the layer indices configured in the Unity project.
	/// </summary>
	GUIMap = 8
}
