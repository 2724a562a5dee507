using UnityEngine;

// Trap. a fish trap in the water
public class Trap : MonoBehaviour {
}
