using UnityEngine;
using System.Collections;

// ActorCaptain. the captain at the helm
[AddComponentMenu("Fischkutter/Actor/Captain")]
public class ActorCaptain : MonoBehaviour {
	public bool isInCockpit;
	public Transform EyeBone;

	// plays the action (e.g. "gearleft", "gearright") and waits until it is done
	public IEnumerator Animation_SetAction(string action){
		animation.Play(action);
		// Waits the clip's full length, so a caller yielding on this resumes when it ends.
		yield return new WaitForSeconds(animation[action].length);
	}
}
