using UnityEngine;

// Boat. the boat's lights and flares and their switches, and its name
[AddComponentMenu("Fischkutter/Boat")]
public class Boat : MonoBehaviour {
	public Light[] boatLights;				// 0: front, 1: back
	public LensFlare[] fogLights;
	public bool lightFrontOn;
	public bool lightBackOn;
	public bool lightFogOn;
	public TextMesh nameplate;

	/// <summary>
	/// Only changes the nameplate text; nameplate must be assigned in the inspector.
	/// </summary>
	public void setName(string boatName){
		nameplate.text = boatName;
	}
}
