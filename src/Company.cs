using UnityEngine;
using System;

// the boat models; (int)model-1 is the boat index 0..4 (small, medium, large fishing boat, small and medium trawler)
public enum BoatModel {
	Undefined = 0,
	Boat01_Small = 1,
	Boat02_Medium = 2,
	Boat03_Large = 3,
	Trawler01_Small = 4,
	Trawler02_Medium = 5
}

// state of a company boat; notForSale is another name of notBought
public enum BoatAvailability {
	ready = 0,
	notBought = 1,
	/// <summary>
	/// Same value as notBought, so the two names cannot be told apart once saved or compared.
	/// </summary>
	notForSale = notBought,
	sunken = 2
}

// fish species; (int)species-1 indexes the fish tables, 16..18 are the crustaceans of the small traps
public enum FishSpecies {
	none = 0,
	cod = 1,
	bluff = 2,
	sprat = 3,
	commonPlaice = 4,
	anglerfish = 5,
	flounder = 6,
	turbot = 7,
	lodling = 8,
	blueWhiting = 9,
	redfish = 10,
	whitefish = 11,
	halibut = 12,
	sole = 13,
	catfish = 14,
	poacher = 15,
	lobster = 16,
	crab = 17,
	shrimp = 18
}

// Company. the player's fishing company, saved with the profile (xml)
[Serializable()]
public class Company {
	public string companyName;
	public DateTime founded;
	
	public float money;
	public float moneyMade;
	public float moneySpent;
	
	public int missionsSuccessful;
	public int missionsFailed;
	public int missionsShipsSunken;
	
	/// <summary>
	/// Index is (int)species-1, so 18 entries cover cod through shrimp; none has no slot.
	/// </summary>
	public float[] fishCaught;			// per species 1..18
	public float[] fishMarketBase;
	public float[] fishMarketCurrent;
	public float[] fishMarketLast;
}

// one boat of the company (index 0..4 = BoatModel-1)
[Serializable()]
public struct CompanyBoat {
	public string name;
	public float price;
	public float damage;				// 0..1
	public int missions;
	public BoatAvailability ready;
}

// one man of the company's crew; 0 is the captain
[Serializable()]
public struct CompanyCrewman {
	public string name;
	public bool isCaptain;
	public int faceID;					// captain 0..3, crew 4..7
	public int hiredForDays;
	public int experience;
}
