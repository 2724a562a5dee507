using UnityEngine;

// kind of a mission; the five real types are 0..4 (PlayerProfile picks them with Random.Range(0,5)), nan means no mission yet
public enum MissionType {
	catchWithNet = 0,
	catchWithSurfaceLine = 1,
	collectTraps = 2,
	catchWithHoopNet = 3,
	catchWithGroundLine = 4,
	nan = 5
}

// Mission. one job offered to the company, saved with the profile (xml)
public class Mission : ScriptableObject {
	public MissionType missionType;
	public EquipmentType missionSubType;		// trap size for trap missions, none for the others
	public int wantsLevel;
	public string missionTitle = "";
	public string missionDescription = "";
	public bool[] BoatsCanUsed;	// per boat index 0..4
	public bool[] BoatsMatching;	// per boat index 0..4
	public int targetAmount;
	public int currentAmount;
	public int timeLeft;
	public FishSpecies catchWhat1;
	public FishSpecies catchWhat2;
	public FishSpecies catchWhat3;
	public BoatModel boatSelected;
	
	// can the boat with this index (0..4) be used for this mission?
	public bool CheckBoat(int boatIndex){
		// BoatsCanUsed must be set and have an entry at boatIndex; an index past its length
		// throws. BoatsMatching is not consulted here.
		return BoatsCanUsed[boatIndex];
	}
}
