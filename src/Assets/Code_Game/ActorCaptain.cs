using UnityEngine;
using System.Collections;

// ActorCaptain. the captain at the helm
[AddComponentMenu("Fischkutter/Actor/Captain")]
public class ActorCaptain : MonoBehaviour {
	public bool isInCockpit;
	public Transform EyeBone;

	public IEnumerator Animation_SetAction(string action){ yield break; }
}
