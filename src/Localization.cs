/*
 * Holds the current language's texts as a key-to-value table read from a text file once the
 * settings are ready. Awake keeps the first instance across scene loads and removes later copies;
 * its coroutine waits for SettingsManager.ready, loads ReleaseConfiguration.Language and only then
 * sets ready. Load also refreshes the fish names, and GetLocString returns the key itself when
 * there is no entry.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

[AddComponentMenu("Fischkutter/Localization")]
public class Localization : MonoBehaviour{
	public static Localization instance;
	public static bool ready = false;
	
	//fishNames[i] is the text of FishSpecies (i+1)
	public static string[] fishNames = new string[18];
	
	//key=value table of the current language
	static Dictionary<string, string> table = new Dictionary<string, string>();
	
	void Awake(){
		if(instance != null){
			// Only the component is removed; its game object stays.
			DestroyImmediate(this);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
		StartCoroutine(WakeUp());
	}
	
	IEnumerator WakeUp(){
		while(!SettingsManager.ready){
			// Waits a frame at a time, since the file path and language come from the settings.
			yield return 1;
		}
		
		Load(ReleaseConfiguration.Language);
		
		ready = true;
		DebugConsole.Log("Localization Ready");
	}
	
	//reads <exePath>/Localization/<language>.txt: one key=value a line,
	//empty lines and lines starting with # are skipped, \n in a value is a line break
	public static void Load(string language){
		// The new table is swapped in only when complete; a missing file leaves it empty.
		Dictionary<string, string> t = new Dictionary<string, string>();
		string file = SettingsManager.exePath + "/Localization/" + language + ".txt";
		
		if(File.Exists(file)){
			foreach(string line in File.ReadAllLines(file)){
				string l = line.TrimStart();
				if(l.Length == 0 || l.StartsWith("#")) continue;
				
				int sep = l.IndexOf('=');
				// Drops lines without '=' and lines starting with it; "a=b=c" gives key "a" and
				// value "b=c".
				if(sep < 1) continue;
				
				string key = l.Substring(0, sep).Trim();
				string value = l.Substring(sep + 1).Replace("\\n", "\n");
				// A repeated key keeps its last value.
				t[key] = value;
			}
		}else{
			DebugConsole.LogWarning("Localization file not found: " + file);
		}
		table = t;
		
		fishNames = new string[18];
		for(int i = 0; i < 18; i++){
			// fishNames[0] gets the text of key "cod".
			fishNames[i] = GetLocString(((FishSpecies)(i+1)).ToString());
		}
	}
	
	public static string GetLocString(string key){
		string value;
		if(key != null && table.TryGetValue(key, out value)){
			return value;
		}
		return key;
	}
	
	public static string GetCurrency(float value){
		// Two decimals with a point, e.g. 12.5 gives "12.50", filled into the language's pattern.
		return string.Format(GetLocString("system_currency"), value.ToString("0.00", CultureInfo.InvariantCulture));
	}
}
