using UnityEngine;

// Trap. a fish trap in the water, lifted by a trap lifter
public class Trap : MonoBehaviour {
	public int catchAmount;					// kg of the mission's catch inside
}
