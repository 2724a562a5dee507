/*
 * Keeps the player profile slots in a static array and stores them all in profiles.xml as one XML
 * document. The first instance survives scene loads and waits until SettingsManager is ready. It
 * then fills eight empty slots and loads the file, or writes it fresh if the file is absent or
 * unreadable. ready is set once this is done.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

[AddComponentMenu("Fischkutter/Player Profiles")]
public class PlayerProfiles : MonoBehaviour{
	[XmlArrayAttribute("ProfileList")]
	[XmlArrayItemAttribute("Profile")]
	public static PlayerProfile[] Profiles;
	
	public static PlayerProfiles instance;
	public static bool ready = false;
	
	public static string profilesPath;
	
	void Awake(){
		if(instance != null){
		   // Removes only this duplicate component, not its GameObject.
		   DestroyImmediate(this);
		}else{
			instance = this;
			DontDestroyOnLoad(this);
			StartCoroutine(WakeUp());
		}
	}
	
	public static void doSaveProfiles(){
		instance.SaveProfiles();
	}
	
	IEnumerator WakeUp(){
		while(!SettingsManager.ready){
			yield return 1;
		}
		Profiles = new PlayerProfile[8];
		for(int i = 0; i < 8; i++){
			Profiles[i] = new PlayerProfile();
		}
		
		profilesPath = SettingsManager.getMyDocumentsDataPath()+"profiles.xml";
		if(File.Exists(profilesPath)){
			// A failed load leaves Profiles at the eight empty slots, which then overwrite the
			// file.
			if(!LoadProfiles()){
				SaveProfiles();
			}
		}else{
			SaveProfiles();
		}
	
		ready = true;
		DebugConsole.Log("PlayerProfiles Ready");
	}
	
	public void SaveProfiles(){
		string xmlFile = profilesPath;
		XmlSerializer mySerializer = new XmlSerializer(typeof(PlayerProfile[]));
		TextWriter mySWriter = new StreamWriter(xmlFile,false,Encoding.Unicode);
		
		foreach(PlayerProfile t in Profiles){
			//converts profile mission lists into compatible (xml writable) format
			t.prepareSaving();
		}
		
		mySerializer.Serialize(mySWriter, Profiles);
		mySWriter.Close();
		
		DebugConsole.Log("Profiles Written");
	}
	
	public bool LoadProfiles(){
		bool result = true;
		string xmlFile = profilesPath;
		XmlSerializer mySerializer = new XmlSerializer(typeof(PlayerProfile[]));
		FileStream myFileStream = new FileStream(xmlFile, FileMode.Open);
		
		XmlTextReader myXmlReader = new XmlTextReader(myFileStream);
		myXmlReader.XmlResolver = null;
		
		//recreate lost profile mission list from io-list
		try{
			// Assigned only after a full read, so an exception keeps the previous array.
			Profiles = (PlayerProfile[]) mySerializer.Deserialize(myXmlReader);
			
			foreach(PlayerProfile t in Profiles){
				t.processLoading();
			}
		}catch{
			DebugConsole.LogError("Could not load Player Profiles! File corrupted!");
			result = false;
		}
		
		myXmlReader.Close();
		
		return result;
	}
}
