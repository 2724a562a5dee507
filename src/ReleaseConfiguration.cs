/*
 * Copies one chosen release entry into static fields at startup: language, title, splash textures
 * and logo. It sets the title as SettingsManager's documents folder name and then destroys its own
 * GameObject. A static flag makes any later copy destroy itself without applying anything. The
 * folder name only matters if this runs before SettingsManager first resolves its cached data
 * path.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[AddComponentMenu("Fischkutter/Release Config")]
public class ReleaseConfiguration : MonoBehaviour{
	
	[Serializable]
	public class ReleaseVersion{
		public Texture2D splash1;
		public Texture2D splash2;
		public Texture2D splash3;
		public Texture2D logo;
		
		public string language = "";
		public string gameTitle = "";
		public string buildTitle = "";
	}
	
	public ReleaseVersion[] releaseVersions;
	public int activeReleaseID;
	
	//the constant must be same as in gui_gameMenu getDataFile(...)!!!
	public static string Language = "de";
	public static Texture2D Splashscreen1;
	public static Texture2D Splashscreen2;
	public static Texture2D Splashscreen3;
	public static Texture2D GameLogo;
	public static string Version = "0.00dev";
	public string _Version = "0.00dev";
	public static string GameID = "fischkutter";
	public static string GameTitle = "Dev_Fischkutter";
	
	public static string[] loc_dontallowinputchars = {"<",">","~","'"};
	
	static bool wokenUp = false;
	
	void Awake(){
		if(wokenUp){
			DestroyImmediate(gameObject);
			return;
		}
		
		// activeReleaseID must be a valid index into releaseVersions.
		Language = releaseVersions[activeReleaseID].language;
		GameTitle = releaseVersions[activeReleaseID].gameTitle;
		SettingsManager.MyDocumentsFolder = GameTitle;
		Version = _Version;
		
		Splashscreen1 = releaseVersions[activeReleaseID].splash1;
		Splashscreen2 = releaseVersions[activeReleaseID].splash2;
		Splashscreen3 = releaseVersions[activeReleaseID].splash3;
		GameLogo = releaseVersions[activeReleaseID].logo;
		
		wokenUp = true;

		DestroyImmediate(gameObject);
	}
}
