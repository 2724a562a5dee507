/*
 * Draws an 800 by 600 settings window that reads and writes SettingsManager.settings directly on
 * each GUI pass. It covers quality presets, resolution and windowed mode, and audio volumes, plus
 * terrain, view distance, water, shadow and toggle options when isOwnQualityLevel is on. Each btn
 * helper draws one option and gives it the selected style when that option equals the current
 * value; a click returns true so the caller assigns the option. Update pushes sound volume, and
 * shadow distance in own-quality mode, to the engine every frame while the brick is active.
 * Settings are written out with SettingsManager.SaveSettings only when Back is pressed.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Menu Settings")]
public class MenuSettings : GUIBrick
{
	// GUI
	private int mywindowID;
	private GUIStyle style_window, styleControlButton, styleControlButtonSelected, styleControlLabel, styleBox, styleBoxResolution;
	
	// Strings
	private string[] strings;
	
	// Steuerung
	private Rect position;
	/// <summary>
	/// Scroll offset of the resolution list, kept between passes so the list does not jump back to
	/// the top.
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	
	private void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		styleControlButton = main_skin.GetStyle("ControlButton");
		styleControlButtonSelected = main_skin.GetStyle("ControlButtonSelected");
		styleControlLabel = main_skin.GetStyle("ControlLabel");
		styleBox = main_skin.GetStyle("box");
		styleBoxResolution = main_skin.GetStyle("box");
		strings = new string[3];
		strings[0] = Localization.GetLocString("menu_settings_title");
		strings[1] = Localization.GetLocString("menu_btn_back");
		strings[2] = Localization.GetLocString("menu_settings_controls");
		// Only the size matters here; OnGUI recomputes x and y on every pass.
		position = new Rect(0, 0, 800, 600);
	}
	
	// Buttons
	private bool btnQuality(QualityLevel level)
	{
		GUIStyle style = styleControlButton;
		// The highlight follows the engine's QualitySettings.currentLevel, not a value stored in
		// the settings.
		if(QualitySettings.currentLevel == level) style = styleControlButtonSelected;
		// The enum name doubles as the localization key for the button text.
		return GUILayout.Button(Localization.GetLocString(level.ToString()), style);
	}
	
	// Auflösung
	private bool btnResolution(Resolution res)
	{
		GUIStyle style = styleControlButton;
		// Only the resolution equal to Screen.currentResolution gets the selected style.
		if(res.Equals(Screen.currentResolution)) style = styleControlButtonSelected;
		// The localized format receives width, height and refresh rate as arguments 0, 1 and 2.
		return GUILayout.Button(string.Format(Localization.GetLocString("SettingsResolution_set"), res.width, res.height, res.refreshRate), style);
	}
	
	// Terrain
	private bool btnTerrainDetail(TerrainDetail opt)
	{
		GUIStyle style = styleControlButton;
		// Same pattern as btnQuality, compared against the stored terrainDetail instead of engine
		// state.
		if(SettingsManager.settings.terrainDetail == opt) style = styleControlButtonSelected;
		return GUILayout.Button(Localization.GetLocString(opt.ToString()), style);
	}
	
	private bool btnTerrainSmoothness(TerrainSmoothness opt)
	{
		GUIStyle style = styleControlButton;
		if(SettingsManager.settings.terrainSmoothness == opt) style = styleControlButtonSelected;
		return GUILayout.Button(Localization.GetLocString(opt.ToString()), style);
	}
	
	// Weitsicht
	private bool btnViewDistance(ViewDistance opt)
	{
		GUIStyle style = styleControlButton;
		if(SettingsManager.settings.viewDistance == opt) style = styleControlButtonSelected;
		return GUILayout.Button(Localization.GetLocString(opt.ToString()), style);
	}
	
	// Wasser
	private bool btnWaterMode(WaterMode opt)
	{
		GUIStyle style = styleControlButton;
		if(SettingsManager.settings.waterMode == opt) style = styleControlButtonSelected;
		return GUILayout.Button(Localization.GetLocString(opt.ToString()), style);
	}

	// Fenster
	private void wnd_Menu_Settings(int windowID)
	{
		GUILayout.BeginVertical();
			// Leaves room below the window's title bar.
			GUILayout.Space(36);
		
			// SubSections
			GUILayout.BeginHorizontal();
			// Qualität
			wndQuality();
			// Quality, resolution and audio boxes sit side by side in one horizontal row.
			wndResolution();
			wndAudio();
			GUILayout.EndHorizontal();
			
			// Qualität Detailstufen
			GUILayout.Space(24);
			// The advanced block appears on the same pass the toggle in wndQuality is switched on,
			// because wndQuality runs first.
			if (SettingsManager.settings.isOwnQualityLevel)
			{
				// This box holds only the section heading.
				GUILayout.BeginVertical(styleBox);
				GUILayout.Label(Localization.GetLocString("AdvancedMode"), styleControlLabel);
				GUILayout.Space(4);
				GUILayout.EndVertical();
				
				// Three columns follow: terrain options, then view distance, water and shadow,
				// then the toggles.
				GUILayout.BeginHorizontal();
				GUILayout.BeginVertical();
				// Terrain Detail
				wndTerrainDetail();
				// Terrain Smoothness
				wndTerrainSmoothness();
				GUILayout.EndVertical();
				
				GUILayout.BeginVertical();
				// Viewdistance
				wndViewDistance();
				wndWaterMode();
				wndShadow();
				GUILayout.EndVertical();
				
				GUILayout.BeginVertical();
				wndOtherSettings();
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			GUILayout.Space(24);
			
			GUILayout.FlexibleSpace();
			
			// Zurück
			GUILayout.BeginHorizontal();
			// Opens the controls screen without calling SaveSettings; changes so far stay only in
			// SettingsManager.settings.
			if (GUILayout.Button(strings[2]))
			{
				GUIInterface.SndClick();
				GUIInterface.GotoBrick("menu_settings", "menu_controls", false);
			}
			GUILayout.Space(36);
			if (GUILayout.Button(strings[1]))
			{
				GUIInterface.SndClick();
				// Settings are saved before switching back to the main menu.
				SettingsManager.SaveSettings();
				GUIInterface.GotoBrick("menu_settings", "menu_main", false);
			}
			GUILayout.EndHorizontal();
		
		GUILayout.EndVertical(); // Ende des Hauptlayouts
		
		// Änderung geschehen?
		if (GUI.changed) GUIInterface.SndClick();
	}
	
	private void wndShadow()
	{
		GUILayout.BeginVertical(styleBox);
			// Schatten
			GUILayout.Label((Localization.GetLocString("ShadowSettings") + ":").PadRight(16, ' ') + ((int)SettingsManager.settings.shadowDistance).ToString()+"%", styleControlLabel);
			GUILayout.Space(4);
			// Range 0 to 350; Update copies this to QualitySettings.shadowDistance only while
			// isOwnQualityLevel is set.
			SettingsManager.settings.shadowDistance = GUILayout.HorizontalSlider(SettingsManager.settings.shadowDistance, 0, 350);
		GUILayout.EndVertical();
	}
	
	private void wndWaterMode()
	{
		// water
		GUILayout.BeginVertical(styleBox);
			// The label shows the localized name of the water mode currently stored.
			GUILayout.Label(Localization.GetLocString("WaterMode")+": "+Localization.GetLocString(SettingsManager.settings.waterMode.ToString()), styleControlLabel);
			GUILayout.Space(4);
			// Each button assigns its own mode when clicked; btnWaterMode highlights whichever one
			// is stored.
			if (btnWaterMode(WaterMode.WaterModeRefractive)) SettingsManager.settings.waterMode = WaterMode.WaterModeRefractive;
			if (btnWaterMode(WaterMode.WaterModeReflective)) SettingsManager.settings.waterMode = WaterMode.WaterModeReflective;
			if (btnWaterMode(WaterMode.WaterModeSimple)) SettingsManager.settings.waterMode = WaterMode.WaterModeSimple;
		GUILayout.EndVertical();
	}
	
	private void wndViewDistance()
	{
		// viewdistance
		GUILayout.BeginVertical(styleBox);
			GUILayout.Label(Localization.GetLocString("ViewDistance")+": "+Localization.GetLocString(SettingsManager.settings.viewDistance.ToString()), styleControlLabel);
			GUILayout.Space(4);
			// Three view distance levels, listed from best to normal.
			if (btnViewDistance(ViewDistance.ViewDistanceBest))   SettingsManager.settings.viewDistance = ViewDistance.ViewDistanceBest;
			if (btnViewDistance(ViewDistance.ViewDistanceHigh))   SettingsManager.settings.viewDistance = ViewDistance.ViewDistanceHigh;
			if (btnViewDistance(ViewDistance.ViewDistanceNormal)) SettingsManager.settings.viewDistance = ViewDistance.ViewDistanceNormal;
		GUILayout.EndVertical();
	}
	
	private void wndOtherSettings()
	{
		GUILayout.BeginVertical(styleBox);
			GUILayout.Space(4);
			// Each toggle writes straight into the settings object; this class applies none of
			// them to the engine.
			SettingsManager.settings.usePostprocess = GUILayout.Toggle(SettingsManager.settings.usePostprocess, Localization.GetLocString("usePostprocess"));
			SettingsManager.settings.usePixelLight = GUILayout.Toggle(SettingsManager.settings.usePixelLight, Localization.GetLocString("usePixelLight"));
			SettingsManager.settings.showFishInWater = GUILayout.Toggle(SettingsManager.settings.showFishInWater, Localization.GetLocString("showFishInWater"));
			SettingsManager.settings.animatedFish = GUILayout.Toggle(SettingsManager.settings.animatedFish, Localization.GetLocString("animatedFish"));
			SettingsManager.settings.useWeather = GUILayout.Toggle(SettingsManager.settings.useWeather, Localization.GetLocString("useWeather"));
			SettingsManager.settings.useAnimatedWater = GUILayout.Toggle(SettingsManager.settings.useAnimatedWater, Localization.GetLocString("useAnimatedWater"));
			SettingsManager.settings.useSystemTime = GUILayout.Toggle(SettingsManager.settings.useSystemTime, Localization.GetLocString("useSystemTime"));
			SettingsManager.settings.useHighQualityMenu = GUILayout.Toggle(SettingsManager.settings.useHighQualityMenu, Localization.GetLocString("useHighQualityMenu"));
		GUILayout.EndVertical();
	}
	
	private void wndTerrainSmoothness()
	{
		// terrainSmoothness
		GUILayout.BeginVertical(styleBox);
			GUILayout.Label(Localization.GetLocString("TerrainSmoothness")+": "+Localization.GetLocString(SettingsManager.settings.terrainSmoothness.ToString()), styleControlLabel);
			GUILayout.Space(4);
			// Six smoothness levels, listed from best to lowest.
			if (btnTerrainSmoothness(TerrainSmoothness.TerrainSmoothnessBest))   SettingsManager.settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessBest;
			if (btnTerrainSmoothness(TerrainSmoothness.TerrainSmoothnessHigher)) SettingsManager.settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessHigher;
			if (btnTerrainSmoothness(TerrainSmoothness.TerrainSmoothnessHigh))   SettingsManager.settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessHigh;
			if (btnTerrainSmoothness(TerrainSmoothness.TerrainSmoothnessMedium))   SettingsManager.settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessMedium;
			if (btnTerrainSmoothness(TerrainSmoothness.TerrainSmoothnessLow))   SettingsManager.settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessLow;
			if (btnTerrainSmoothness(TerrainSmoothness.TerrainSmoothnessLowest))   SettingsManager.settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessLowest;
		GUILayout.EndVertical();
	}
	
	private void wndTerrainDetail()
	{		
		// terrainDetail
		GUILayout.BeginVertical(styleBox);
			GUILayout.Label(Localization.GetLocString("TerrainDetail")+": "+ Localization.GetLocString(SettingsManager.settings.terrainDetail.ToString()), styleControlLabel);
			GUILayout.Space(4);
			// Four detail levels, listed from best to low.
			if (btnTerrainDetail(TerrainDetail.TerrainDetailBest))   SettingsManager.settings.terrainDetail = TerrainDetail.TerrainDetailBest;
			if (btnTerrainDetail(TerrainDetail.TerrainDetailHigh))   SettingsManager.settings.terrainDetail = TerrainDetail.TerrainDetailHigh;
			if (btnTerrainDetail(TerrainDetail.TerrainDetailMedium)) SettingsManager.settings.terrainDetail = TerrainDetail.TerrainDetailMedium;
			if (btnTerrainDetail(TerrainDetail.TerrainDetailLow))    SettingsManager.settings.terrainDetail = TerrainDetail.TerrainDetailLow;
		GUILayout.EndVertical();
	}
	
	private void wndAudio()
	{
		// Audio
		GUILayout.BeginVertical(styleBox);
			GUILayout.Label(Localization.GetLocString("AudioSettings"), styleControlLabel);
			GUILayout.Space(12);
			GUILayout.Label((Localization.GetLocString("volume_sound") + ":").PadRight(16, ' ') + ((int)SettingsManager.settings.volume_sound).ToString()+"%", styleControlLabel);
			// Range 0 to 100; Update divides by 100 for AudioListener.volume.
			SettingsManager.settings.volume_sound = GUILayout.HorizontalSlider(SettingsManager.settings.volume_sound, 0f, 100f);
			GUILayout.Space(8);
			GUILayout.Label((Localization.GetLocString("volume_music") + ":").PadRight(16, ' ') + ((int)SettingsManager.settings.volume_music).ToString()+"%", styleControlLabel);
			// Music volume is stored here but not applied anywhere in this class.
			SettingsManager.settings.volume_music = GUILayout.HorizontalSlider(SettingsManager.settings.volume_music, 0f, 100f);
		GUILayout.EndVertical();
	}
	
	private void wndResolution()
	{
		// Resolution
		GUILayout.BeginVertical(styleBoxResolution);
			GUILayout.Label(Localization.GetLocString("SettingsResolution") + ": ", styleControlLabel);
			GUILayout.Space(4);
			// The list is capped at 50 pixels high, and the vertical scrollbar is always shown.
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, true, GUILayout.MaxHeight(50));
			// In the editor, 32 placeholder buttons fill the list instead of real modes, and
			// clicks on them do nothing.
			if(!Application.isEditor)
			{
				foreach(Resolution res in Screen.resolutions)	
				{
					// Both sides must be strictly larger, so 800x600 and 1024x600 are left out.
					if(res.width > 800 && res.height > 600)
					{
						// A click applies the resolution at once through SettingsManager.
						if(btnResolution(res)) SettingsManager.setResolution(res);
					}
				}
			}
			else
			{
				for(int i=0; i<32; i++)	
				{
					GUILayout.Button("TestResolition" + i, styleControlButton);
				}
			}
			GUILayout.EndScrollView();
			
			// Is Window
			SettingsManager.settings.screenIsWindow = GUILayout.Toggle(SettingsManager.settings.screenIsWindow, Localization.GetLocString("screen_isWindow"));
		GUILayout.EndVertical();
	}
	
	private void wndQuality()
	{
		// Quality
		GUILayout.BeginVertical(styleBox);
			string qualityLevel = Localization.GetLocString("SettingsQuality") + ": ";
			// With own quality on, the label shows that mode's name instead of the engine's
			// current preset.
			if(!SettingsManager.settings.isOwnQualityLevel) qualityLevel += Localization.GetLocString( QualitySettings.currentLevel.ToString());
			else qualityLevel += Localization.GetLocString("isOwnQualityLevel");
			
			GUILayout.Label(qualityLevel, styleControlLabel);
			GUILayout.Space(4);
			// Presets are listed from Fantastic down to Fastest; each click passes false as the
			// second argument.
			if (btnQuality(QualityLevel.Fantastic))    SettingsManager.setQualityLevel(QualityLevel.Fantastic, false);
			if (btnQuality(QualityLevel.Beautiful))    SettingsManager.setQualityLevel(QualityLevel.Beautiful, false);
			if (btnQuality(QualityLevel.Good))         SettingsManager.setQualityLevel(QualityLevel.Good, false);
			if (btnQuality(QualityLevel.Simple))       SettingsManager.setQualityLevel(QualityLevel.Simple, false);
			if (btnQuality(QualityLevel.Fast))         SettingsManager.setQualityLevel(QualityLevel.Fast, false);
			if (btnQuality(QualityLevel.Fastest))      SettingsManager.setQualityLevel(QualityLevel.Fastest, false);
			// This toggle shows or hides the advanced section of wnd_Menu_Settings.
			SettingsManager.settings.isOwnQualityLevel = GUILayout.Toggle(SettingsManager.settings.isOwnQualityLevel, Localization.GetLocString("isOwnQualityLevel"));
		GUILayout.EndVertical();
	}
	
	private void Update()
	{
		// Set Volume
		if (!gameObject.active || !ready) return;
		
		// Sound
		AudioListener.volume = SettingsManager.settings.volume_sound / 100f;

		// settings
		if (SettingsManager.settings.isOwnQualityLevel)
		{
			// Outside own-quality mode this class leaves the shadow distance to the selected
			// preset.
			QualitySettings.shadowDistance = SettingsManager.settings.shadowDistance;
		}
	}
	
	private void OnGUI()
	{
		// Anzeige
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Fenster
		position.x = Screen.width / 2 - 400;
		position.y = Screen.height / 2 - 300;
		// The rect returned by GUILayout.Window is stored, but x and y are overwritten on the next
		// pass, so only its size carries over.
		position = GUILayout.Window(mywindowID, position, wnd_Menu_Settings, strings[0], style_window);
	}
}
