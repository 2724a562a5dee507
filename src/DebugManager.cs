/*
 * Sets the static isEnabled flag from whether a debug.enabled file sits in
 * SettingsManager.exePath, checked once after settings are ready, then removes itself; instances
 * woken after that finish destroy themselves at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[AddComponentMenu("Fischkutter/Debug Manager")]
public class DebugManager : MonoBehaviour 
{
	public static bool isEnabled = false;
	public static bool preferInternalDebug = false;
	public static bool executed = false;
	
	void Awake()
	{
		if (executed)
		{
			// Remove me - only one is allowed.
			Object.DestroyImmediate(this);
			return;
		}
		else
			StartCoroutine(WakeUp());
	}

	
	IEnumerator WakeUp()
	{
		while(!SettingsManager.ready)
			yield return 1;
			
		string path = SettingsManager.exePath + "/debug.enabled";
		if (File.Exists(path))
			isEnabled = true; else isEnabled = false;
			
		executed = true;
		DebugConsole.Log("DebugConsole enabled!");
		Destroy(this);
	}


}
