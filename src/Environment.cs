/*
 * Runs the day/night cycle and rain for a scene. Initialize must be called first: it picks a day
 * main sky and a dawn fade sky, reads settings on its first call and starts Update_DayNight, which
 * advances the clock each tick and calls Sky_DoUpdate and Weather_DoUpdate. Sky_DoUpdate turns the
 * clock into a sun angle and sets textures, lights, fog and ambient colour from it. Update then
 * keeps the sky domes over the main camera each frame and blends in rain fog.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Fischkutter/Environment")]
public class Environment : MonoBehaviour 
{
	private Vector3 planeXZ = new Vector3(1.0f, 0.0f, 1.0f);
	public bool isReady = false;
	public bool isCutscene = false;
	
    // Sunlight Controls for General 
    public float baseSunlight = 0.75f;
	public Color colorSunlight = new Color(0.95f, 0.783f, 0.542f);
    public Color skyMain = new Color(1.0f, 1.0f, 1.0f);
    public Color skyFade = new Color(0.686f, 0.672f, 0.498f);
    public bool sunHasFlares = false;
    private Flare sunLensflare = null;
	
	// Skies
	public AssetSkies[] Skies;
	public static bool useLightSunPixel = true;
	
	// ids for the sky
	public int  current_sky_id = 0;
	
	// for the main visible sky component and fading one.
	public AssetSkies currentMainSky;
	private SkyType currentMainSkyType;
	public AssetSkies currentFadeSky;
	private SkyType currentFadeSkyType;
	
	// how to switch the skies
	private bool currentFadeDawnSwitch;
	
	// Control the dawn/night progress
	private Flare sunBackup = null;
	public static Quaternion SunRotation = Quaternion.identity;
	
	// Time of the day active and factor
	public float dayHours = 0;
	public float dayStartAtHour = 0;
	public string _dayTime;
	/// <summary>
	/// Used as a composite format string taking hours, minutes and seconds in that order;
	/// Initialize replaces it once with the localized system_timeformat string.
	/// </summary>
	private string timeFormat = "HH:MM:SS";
	public float dayMinutes = 0;
	public float daySeconds = 0;
	public static string dayTime = "HH:MM:SS";
	/// <summary>
	/// Each tick adds dayTimeFactor*5 game seconds, and a built player ticks every 5 real seconds,
	/// so the clock runs dayTimeFactor times real time; in the editor ticks are 0.5 s apart, ten
	/// times faster still.
	/// </summary>
	public static float dayTimeFactor = 7.0f;

	// animation curves for the stuff
    public AnimationCurve crv_nightfall;
	public AnimationCurve crv_wind;
    public AnimationCurve crv_nightcloudcolor;
	public static bool dayNightActive = false;
	public static float dayDawningProgress = 0.0f;
	public float _dayNight;
	/// <summary>
	/// Ranges from -1 to 1: it is 1 at midnight and -1 at noon, being minus the cosine of the sun
	/// angle.
	/// </summary>
	public static float dayNight = 0.0f;
	
	// orbiting sun
	public float sunOrbitTilt = 45.0f;
	public float sunOrbitPan = 1.0f;

	// transforms
	public GameObject goSunVertex = null;
	public GameObject goSunPixel = null;
	public GameObject goSunOrbit = null;
	public GameObject goSkyMain = null;
	public GameObject goSkyFade = null;
	public GameObject goSkyWeather = null;
	public GameObject goSkyScene = null;
	public Camera camSky = null;
    private Light lightSunVertex = null;
    private Light lightSunPixel = null;

    // Particle Rain Components.
    public ParticleEmitter weatherEmitter;
	public int weatherStrengthLow = 15000;
	public int weatherStrengthUp = 30000;
	public float weatherTimer = 45.0f;
	public float weatherTimerBase = 45.0f;
	public float weatherTimerOffset = 45.0f;
	public bool  weatherActive = false;
	public bool  weatherEnabled;
	public bool weatherAllowedBySky;
	
	// Weather fog.
	public static float weatherFog = 5.0f;
	public static float weatherFogFactor = 0;
	public float  _weatherFog;
	public float weatherFogBase = 0.0f;
	
	// Editor override
	public bool weatherEditorOverride;
	
	// fog control
	private float additionalFog;
	private float additionalFogMax = 250.0f;
	
	// tempvar
	private float sky_fade_alpha;
	public Color sky_scene_color;
	private Color sky_color_night;
	public Color sky_ambient_day;
	public Color sky_ambient_night;
	public float sky_ambient_factor;
	public Color sky_ambient;
	
	private float sky_main_y;
	private float sky_fade_y;
	private float sky_scene_y;
	
	private Vector3 weatherPos;
	private Color forWeather;
	
	//
	// Methods
	//

	void Sky_Set(SkyType type, bool formain)
	{
		// Starts at a random index and walks all Skies circularly, so a random sky of the wanted
		// type is taken: with 5 skies and a start of 3, indices 3, 4, 0, 1, 2 are tried. If no sky
		// has the type, only current_sky_id changes.
		current_sky_id = UnityEngine.Random.Range(0, Skies.Length);
		for(int n = 0, i = current_sky_id; n < Skies.Length; n++, i = (i + 1) % Skies.Length)
		{
			if (Skies[i].type == type)
			{
				current_sky_id = i;
				
				if (formain)
				{
					currentMainSky = Skies[i];
					currentMainSkyType = type;
				}
				else
				{
					currentFadeSky = Skies[i];
					currentFadeSkyType = type;
				}
									
				Sky_Apply(formain);
				return;
			}
		}
	}
	
	void Sky_Apply(bool formain)
	{
		AssetSkies t;
		GameObject g;
		
		if (formain)
		{
			t = currentMainSky;
			g = goSkyMain;
		}
		else
		{
			t = currentFadeSky;
			g = goSkyFade;
		}
		
		g.renderer.material.SetTexture("_MainTex", t.tex);
	}
	

	//************************************
	// Method:    Update_DayNight
	// FullName:  Environment::Update_DayNight
	// Returns:   System.Collections.IEnumerator
	// 
	// tick the daytime procedural simulation and sync
	// everything with it accordingly.
	// 
	//************************************
	IEnumerator Update_DayNight()
	{
		DebugConsole.Log("[WORLD] started day night cycle");
		// Waits until the game runs, unless this is a cutscene; the cycle ends once neither holds.
		while(!isCutscene && !StateControl.Game_Running)
			yield return new WaitForEndOfFrame();
		
		while(StateControl.Game_Running || isCutscene)
		{
			while(!isCutscene && StateControl.Game_Paused)
				yield return new WaitForEndOfFrame();
			
			daySeconds += dayTimeFactor*5;
			daySeconds %= 86400; // day seconds max.
			Sky_DoUpdate();
			
			if (weatherEmitter != null)
				Weather_DoUpdate();
			
			_dayNight = dayNight;
			_weatherFog = weatherFog;
			
			// This interval must match the amounts Weather_DoUpdate subtracts from its timers (0.5
			// in the editor, 5 otherwise), so those timers count real seconds.
			if (Application.isEditor)
				yield return new WaitForSeconds(0.5f);
			else
				yield return new WaitForSeconds(5.0f);
		}
	}
	
	
	// Method by which sky is updated.
	public void Sky_DoUpdate()
	{
		// base
		dayMinutes = daySeconds/60;
		// Hours are offset by dayStartAtHour and wrapped: starting at 22 with daySeconds 10800
		// gives 180 minutes and hour (22+3)%24 = 1.
		dayHours = (dayStartAtHour + (dayMinutes/60)) % 24;
		dayTime = string.Format(timeFormat, (int)dayHours, (int)(dayMinutes%60), (int)(daySeconds%60)).Replace("-", ":");
		_dayTime = dayTime;
		
		// Determine the sun location.
		sunOrbitPan = 180.0f + (dayHours/24.0f)*360.0f;
		// Maps the hour to a sun angle: 0:00 gives 180, 6:00 gives 270, 12:00 gives 0 and 18:00
		// gives 90.
		sunOrbitPan %= 360.0f;
		
		// perform sky management based on Time
		if (currentMainSky == null)
		{
			if (sunOrbitPan < 180.0f)
				Sky_Set(SkyType.day, true); else
				Sky_Set(SkyType.night, true);
		}
		
		if (currentFadeSky == null)
			Sky_Set(SkyType.dawn, false);
		
		// Set orbit rotation	 After that remains the brutal magic.
		goSunOrbit.transform.localRotation = Quaternion.Euler(sunOrbitTilt, 0, 0);
		goSunVertex.transform.localRotation = Quaternion.Euler(0, sunOrbitPan, 0);
		goSunPixel.transform.localRotation = goSunVertex.transform.localRotation;
		
		// helper for day night
		dayNight = Mathf.Cos(Mathf.Deg2Rad * sunOrbitPan) * -1.0f;
		
		// OLD: Sky_Ambient.
		sky_ambient_factor = 1.0f -(((dayNight+1) / 2.0f));
		
		// Dawning Progress Factor.
		dayDawningProgress = Mathf.Pow(Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * sunOrbitPan)), 10);
		// dayDawningProgress, |sin(angle)|^10, peaks at 1 at 6:00 and 18:00 and stays near 0
		// elsewhere; at 8:00 (angle 300) it is about 0.24. Night counts as active only with a
		// night main sky and progress below 0.35.
		dayNightActive = (dayDawningProgress < 0.35f && currentMainSkyType == SkyType.night);
			
		// Angles above 270 are 6:00 to 12:00, where a night main sky becomes day; angles in (90,
		// 270] are 18:00 to 6:00, where a day sky becomes night. From 12:00 to 18:00 the main sky
		// is kept. Each swap flags the fade sky for renewal.
		if (sunOrbitPan > 270.0f)
		{
			if (currentMainSkyType == SkyType.night)
			{	
				DebugConsole.Log("[SKY] change main sky to day");
				Sky_Set(SkyType.day, true);
				currentFadeDawnSwitch = true;
			}
		}
		else if (sunOrbitPan > 90.0f)
		{
			if (currentMainSkyType == SkyType.day)
			{
				DebugConsole.Log("[SKY] change main sky to night");
				Sky_Set(SkyType.night, true);
				currentFadeDawnSwitch = true;
			}	
		}
			
		// The fade dome's alpha equals dayDawningProgress, so the fade sky is only re-picked once
		// that dome is nearly invisible and its texture change is not seen.
		if (currentFadeDawnSwitch && dayDawningProgress < 0.001f)
		{
			DebugConsole.Log("[SKY] change fade sky");
			Sky_Set(SkyType.dawn, false);
			currentFadeDawnSwitch = false;	
		}
		
		// Both sun lights are off from 18:00 to 6:00; otherwise they dim toward dawn and dusk: at
		// 8:00 intensity is about (1-0.24)*0.75 = 0.57 with the default baseSunlight.
		if ((sunOrbitPan > 90.0f) && (sunOrbitPan < 270.0f))
		{
            lightSunVertex.enabled = false;
            lightSunPixel.enabled = false;
		}
		else
		{
            lightSunVertex.enabled = true;
            lightSunVertex.intensity = (1.0f - dayDawningProgress) * baseSunlight;
            lightSunPixel.enabled = true;
            lightSunPixel.intensity = (1.0f - dayDawningProgress) * baseSunlight;
		}
		
		// Apply Fade Alpha
		sky_fade_alpha = dayDawningProgress;
		
		// Apply Color
		if (currentMainSky != null && currentFadeSky != null)
			sky_scene_color = Color.Lerp(currentMainSky.haze, currentFadeSky.haze, dayDawningProgress);
		
		sky_scene_color.a = 1;
		sky_color_night.a = sky_fade_alpha;
		
		goSkyFade.renderer.material.SetColor("_Color", sky_color_night);
		goSkyScene.renderer.material.SetColor("_Color", sky_scene_color);
		RenderSettings.fog = true;
		RenderSettings.fogColor = sky_scene_color;
		
		
		if (currentMainSky != null && currentFadeSky != null)
			weatherFogBase = Mathf.Lerp(currentMainSky.fog, currentFadeSky.fog, dayDawningProgress);
		else
			weatherFogBase = 0;
		
		if (camSky != null)
			camSky.backgroundColor = sky_scene_color;
		else
			DebugConsole.LogError("[ENV] setting bg color in camSky, null reference");
		
		// sky_ambient_factor is 0 at midnight and 1 at noon, so ambient moves from the night to
		// the day colour across the day.
		sky_ambient = Color.Lerp(sky_ambient_night, sky_ambient_day, sky_ambient_factor);
		RenderSettings.ambientLight = sky_ambient;
	}
	
	//
	// Weather Related Methods
	//
	
	// Handle Weather Appearance
	public void Weather_DoUpdate()
	{
		// Keeps the rain emitter 50 units in front of the sky camera and never below the ocean
		// surface height.
		weatherPos = camSky.transform.TransformPoint(Vector3.forward * 50.0f);
		weatherPos.y = Mathf.Max(weatherPos.y, LevelManager.OceanWaterY);
		weatherEmitter.gameObject.transform.position = weatherPos;
		
		// Rain permission follows whichever sky dominates: the main sky until dayDawningProgress
		// reaches 0.5, then the fade sky. Both skies must be set here.
		if (dayDawningProgress < 0.5f)
			weatherAllowedBySky = currentMainSky.can_rain;
		else
			weatherAllowedBySky = currentFadeSky.can_rain;
		
		// Rain alternates between an active phase timed by weatherTimer and a pause timed by
		// weatherTimerOffset; each new duration is 0.5 plus a random share of weatherTimerBase, so
		// 0.5 to 45.5 seconds with the default 45.
		if (weatherActive)
		{
			if (Application.isEditor)
				weatherTimer -= 0.5f; else
				weatherTimer -= 5.0f;	
			
			if (weatherTimer < 0.0f)
			{
				weatherTimerOffset = 0.5f + (UnityEngine.Random.value * weatherTimerBase);
				
				weatherActive = false;
				
			}
		}
		else
		{
			if (Application.isEditor)
				weatherTimerOffset -= 0.5f; else
				weatherTimerOffset -= 5.0f;	
			
			if (weatherTimerOffset < 0.0f)
			{
				weatherTimer = 0.5f + (UnityEngine.Random.value * weatherTimerBase);
				
				weatherEmitter.minEmission = weatherStrengthLow;
				weatherEmitter.maxEmission = weatherStrengthUp;
				weatherActive = true;
			}
		}
		
		// handle visibility.
		weatherEmitter.emit = ((weatherActive && weatherAllowedBySky) || weatherEditorOverride);
		weatherEmitter.gameObject.audio.enabled = ((weatherActive && weatherAllowedBySky) || weatherEditorOverride);
		
	}
	
	
	//
	// Method to reset the Day - no transition!
	//
	public void Initialize(Transform cam)
	{
		// Stops a previous Update_DayNight so only one cycle runs after re-initialization.
		StopAllCoroutines();
		
		currentFadeSky = null;
		currentMainSky = null;
		
		sky_main_y = goSkyMain.transform.position.y;
		sky_fade_y = goSkyFade.transform.position.y;
		sky_scene_y = goSkyScene.transform.position.y;
		
		// Runs on the first call only, since isReady is set at the end.
		if (!isReady)
		{
			weatherEnabled = SettingsManager.settings.useWeather;
			if (isCutscene)
				weatherEnabled = true; else weatherEnabled = false;
			
			if (weatherEmitter != null)
			{	
				// Once destroyed, the emitter compares equal to null, so Update_DayNight skips
				// Weather_DoUpdate.
				if (!weatherEnabled)
					DestroyImmediate(weatherEmitter.gameObject);
				else
				{
					weatherEmitter.transform.parent = cam;
					weatherEmitter.transform.localPosition = new Vector3(0, 35, 50);
					weatherEmitter.transform.localRotation = Quaternion.identity;
				
					weatherActive = false;
					// The first pause before rain is 25 seconds with a 35% chance, otherwise
					// random like later pauses.
					if (UnityEngine.Random.value < 0.35f)
						weatherTimerOffset = 25.0f; else
						weatherTimerOffset = 0.5f + (UnityEngine.Random.value * weatherTimerBase);
					weatherEmitter.emit = false;
				}
			}
			
			timeFormat =  Localization.GetLocString("system_timeformat");
		}
            
        if (!SettingsManager.settings.usePixelLight) 
        { 
            useLightSunPixel = false;
            lightSunPixel.renderMode = LightRenderMode.ForceVertex;
        }
        
        current_sky_id = UnityEngine.Random.RandomRange(0, (Skies.Length-1));
        
		Sky_Set(SkyType.day, true);
		Sky_Set(SkyType.dawn, false);
		
		// daySeconds is not reset, so after re-initialization the clock resumes at the new
		// dayStartAtHour plus the seconds already counted.
		Sky_DoUpdate();
		Sky_DoUpdate();
		
		StartCoroutine(Update_DayNight());
		
		isReady = true;
	}
	
	void Awake()
	{
		UpdateEditorSky();
	}
	
	void Update()
	{
		if(!isReady)
			return;
		// Sky domes follow the main camera in x and z but keep the heights recorded in Initialize,
		// so the sky never comes closer.
		goSkyFade.transform.position = new Vector3(Camera.mainCamera.transform.position.x, sky_fade_y, Camera.mainCamera.transform.position.z);
		goSkyWeather.transform.position = goSkyFade.transform.position;
		
		goSkyMain.transform.position = new Vector3(Camera.mainCamera.transform.position.x, sky_main_y, Camera.mainCamera.transform.position.z);
		goSkyScene.transform.position = new Vector3(Camera.mainCamera.transform.position.x, sky_scene_y, Camera.mainCamera.transform.position.z);
		
		// weather
		if ((weatherActive && weatherAllowedBySky) || weatherEditorOverride)
		{
			// Rain fog builds at 3 units per second up to additionalFogMax and clears at 5 per
			// second; after 50 s of rain it is 150, giving the weather dome an alpha of 0.6.
			additionalFog = Mathf.Clamp(additionalFog+Time.deltaTime*3.0f, 0.0f, additionalFogMax);
			forWeather = Color.Lerp(RenderSettings.fogColor, Color.black, 0.5f);
			forWeather.a = additionalFog/additionalFogMax;
			goSkyWeather.renderer.material.SetColor("_Color", forWeather);
            
            // remove sun lensflare
            if (lightSunVertex.flare != null)
            {
                sunBackup = lightSunVertex.flare;
                lightSunVertex.flare = null;
            }
		}
		else
		{
			additionalFog = Mathf.Clamp(additionalFog-Time.deltaTime*5.0f, 0.0f, additionalFogMax);
			
			// regain sun lensflare
			if (lightSunVertex.flare == null)
			{
				lightSunVertex.flare = sunBackup;
			}
		}
		

		goSkyWeather.active = (weatherActive || weatherEditorOverride);
		
		// Fog density is the capped total over 1000: a base of 5 plus 150 rain fog gives 0.155,
		// and the cap limits it to 0.25.
		weatherFog = Mathf.Min(weatherFogBase+additionalFog, additionalFogMax);
		RenderSettings.fogDensity =  weatherFog/1000.0f;
		
		SunRotation = goSunVertex.transform.rotation;
	}
	
	/// <summary>
	/// Called from Awake; caches the sun Light components that Initialize, Sky_DoUpdate and Update
	/// use, so it must run before them. goSunVertex must be set, while goSunPixel may be missing.
	/// </summary>
	public void UpdateEditorSky()
	{
		// set up the basic components. It is less config file but a painter preview
		goSkyFade.renderer.material.SetColor("_Color", skyFade);
		goSkyMain.renderer.material.SetColor("_Color", skyMain);
		
		// sunlight intensity and color.
		lightSunVertex = (Light)goSunVertex.GetComponent(typeof(Light));
		
		if (goSunPixel != null)
			lightSunPixel = (Light)goSunPixel.GetComponent(typeof(Light));
		
		if (lightSunPixel != null)
			lightSunPixel.color = colorSunlight;
		if (lightSunVertex != null)
			lightSunVertex.color = colorSunlight;
			
		if (lightSunPixel != null)
			lightSunPixel.intensity = baseSunlight;
		if (lightSunVertex != null)
			lightSunVertex.intensity = baseSunlight;
	}

}
