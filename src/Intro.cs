/*
 * Shows up to three release splash textures in turn, each for intro_duration seconds, then loads
 * scene 1. ShowIntros advances intro_shown and OnGUI draws that index full screen, while Update
 * lets any key skip straight to scene 1 once settings are ready.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Fischkutter/Intro")]
public class Intro : MonoBehaviour
{
    public int intro_shown = 0;
    public float intro_duration = 1.0f;

    Rect position;
    Color alpha;

    IEnumerator ShowIntros()
    {
        // A UnityEngine.Object tests true only when assigned, so an unset splash is skipped
        // without a wait.
        if (ReleaseConfiguration.Splashscreen1)
        {
            intro_shown = 0;
            yield return new WaitForSeconds(intro_duration);
        }
        if (ReleaseConfiguration.Splashscreen2)
        {
            intro_shown = 1;
            yield return new WaitForSeconds(intro_duration);
        }
        if (ReleaseConfiguration.Splashscreen3)
        {
            intro_shown = 2;
            yield return new WaitForSeconds(intro_duration);
        }

        StopAllCoroutines();
        Destroy(this);

        Application.LoadLevel(1);
    }

    void Update () {
        if (!SettingsManager.ready)
            return;

        if (Input.anyKeyDown)
        {
            StopAllCoroutines();
            Destroy(this);

            Application.LoadLevel(1);
        }
    }

    void Awake()
    {
        alpha = Color.white;
    }

    void OnGUI()
    {
        Texture2D[] splashes = { ReleaseConfiguration.Splashscreen1, ReleaseConfiguration.Splashscreen2, ReleaseConfiguration.Splashscreen3 };
        position = new Rect(0, 0, Screen.width, Screen.height);
        GUI.color = alpha;
        GUI.DrawTexture(position, splashes[intro_shown], ScaleMode.StretchToFill);
    }
	
	void Start ()
    {
        // Starts settings loading, which the ready check in Update waits on.
        SettingsManager.WakeUp();

        StartCoroutine(ShowIntros());
	}
}
