using UnityEngine;

// kinds of fishing equipment; the names are localisation keys
public enum EquipmentType {
	/// <summary>
	/// The values index EquipmentControl.Prefabs, so renumbering or inserting a value changes which
	/// prefab each type gets.
	/// </summary>
	none = 0,
	smallNet = 1,
	mediumNet = 2,
	largeNet = 3,
	surfaceLine = 4,
	groundLine = 5,
	smallHoopNet = 6,
	mediumHoopNet = 7,
	largeHoopNet = 8,
	smallTraps = 9,
	largeTraps = 10,
	trapLifter = 11
}

// who a piece of equipment created by EquipmentControl belongs to
public enum EquipControlState {
	owned = 0
}
