/*
 * Turns fog off only while the camera it sits on renders, and enables the full-map renderer for
 * that render.
 */
using UnityEngine;
[AddComponentMenu("Fischkutter/Global Manager/GUI Map")]
public class GUIMap : MonoBehaviour
{
	
	void OnPreRender ()
	{
		RenderSettings.fog = false;
		LevelManager.instance.GUIMapAll.renderer.enabled = true;
	}
	
	void OnPostRender ()
	{
		RenderSettings.fog = true;
	}
	
}
