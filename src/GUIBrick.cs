using UnityEngine;
using System.Collections;

public class GUIBrick : MonoBehaviour {
	
	public int layer;
	public GUISkin main_skin;
	
	public bool startup;		// fade-In immediately on startup
	public bool fade;			// set "true" to fade-in on OnEnable and Fade-out on OnDisable
	public float source_alpha;
	public bool ready;			// Order in the GUI output
	
	public float target_alpha = 1.0f;
	public float alpha = 1.0f;

	protected Color gui_color = new Color(1,1,1,1);	// initial value as white and full alpha for every GUI element

	
	
	/**
	 * Fades GUIs in
	 * Only increasing of the alpha value (argument of alpha value)
	 */
	public IEnumerator fade_in() {
		// time advances by frame time up to 1, so the fade takes about one second at any frame
		// rate.
		float time = 0.0f;
		while(time < 1f) {
			alpha = Mathf.Lerp (source_alpha, target_alpha, time);
			yield return 1;

			time += Time.deltaTime;
		} 
		// The last step may stop short of 1, so snap to the target.
		alpha = target_alpha;
	}


	
	
	/**
	 * Fades GUIs out
	 * Decreasing the alpha value (argument of alpha value)
	 */
	public IEnumerator fade_out() {
		float time = 1f;
		
		while(time > 0f) {
			alpha = Mathf.Lerp (source_alpha, target_alpha, time);
			yield return 1;
			
			time -= Time.deltaTime;
		}
		
		alpha = source_alpha;
		gameObject.SetActiveRecursively(false);
	}

	private void fade_out_caller() {
		StartCoroutine(fade_out());
	}



	
	void OnEnable() {
		if (ready) {
			if(fade) {
				StartCoroutine(fade_in());
			}
		}
	}
	
	
	
	void OnDisable() {
		if (alpha > 0 && fade) {
			if(ready) {
				// Coroutines don't run on inactive objects, so it is reactivated for the fade;
				// fade_out deactivates it again.
				gameObject.active = true;
				fade_out_caller();
			}
		}
	}
	
	
	void Awake() {
	}
	
}
