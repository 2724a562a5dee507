/*
 * Decides once per session whether cheats are on, using the static executed flag; any later
 * instance destroys itself in Awake. The coroutine waits until SettingsManager is ready, then
 * turns cheats on if a cheats.enabled file exists next to the executable. Otherwise the component
 * removes itself.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[AddComponentMenu("Fischkutter/Cheats")]
public class Cheats : MonoBehaviour{
    public static bool preferInternalDebug = true;
    public static bool areEnabled;
    public static bool executed;
    void Awake()
    {
        if(executed == true)
        {
            DestroyImmediate(this);
            return;
        }
        StartCoroutine(WakeUp());
    }

    IEnumerator WakeUp()
    {
        while (!SettingsManager.ready)
        {
            // Waits one frame per check, so exePath is read only after settings are ready.
            yield return 1;
        }

        string path = SettingsManager.exePath + "/cheats.enabled";
        if (File.Exists(path))
        {
            areEnabled = true;
        }
        else
        {
            areEnabled = false;
        }

        // Set before any destroy, so instances created later remove themselves at once.
        executed = true;

        if(areEnabled == false)
        {
            DestroyImmediate(this);
        }
        else
        {
            DebugConsole.Log("Cheats are enabled!");
        }
    }
}
