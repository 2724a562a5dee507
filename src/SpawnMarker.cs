/*
 * Marks a scene object as a spawn point of a given type, with a GUI marker.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/Spawn Marker")]
public class SpawnMarker : MonoBehaviour{
	public SpawnType markertype = SpawnType.PlayerBoat;
	public GameObject GUIMarker;
}
