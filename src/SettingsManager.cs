/*
 * Holds display, quality and detail options in a serializable Settings object and saves it as
 * settings.xml in a per-platform data folder. WakeUp is run by the first component's Awake. It
 * finds the executable folder, picks the data folder, and loads the file or writes defaults. It
 * then applies resolution and quality and sets ready, which start-up code waits on.
 * setQualityLevel drives Unity's quality level and, unless the level is user-defined, rewrites the
 * detail options to a preset.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

[Serializable()]
public class Settings {
	/// <summary>
	/// Constants are static, so XmlSerializer does not write them.
	/// </summary>
	public const bool useManualControl = true;
	
	public const int treeBaseDistance = 1500;
	public const int detailBaseDistance = 100;
	public const int texBaseDistance = 1000;
	
	public int screenWidth = 1024;
	public int screenHeight = 768;
	public bool screenIsWindow = false;
	public int screenHz = 60;
	
	/// <summary>
	/// Indexed by Unity's quality level value, from Fastest 0 to Fantastic 5, so Good (3) gives 75.
	/// </summary>
	public float[] baseShadowDistances = {0f, 30f,50f,75f,100f,150f};
	
	public QualityLevel definedQualityLevel = QualityLevel.Good;
	public bool isOwnQualityLevel = false;

	public float volume_sound = 50f;
	public float volume_music = 50f;
	
	public ViewDistance viewDistance = ViewDistance.ViewDistanceNormal;
	public TerrainSmoothness terrainSmoothness = TerrainSmoothness.TerrainSmoothnessHigh;
	public TerrainDetail terrainDetail;
	public WaterMode waterMode = WaterMode.WaterModeRefractive;
	public bool animatedFish = true;
	public bool showFishInWater = true;
	public FishCount fishAmount = FishCount.maximum;
	public bool useBirds = true;
	public bool usePixelLight = true;
	public bool usePostprocess = true;
	public bool useWeather = true;
	public bool useAnimatedWater = true;
	public bool useSystemTime = true;
	public bool useHighQualityMenu = true;
	public float shadowDistance = 100f;
}

[AddComponentMenu("Fischkutter/Settings Manager")]
public class  SettingsManager : MonoBehaviour{
	public static string MyDocumentsPath;
	public static string exePath;
	public static string settingsPath;
	
	public static bool useUserProfiles = true;
	
	public static string MyDocumentsFolder = "Fischkutter DEV";
	public static bool hasMyDocumentsPath = false;
	
	public static SettingsManager instance;
	public static bool ready = false;
	
	public static Settings settings = new Settings();
	
	
	public static void SaveSettings(){
		string xmlFile = settingsPath;
		XmlSerializer mySerializer = new XmlSerializer(typeof(Settings));
		TextWriter mySWriter = new StreamWriter(xmlFile,false,Encoding.Unicode);
		mySerializer.Serialize(mySWriter, settings);
		mySWriter.Close();
	}
	
	public static void LoadSettings(){
		string xmlFile = settingsPath;
		XmlSerializer mySerializer = new XmlSerializer(typeof(Settings));
		FileStream myFileStream = new FileStream(xmlFile, FileMode.Open);
		
		XmlTextReader myXmlReader = new XmlTextReader(myFileStream);
		myXmlReader.XmlResolver = null;
		try{
			settings = (Settings) mySerializer.Deserialize(myXmlReader);
		}catch(InvalidOperationException){
			// a broken or cut off file: the default settings stay
		}finally{
			myXmlReader.Close();
		}
	}
	
	void Awake(){
		if(ready){
				// ready is only set at the end of WakeUp, so only components created after setup
				// remove themselves.
				DestroyImmediate(this);
				return;
		}
		WakeUp();
	}
	
	public static void WakeUp(){
		string t = Application.dataPath;
		
		if(!Application.isEditor){
			// Cutting at the last slash turns a/b/c_Data into a/b, the folder above the data
			// folder.
			exePath = t.Remove(t.LastIndexOf("/"));
		}else{
			exePath = t;
		}
		
		DebugConsole.Log(exePath);
		t = exePath+"/advancedusermode.enabled";
		// The marker file decides, on Windows only, between the user's Documents folder and a
		// _config folder beside the executable.
		if(File.Exists(t)){
			useUserProfiles = true;
		}else{
			useUserProfiles = false;
		}
		
		settingsPath = getMyDocumentsDataPath()+"settings.xml";
		// Fresh defaults are set first, so a load that fails keeps them.
		settings = new Settings();
		if(File.Exists(settingsPath)){
			LoadSettings();
		}else{
			SaveSettings();
		}
		
		setResolution();
		// When the stored level is not user-defined, the preset is reapplied and overrides detail
		// flags read from the file.
		setQualityLevel(settings.definedQualityLevel,settings.isOwnQualityLevel);
		
		ready = true;
		DebugConsole.Log("Settings Ready");
	}
	
	/// <summary>
	/// Computes the folder once and caches it, so later changes to MyDocumentsFolder or
	/// useUserProfiles have no effect. On Windows with user profiles it reads the Documents
	/// location from the current user's Shell Folders registry key. Unknown platforms get an empty
	/// string, which makes file names relative paths.
	/// </summary>
	public static string getMyDocumentsDataPath(){
		DebugConsole.Log("Documents Folder: "+MyDocumentsFolder);
		if(!hasMyDocumentsPath){
			if(Application.platform == RuntimePlatform.WindowsPlayer){
				if(useUserProfiles){
					Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
						@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
					string path = key.GetValue("Personal") + "\\" + MyDocumentsFolder+"\\";
	
					if(!Directory.Exists(path)){
						Directory.CreateDirectory(path);
					}
					MyDocumentsPath = path;
				}else{
					MyDocumentsPath = exePath+"/_config/";
					if(!Directory.Exists(MyDocumentsPath)){
						Directory.CreateDirectory(MyDocumentsPath);
					}
				}
			}else if(Application.platform == RuntimePlatform.OSXPlayer){
				MyDocumentsPath = exePath+"/_config/";
			}else if(Application.platform == RuntimePlatform.OSXEditor){
				MyDocumentsPath = exePath+"/_config/";
			}else{
				MyDocumentsPath = "";
			}
			hasMyDocumentsPath = true;
		}
		return MyDocumentsPath;
	}
	
	/// <summary>
	/// Steps Unity's quality one level at a time to match, then stores level and isown, without
	/// writing the file. Only preset levels take their shadow distance from the table, while
	/// user-defined levels keep their saved flags. Presets start at best and lower cumulatively, so
	/// Good drops postprocessing and the high-quality menu, and Fast also loses birds, fish in
	/// water and refractive water.
	/// </summary>
	public static void setQualityLevel(UnityEngine.QualityLevel level, bool isown){
		while(QualitySettings.currentLevel > level){
			QualitySettings.DecreaseLevel();
		}
		while(QualitySettings.currentLevel < level){
			QualitySettings.IncreaseLevel();
		}
		
		settings.isOwnQualityLevel = isown;
		settings.definedQualityLevel = level;
		if(!isown){
			settings.shadowDistance = settings.baseShadowDistances[((int)QualitySettings.currentLevel)];
		}
		
		QualitySettings.shadowDistance = settings.shadowDistance;
		
		if(isown){
			return;
		}
		
		settings.usePixelLight = true;
		settings.animatedFish = true;
		settings.usePostprocess = true;
		settings.showFishInWater = true;
		settings.useHighQualityMenu = true;
		
		settings.useAnimatedWater = true;
		settings.useBirds = true;
		
		settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessBest;
		settings.terrainDetail = TerrainDetail.TerrainDetailBest;
		settings.viewDistance = ViewDistance.ViewDistanceBest;

		settings.waterMode = WaterMode.WaterModeRefractive;

		if(level < QualityLevel.Fantastic){
			settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessHigher;
			settings.useHighQualityMenu = false;
		}
		
		if(level < QualityLevel.Beautiful){
			settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessHigh;
			
			settings.usePostprocess = false;
		}
		
		if(level < QualityLevel.Good){
			settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessMedium;
			settings.terrainDetail = TerrainDetail.TerrainDetailHigh;

			settings.usePostprocess = false;
			settings.useAnimatedWater = false;
			settings.animatedFish = false;
			settings.useBirds = false;
		}
		
		if(level < QualityLevel.Simple){
			settings.terrainSmoothness = TerrainSmoothness.TerrainSmoothnessLow;
			settings.terrainDetail = TerrainDetail.TerrainDetailMedium;
			settings.showFishInWater = false;
			settings.viewDistance = ViewDistance.ViewDistanceHigh;
			
			settings.waterMode = WaterMode.WaterModeSimple;
		}
	}
	
	public static void setResolution(){
		// The editor keeps its own window; otherwise the display is fullscreen unless
		// screenIsWindow is set.
		if(!Application.isEditor){
			Screen.SetResolution(settings.screenWidth,settings.screenHeight,!settings.screenIsWindow);
		}
		DebugConsole.Log(string.Format("set resolution: {0}x{1}",settings.screenWidth,settings.screenHeight,settings.screenHz));
	}
	public static void setResolution(Resolution res){
		// Enforces at least 1024x768, so 800x600 becomes 1024x768 and 1920x1080 stays.
		settings.screenWidth = Mathf.Max(res.width,1024);
		settings.screenHeight = Mathf.Max(res.height,768);
		settings.screenHz = res.refreshRate;
		
		if(!Application.isEditor){
			Screen.SetResolution(settings.screenWidth,settings.screenHeight,!settings.screenIsWindow);
		}
		DebugConsole.Log(string.Format("set resolution: {0}x{1}",settings.screenWidth,settings.screenHeight,settings.screenHz));
	}
}
