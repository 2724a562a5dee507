using UnityEngine;

[AddComponentMenu("Fischkutter/Control/GUI Cam")]
public class GUICamControl : MonoBehaviour {
	
	// Liegt im Spiel ein GameObject als Bezugspunkt vor
	public GameObject Player;
	
	
	private bool isReady;
	
	private Vector3 pos;
	private Quaternion rot;
	
	// Abstimmungsvariablen
	private float old_y;
	private float new_y;
	
	
	/// <summary>
	/// Runs just before this camera renders, so the full map mesh is hidden for this camera's pass.
	/// </summary>
	private void OnPreRender() {
		// Disable the render mesh, while rendering a map in the GUI to reduce the amount of rendered objects by half!
		LevelManager.instance.GUIMapAll.renderer.enabled = false;
	}
	
	void Update () {
		if(Player != null) {
			
			if(isReady) { 
				
				old_y		= pos.y;
				pos			= Player.transform.position;						// Abstraction in array 
				new_y		= pos.y + 10;
				
				// Zoom widens with boat speed, e.g. speed 2.5 gives 100 + (int)(150 * 0.5) = 175,
				// speed 5 gives 250. The cast truncates the speed term.
				camera.orthographicSize = 100 + (int)(150 * Mathf.Abs(PlayerBoat.boatSpeed / 5));
				
				// Eases the height toward ten units above the player instead of snapping; at 60
				// fps each frame covers about 3% of the gap.
				pos.y		= Mathf.Lerp(old_y, new_y, 2 * Time.deltaTime);		// height
				transform.position = pos;										// Übertagung.. uh.. Übergabe?
				
				rot			= Player.transform.rotation;
				transform.rotation = Quaternion.Euler(90, rot.eulerAngles.y, 0);
				
			} 
		}
	}
	
	
	
	public void Initialize() {
		
		// Ship-Minimap! :)
		camera.cullingMask = LayerManager.CreateInclusiveMask(new int[]{(int)Layer.GUIMap, (int)Layer.IgnoreRaycast});
		// The camera stays idle until its object is activated again.
		gameObject.active = false;
		camera.enabled	= true;
		isReady = true;
		
	}	
	
	
	void Awake () {
		
	}
}
