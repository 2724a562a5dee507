/*
 * Holds one player's saved game state and generates that player's fishing missions. A profile
 * built with a name is seeded by SetupProfile with starting money, five boats, eight crew slots,
 * market prices and ten missions. The parameterless constructor yields an empty slot for XML
 * loading. generateMission picks a type with getMissionType, a level with getNewLevel and target
 * fish with getFish, and these calls share lastMissionType and lastMissionLevel across calls.
 * MissionList is not serialized, so prepareSaving must run before writing and processLoading after
 * reading, moving missions through ioMissionList.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using Random = UnityEngine.Random;

[Serializable()]
public class PlayerProfile {
	/// <summary>
	/// False for empty slots made by the parameterless constructor, true once a named profile is
	/// set up.
	/// </summary>
	public bool existing = false;
	public string name = "";
	public Company company;
	/// <summary>
	/// Boat slots are indexed by (int)BoatModel-1 in checkBoatStatus, so the BoatModel value 1 maps
	/// to slot 0.
	/// </summary>
	[XmlArrayAttribute ("BoatList")]
	[XmlArrayItemAttribute ("BoatListEntry")]
	public CompanyBoat[] boats;
	/// <summary>
	/// Eight crew slots: getCrewNumber always counts slot 0, and slots 1 to 7 count only while
	/// hiredForDays is above zero.
	/// </summary>
	[XmlArrayItemAttribute ("CrewListEntry")]
	[XmlArrayAttribute ("CrewList")]
	public CompanyCrewman[] crew;
	
	//available territories
	public int territories;
	
	/// <summary>
	/// Array form of MissionList used only for XML; prepareSaving fills it and processLoading reads
	/// it back.
	/// </summary>
	[XmlArrayAttribute("ioMissionList")][XmlArrayItemAttribute("ioMissionListEntry")]
	public Mission[] ioMissionList;
	
	/// <summary>
	/// Type of the most recent generated mission; getMissionType redraws until it gets a different
	/// one.
	/// </summary>
	public MissionType lastMissionType;
	//read current index for current level
	public int lastMissionLevel;
	public int[] lastMissionLevelForType;
	
	[XmlIgnore()]
	public List<Mission> MissionList;
	
	/// <summary>
	/// Not written to the profile file, so a freshly loaded profile has no active mission.
	/// </summary>
	[XmlIgnore()]
	public Mission activeMission;
	
	/// <summary>
	/// Sixty flags in twelve rows of five, the same (level-1)*5 + type layout as the checkID that
	/// getNewLevel logs; getNewLevel's own checks use fixed level numbers.
	/// </summary>
	public bool[] levelPerMissionType = {
		true, true, true, true, true,
		true, true, true, true, true,
		true, true, true, true, true,
		true, true, true, true, true,
		true, true, true, true, true,
		true, true, true, true, true,
		true, true, false, false, true,
		true, true, true, true, false,
		true, true, true, true, false,
		true, true, true, true, false,
		true, true, true, true, true,
		true, true, true, false, true
	};
	
	
	/// <summary>
	/// Used for empty slots and by XmlSerializer, which sets stored fields only after this returns;
	/// ioMissionList has no value yet here, so MissionList stays empty until processLoading.
	/// </summary>
	public PlayerProfile(){
		existing = false;
		name = "";
		MissionList = new List<Mission>();
		if(ioMissionList != null){
			MissionList.AddRange(ioMissionList);
		}
		lastMissionLevelForType = new int[5];
	}
	
	public PlayerProfile(string pName){
		existing = true;
		name = pName;
		SetupProfile();
	}
	
	void SetupProfile(){
		company = new Company();
		company.companyName = name;
		company.founded = DateTime.Today;
		// checkMoney allows spending while the balance stays above -10000, so from 5000 any
		// purchase below 15000 passes.
		company.money = 5000f;
		company.fishCaught = new float[18];
		company.fishCaught.Initialize();
		
		lastMissionType = MissionType.nan;
		MissionList = new List<Mission>();
		if(ioMissionList != null){
			MissionList.AddRange(ioMissionList);
		}
		lastMissionLevelForType = new int[5];
		
		// Upper bound of the level cycle in getNewLevel, so new missions get levels 1 to 3.
		territories = 3;
		
		
		// Runs before boats and crew exist, since generation only needs territories and the
		// mission counters set above.
		generateMissions(10);
		
		//0: - Small Fishing Boat
		//1: - Medium Fishing Boat
		//2: - Large Fishing Boat
		//3: - Small Trawler
		//4: - Medium Trawler
		boats = new CompanyBoat[5];
		// Only the first boat starts owned and ready; the other four must be bought.
		boats[0].price = 3250f;
		boats[0].ready = BoatAvailability.ready;
		boats[0].name = "St. May";
		boats[0].damage = 0f;
		
		boats[1].price = 8500f;
		boats[1].ready = BoatAvailability.notBought;
		boats[1].damage = 0f;
		boats[1].name = "Sandra";
		
		boats[2].price = 13900f;
		boats[2].ready = BoatAvailability.notBought;
		boats[2].damage = 0f;
		boats[2].name = "Margrete";
		
		
		boats[3].price = 7150f;
		boats[3].ready = BoatAvailability.notBought;
		boats[3].damage = 0f;
		boats[3].name = "Elizabeth";
		
		boats[4].price = 10250f;
		boats[4].ready = BoatAvailability.notBought;
		boats[4].damage = 0f;
		boats[4].name = "Victoria";
		
		//Crew: 0 is always captain
		crew = new CompanyCrewman[8];
		crew.Initialize();
		crew[0].name = name;
		crew[0].isCaptain = true;
		crew[0].faceID = 1;
		for(int i = 1; i < 8; i++){
			crew[i].name = "crewname"+i;
			crew[i].isCaptain = false;
			// Integer Random.Range excludes its maximum, so faces are 4 to 7 and experience is 1
			// to 5.
			crew[i].faceID = 4+Random.Range(0,4);
			crew[i].hiredForDays = 0;
			crew[i].experience = Random.Range(1,6);
		}
		
		company.fishMarketBase = new float[]{
			//cod 
			1.5f,
			
			//bluff 
			1.8f,
			
			//sprat 
			2.1f,
			
			//common plaice 
			3.5f,
			
			//anglerfish 
			2.7f,
			
			//flounder 
			8f,
			
			//turbot 
			4f,
			
			//lodling 
			3.7f,
			
			//blue whiting 
			4.5f,
			
			//redfish 
			9f,
			
			//whitefish 
			5f,
			
			//halibut 
			4f,
			
			//sole 
			4.2f,
			
			//catfish 
			6f,
			
			//poacher 
			3.3f,
			
			//lobster 
			7.8f,

			//crab 
			12.2f,
			
			//shrimp 
			9.8f
		};
		
		// fishMarketLast gets the same array reference, so both show equal prices until
		// getCurrentMarket allocates a new current array.
		getCurrentMarket();
		company.fishMarketLast = company.fishMarketCurrent;
	}
	
	/// <summary>
	/// Checks without deducting anything: with 5000 in cash, a cost of 14000 passes (-9000), while
	/// 15000 fails and shows the no-money message.
	/// </summary>
	public bool checkMoney(float val){
		if(company.money-val > -10000 ){
			return true;
		}
		else{
			GUIMessages.Message_Display(Localization.GetLocString("msg_nomoney"));
			return false;
		}
	}
	
	/// <summary>
	/// A boat counts as usable unless its damage has reached 100 or it is marked sunken.
	/// </summary>
	public bool checkBoatStatus(BoatModel model){
		if(boats[(int)model-1].damage >= 100){
			//sunk! damage >= 100
			return false;
		}
		if(boats[(int)model-1].ready == BoatAvailability.sunken){
			//sunk!
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Each price is its base times a random factor from 0.75 to 1.25, so cod's 1.5 lands between
	/// 1.125 and 1.875; a new array is made on every call.
	/// </summary>
	public void getCurrentMarket(){
		company.fishMarketCurrent = new float[company.fishMarketBase.Length];
		for(int i = 0; i < company.fishMarketBase.Length; i++){
			company.fishMarketCurrent[i] = company.fishMarketBase[i] * (0.75f+Random.value*0.5f);
		}
	}
	
	/// <summary>
	/// The captain is counted unconditionally, so the result runs from 1 to 8.
	/// </summary>
	public int getCrewNumber(){
		int result = 1;
		for(int i = 1; i < 8; i++){
			if(crew[i].hiredForDays > 0){
				result++;
			}
		}
		return result;
	}
	
	public int getNeedCrewNumber(BoatModel boat){
		if(boat == BoatModel.Boat01_Small){
			return 2;
		}
		else if(boat == BoatModel.Boat02_Medium){
			return 4;
		}
		else if(boat == BoatModel.Boat03_Large){
			return 7;
		}
		else if(boat == BoatModel.Trawler01_Small){
			return 3;
		}
		else if(boat == BoatModel.Trawler02_Medium){
			return 5;
		}
		return 0;
	}
	
	/// <summary>
	/// Picks slots by index, regardless of hiring: a medium boat needing 4 raises slots 1 to 4, and
	/// slot 0 never changes.
	/// </summary>
	public void addCrewMission(BoatModel boat){
		int i = getNeedCrewNumber(boat);
		for(int j = 1; j <= i;j++){
			crew[j].experience++;
		}
	}
	
	/// <summary>
	/// Moves the shared lastMissionLevel up by one and wraps to 1 past territories, so with 3
	/// territories level 3 becomes 1. A nan type takes that level at once. A type barred at that
	/// level recurses and advances again.
	/// </summary>
	public int getNewLevel(MissionType type){
		int t = (int)type;
		
		//give a level, which (maybe) can be compared to possition in array
		lastMissionLevel++;
		if(lastMissionLevel > territories){
			lastMissionLevel = 1;
		}
		if(type == MissionType.nan){
			return lastMissionLevel;
		}
		
		// Only logged: level 2 with a type value of 3 gives 5 + 2 = 7.
		int checkID = ((lastMissionLevel-1)*5)+Mathf.Max(t-1,0);
		DebugConsole.Log("checkID "+checkID);
		
		bool checkStatus = true;
		if(type == MissionType.collectTraps){
			if(lastMissionLevel == 8){
				checkStatus = false;
			}
			if(lastMissionLevel == 9){
				checkStatus = false;
			}
			if(lastMissionLevel == 10){
				checkStatus = false;
			}
		}
		else if(type == MissionType.catchWithHoopNet){
			if(lastMissionLevel == 7){
				checkStatus = false;
			}
			if(lastMissionLevel == 12){
				checkStatus = false;
			}
		}
		else if(type == MissionType.catchWithGroundLine){
			if(lastMissionLevel == 6){
				checkStatus = false;
			}
			if(lastMissionLevel == 7){
				checkStatus = false;
			}
			if(lastMissionLevel == 12){
				checkStatus = false;
			}
		}
		
		//if level is possible return it
		if(checkStatus){
			return lastMissionLevel;
		}
		
		//try to find new level
		return getNewLevel(type);
	}
	
	/// <summary>
	/// The first species comes from values 1 to 15, or 16 to 18 when getCraps is set; the others
	/// come from 1 to 15. A repeat of an earlier pick is redrawn at most twice, so a repeat can
	/// remain.
	/// </summary>
	public FishSpecies[] getFish(bool getCraps){
		FishSpecies[] result = new FishSpecies[3];
		if(!getCraps){
			result[0] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		}else{
			result[0] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(16,19));
		}
		result[1] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		if(result[1] == result[0]){
			result[1] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		}
		if(result[1] == result[0]){
			result[1] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		}
		
		result[2] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		if(result[2] == result[1] || result[2] == result[0]){
			result[2] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		}
		if(result[2] == result[1] || result[2] == result[0]){
			result[2] = (FishSpecies)System.Enum.ToObject(typeof(FishSpecies),Random.Range(1,16));
		}
		return result;
	}
	
	public void generateMissions(int count){
		for(int i = 0; i < count; i++){
			generateMission();
		}
	}
	
	/// <summary>
	/// Values 0 to 4; the method recurses until the type differs from the previous mission's type.
	/// </summary>
	MissionType getMissionType(){
		MissionType t = (MissionType)System.Enum.ToObject(typeof(MissionType),Random.Range(0,5));
		if(t != lastMissionType){
			return t;
		}
		return getMissionType();
	}
	
	public void generateMission(){
		MissionType type = getMissionType();
		Mission m = (Mission)ScriptableObject.CreateInstance("Mission");
		
		// If the type matches no case below, the catchWhat fields keep the enum default.
		FishSpecies[] c = new FishSpecies[3];
		
		m.missionType = type;
		// Stored before any other draw, so the next getMissionType call avoids this type.
		lastMissionType = type;
		m.wantsLevel = getNewLevel(type);
		
		switch(lastMissionType){
			//basic misson: catch with net
			//select amount and fishtype
			case MissionType.catchWithNet:
				m.BoatsCanUsed = new bool[]{true,true,true,false,false};
				// 125 plus 75 times 0 to 14 gives 125 to 1175; the first boat matches only at 125
				// or 200.
				m.targetAmount = 125+75*Random.RandomRange(0,15);
				m.BoatsMatching = new bool[]{(m.targetAmount<=200),true,true,false,false};
				c = getFish(false);
				
				m.missionTitle = string.Format(Localization.GetLocString("mission_net_name"),m.targetAmount);
				m.missionDescription = string.Format(Localization.GetLocString("mission_net_desc"),m.targetAmount,Localization.GetLocString(c[0].ToString()));
				break;
			//catch with surface line:
			//select amount, only using some boats
			case MissionType.catchWithSurfaceLine:
				m.BoatsCanUsed = new bool[]{true,false,false,true,true};
				// 350 to 550 in steps of 50.
				m.targetAmount = 350+50*Random.RandomRange(0,5);
				m.BoatsMatching = new bool[]{true,false,false,true,true};
				c = getFish(false);
				
				m.missionTitle = string.Format(Localization.GetLocString("mission_surfaceline_name"),m.targetAmount);
				m.missionDescription = string.Format(Localization.GetLocString("mission_surfaceline_desc"),m.targetAmount,Localization.GetLocString(c[0].ToString()));
				break;
			//place traps
			//select trap size and fish type
			case MissionType.collectTraps:
				m.BoatsCanUsed = new bool[]{true,true,false,false,false};
				m.targetAmount = 1;
				m.BoatsMatching = new bool[]{true,true,false,false,false};
				// About 40% of trap missions get small traps, and those draw their first species
				// from 16 to 18.
				if(Random.value > 0.6f){
					m.missionSubType = EquipmentType.smallTraps;
				}else{
					m.missionSubType = EquipmentType.largeTraps;
				}
				c = getFish(m.missionSubType == EquipmentType.smallTraps);
				
				m.missionTitle = string.Format(Localization.GetLocString("mission_trap_name"),Localization.GetLocString(c[0].ToString()));
				m.missionDescription = string.Format(Localization.GetLocString("mission_trap_desc"),Localization.GetLocString(c[0].ToString()));
				break;
			//catch with hoop net
			case MissionType.catchWithHoopNet:
				m.BoatsCanUsed = new bool[]{true,false,false,true,true};
				// 450 to 1425 in steps of 75; the first boat matches up to 750 and the fourth up
				// to 1050, because the next steps, 825 and 1125, exceed the limits.
				m.targetAmount = 450+75*Random.RandomRange(0,14);
				m.BoatsMatching = new bool[]{(m.targetAmount<=800),false,false,(m.targetAmount<=1100),true};
				c = getFish(false);
				
				m.missionTitle = string.Format(Localization.GetLocString("mission_hoopnet_name"),m.targetAmount);
				m.missionDescription = string.Format(Localization.GetLocString("mission_hoopnet_desc"),m.targetAmount,Localization.GetLocString(c[0].ToString()));
				break;
			//catch with ground line
			//only with trawlers
			case MissionType.catchWithGroundLine:
				m.BoatsCanUsed = new bool[]{false,false,false,true,true};
				m.BoatsMatching = new bool[]{false,false,false,true,true};
				// One of 650, 1030 or 1410.
				m.targetAmount = 650+380*Random.Range(0,3);
				c = getFish(false);
				
				m.missionTitle = string.Format(Localization.GetLocString("mission_groundline_name"),m.targetAmount);
				m.missionDescription = string.Format(Localization.GetLocString("mission_groundline_desc"),m.targetAmount,Localization.GetLocString(c[0].ToString()));
				break;
		}
		m.catchWhat1 = c[0];
		m.catchWhat2 = c[1];
		m.catchWhat3 = c[2];
		
		MissionList.Add(m);
	}
	
	//writing the missions with corresponding sub-objects into xml won't work 
	//so we save the missions in another list. together with the rest of the profile
	//afterwards we convert the saved list back into the mission list
	public void prepareSaving(){
		// Call before each save, since the serializer skips MissionList itself.
		ioMissionList = new Mission[MissionList.Count];
		ioMissionList = MissionList.ToArray();
	}
	
	//convert io-mission list(read after loading) to our mission list
	public void processLoading(){
		// Must follow deserialization, which fills only ioMissionList.
		MissionList = new List<Mission>();
		Debug.Log ("Loading Profile Mission... "+ioMissionList.Length);
		MissionList.AddRange(ioMissionList);
	}
}
