/*
 * Gathers inspector-assigned sound objects and audio clips on one component for other code to
 * reference, with no behavior of its own.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/SoundLibrary")]
public class SoundLibrary : MonoBehaviour{
	public GameObject WindSound;
	public GameObject RainSound;
	public GameObject[] OceanSound;
	public GameObject[] BoatOceanSound;
	
	public AudioClip[] Horn;
	
	public AudioClip[] Crash;
	
	public AudioClip[] HangarDoors;
	public AudioClip[] Switches;
	
	public AudioClip[] PivotarmStateChange;
	public GameObject PivotarmRotate;
	public GameObject PivotarmRope;
	
	public AudioClip MouseClick;
	public AudioClip MouseHover;
	public AudioClip Error;
	
	public AudioClip WindowHide;
	public AudioClip WindowShow;
	
	public AudioClip MissionSuccess;
	public AudioClip MissionFailed;
	public AudioClip Message;
	
	public AudioClip FeedbackOkay;
	public AudioClip FeedbackNotOkay;
}
