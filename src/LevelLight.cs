/*
 * Switches a scene light and its lens flare on or off from the Environment's day-night and fog
 * values, polling in a coroutine. Start picks the coroutine by scene name. Where the name contains
 * "main", it keeps the light's authored range and polls every second, also applying the quality
 * setting. Elsewhere it zeroes the range, forces vertex lighting and polls every two seconds.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Fischkutter/Level/Light")]
public class LevelLight : MonoBehaviour
{
    LensFlare flare;
    public bool isFoglight = false;

    /// <summary>
    /// Recorded in Start only in scenes whose name contains "main", which are also the only ones
    /// running UpdateMe, its sole reader.
    /// </summary>
    float myRange;

    IEnumerator UpdateMe()
    {
        while (true)
        {
            if (flare != null)
                flare.enabled = Environment.dayNightActive;

            if (light != null)
            {
                if (isFoglight)
                {
                    // Fog lights come on earlier: with dayNight 0.1 and fog 0 a fog light is on
                    // while a normal light (threshold 0.2) stays off; fog above 3 turns fog lights
                    // on regardless of dayNight.
                    light.enabled = (Environment.dayNight > 0.05f || Environment.weatherFog > 3.0f) ? true : false;
                }
                else
                {
                    light.enabled = (Environment.dayNight > 0.2f) ? true : false;
                }

                if (SettingsManager.settings.useHighQualityMenu)
                {
                    light.renderMode = LightRenderMode.ForcePixel; 
                    light.range = myRange;
                }
                else
                {
                    light.renderMode = LightRenderMode.ForceVertex;

                    // In low quality a fog light gets range 0, while normal lights keep their
                    // recorded range.
                    if (isFoglight)
                        light.range = 0;
                    else
                        light.range = myRange;
                }
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    IEnumerator UpdateGame()
    {
        while (true)
        {
            if (flare != null)
                flare.enabled = Environment.dayNightActive;

            // Only toggles the light; range and render mode stay as Start set them.
            if (light != null)
            {
                if (isFoglight)
                {
                    light.enabled = (Environment.dayNight > 0.05f || Environment.weatherFog > 3.0f) ? true : false;
                }
                else
                {
                    light.enabled = (Environment.dayNight > 0.2f) ? true : false;
                }
            }

            yield return new WaitForSeconds(2.0f);
        }
    }

    void Start()
    {
        if (light != null)
        {
            if (Application.loadedLevelName.Contains("main"))
            {
                if (SettingsManager.settings.useHighQualityMenu)
                {
                    if (isFoglight)
                        light.shadows = LightShadows.Soft;

                    light.renderMode = LightRenderMode.ForcePixel;
                }

                myRange = light.range;
            }
            else
            {
                light.range = 0;
                light.renderMode = LightRenderMode.ForceVertex; 
            }
        }

        flare = (LensFlare)GetComponent(typeof(LensFlare));

        if (Application.loadedLevelName.Contains("main"))
            StartCoroutine(UpdateMe());
        else
            StartCoroutine(UpdateGame());
    }
}
