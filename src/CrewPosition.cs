using UnityEngine;

// places of the crew on the boat; (int)position indexes PlayerBoat.CrewNodes
public enum CrewPosition {
	/// <summary>
	/// The order is not spatial; each value must match its node's slot in CrewNodes.
	/// </summary>
	front = 0,
	backRight = 1,
	middleFrontRight = 2,
	middleBackLeft = 3,
	backLeft = 4,
	middleBackRight = 5,
	middleFrontLeft = 6
}
