/*
 * Moves a marker under the map object and keeps it one unit above the ocean surface at its
 * target's x and z. Unless attachment is manual, it also turns with the target's heading.
 */
using UnityEngine;
[AddComponentMenu("Fischkutter/GUI/Marker")]
public class GUIMapMarker : MonoBehaviour
{
	public Transform attached;
	public bool manualAttachment = false; // true, if the script shouldn't handle parent-child automatically

	void Start ()
	{
		if (!manualAttachment)
			attached = this.transform.parent;
		
		if (LevelManager.instance != null)
			this.transform.parent = LevelManager.instance.GUIMap.transform;
		
		// The scale is doubled once, after the marker moves under the map object.
		this.transform.localScale *= 2;
	}

	void Update ()
	{
		if (attached == null) return;
		
		this.transform.position = new Vector3 (attached.position.x, LevelManager.OceanWaterY + 1, attached.position.z);
		
		if (!manualAttachment)
			this.transform.rotation = Quaternion.Euler (new Vector3 (0, attached.rotation.eulerAngles.y, 0));
	}
	
}
