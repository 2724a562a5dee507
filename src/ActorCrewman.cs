using UnityEngine;
using System.Collections;

// ActorCrewman. a crewman on deck
[AddComponentMenu("Fischkutter/Actor/Crewman")]
public class ActorCrewman : MonoBehaviour {
	public bool onBoard = true;

	// jumps over board and stays afloat where the boat goes down
	public IEnumerator LeaveSinkingShip(){
		onBoard = false;
		animation.Play("jump");
		yield return new WaitForSeconds(animation["jump"].length);
		// Detached only after the jump, so it stops following the sinking boat.
		transform.parent = null;
	}
}
