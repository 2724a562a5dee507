using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;


[AddComponentMenu("Fischkutter/Cutscene")]
public class Cutscene : MonoBehaviour 
{
	public static Cutscene instance;
	public bool isReady = false;
	public Camera cam;
	public Environment Environment;
	
	public GameObject Ocean;
	public GameObject LevelObjects;
	public GameObject[] Terrain;
	
	public AudioSource music;
	private bool timesetting;
    private GlowThresholdEffect bloom;

	void Start () 
	{
		StartCoroutine(StartScene());
	}

	IEnumerator StartScene()
	{
		// Start cannot block, so this coroutine polls once per frame end until settings,
		// localization and player profiles have all loaded.
		while(!SettingsManager.ready || !Localization.ready || !PlayerProfiles.ready)
			yield return new WaitForEndOfFrame();
		
		DebugConsole.Log("MenuScene ready!");
		GUIInterface.speaker = cam.gameObject.audio;
		
		Environment.camSky = cam;
		
		// The sky color temperature is set based on ingame time
		// when this is not enabled, we store a random time value
		if (SettingsManager.settings.useSystemTime)
			Environment.dayStartAtHour = DateTime.Now.Hour;
		else
			Environment.dayStartAtHour = 10 + UnityEngine.Random.RandomRange(0, 4);
				
		// Remembers which time mode the sky was built with, so Update can detect a toggle.
		timesetting = SettingsManager.settings.useSystemTime;
		
		// set the day factor for transition
		Environment.dayTimeFactor = 3.0f;
		
		// and initialize the environment
		Environment.Initialize(cam.transform);
		
        bloom = (GlowThresholdEffect)cam.gameObject.GetComponent(typeof(GlowThresholdEffect));
        bloom.enabled = SettingsManager.settings.usePostprocess;

        // register it to state control
        StateControl.instance.currentEnvironment = Environment;
        
		// wait for everything to call readyness
		isReady = true;

		yield return 1;
	}
	

	void Update()
	{
		// Update runs before the coroutine finishes, and bloom is unset until then.
		if(!isReady)
			return;

        // Reapplied every frame so settings changes show up live; music volume maps 0–100 to 0–1.
        bloom.enabled = SettingsManager.settings.usePostprocess;

        // Update audio volume
        music.volume = SettingsManager.settings.volume_music / 100.0f;

        // Rebuilds only on a toggle; the random start hour falls in 10 to 13.
        if (timesetting != SettingsManager.settings.useSystemTime)
        {           
            // The sky color temperature is set based on ingame time
            // when this is not enabled, we store a random time value
            if (SettingsManager.settings.useSystemTime)
                Environment.dayStartAtHour = DateTime.Now.Hour;
            else
                Environment.dayStartAtHour = 10 + UnityEngine.Random.RandomRange(0, 4);
                    
            timesetting = SettingsManager.settings.useSystemTime;
			
            // and initialize the environment
            Environment.Initialize(cam.transform);
        }
	}

	void Awake()
	{
		// Awake runs before any Start, so the instance is set before other scripts read it.
		instance = this;
	}

}
