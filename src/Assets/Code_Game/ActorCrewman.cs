using UnityEngine;
using System.Collections;

// ActorCrewman. a crewman on deck
[AddComponentMenu("Fischkutter/Actor/Crewman")]
public class ActorCrewman : MonoBehaviour {
	public bool onBoard = true;

	public IEnumerator LeaveSinkingShip(){ yield break; }
}
