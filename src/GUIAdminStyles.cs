/*
 * Holds inspector-assigned GUI styles and texture arrays, grouped for boat, crew, fish, mission
 * and company screens, plus one shared tooltip style. getDamageStyle recolours the boat damage
 * style between two configured colours.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Admin Styles")]
public class GUIAdminStyles : MonoBehaviour {
	/// <summary>
	/// These are the endpoints of the colour scale that getDamageStyle uses.
	/// </summary>
	public Color damageMin, damageMax;
	
	// boats
	public GUIStyle BoatsContainer;
	public GUIStyle BoatBoxSmall;
	public GUIStyle BoatBoxBig;
	public GUIStyle BoatsButton;
	public GUIStyle BoatsTitle;
	public GUIStyle BoatsTitleInput;
	public GUIStyle BoatsInfo;
	public GUIStyle BoatsInfoRight;
	public GUIStyle BoatsInfoCenter;
	public GUIStyle BoatsInfoCaption = new GUIStyle();
	public GUIStyle BoatsInfoDamage = new GUIStyle();

	
	//	Crew
	public GUIStyle CrewContainer ;
	public GUIStyle CrewName;
	public GUIStyle CrewImage;
	public GUIStyle CrewCaptainImage;


	public GUIStyle CrewButton;
	public GUIStyle CrewButtonFaceChange = new GUIStyle();
	public GUIStyle CrewInfo;

	


	
	public GUIStyle FishContainer ;
	public GUIStyle FishName;
	public GUIStyle FishImage = new GUIStyle();	


	// missions
	public GUIStyle MissionTerritoryList;
	public GUIStyle MissionList;
	public GUIStyle MissionDetails;
	public GUIStyle MissionSectionTitle;
	public GUIStyle MissionPlayButton;
	public GUIStyle MissionRejectButton;
	public GUIStyle MissionMap;
	public GUIStyle MissionFishBox;
	public GUIStyle MissionFishName;
	public GUIStyle MissionFishImage;
	public GUIStyle MissionBoatBox;
	public GUIStyle MissionBoatBoxSelected;
	public GUIStyle MissionNoBoatText;
	
	public GUIStyle MissionListEntry;
	public GUIStyle MissionListEntryActive;
	public GUIStyle MissionDetailsContent;
	public GUIStyle MissionDetailsCaption;
	
	// company
	public GUIStyle CompanyNarrowColumn;
	public GUIStyle CompanyCaption;
	public GUIStyle CompanyContent;
	public GUIStyle CompanyCaptionNarrow;
	public GUIStyle CompanyContentNarrow;
	public GUIStyle CompanyCaptionRed;
	public GUIStyle CompanyContentRed;
	public GUIStyle CompanyBox;
	
	// common
	public GUIStyle tooltip = new GUIStyle();
	
	
	// doesn't appear - add images to arrays manually in mesh editor
	public Texture2D[] texBoats;
	public Texture2D[] texFish;
	public Texture2D[] texCrew;
	public Texture2D[] texMaps;
	
	
	public  GUIStyle getDamageStyle(float damage) {
		// Color.Lerp clamps damage to 0..1: 0 yields damageMin, 1 yields damageMax, and 0.5 the
		// midpoint. Values outside the range give the nearer endpoint.
		BoatsInfoDamage.normal.textColor = Color.Lerp(damageMin, damageMax, damage);
		// The same BoatsInfoDamage instance is returned on every call, so each call overwrites the
		// colour set by the previous one.
		return BoatsInfoDamage;
	}
	
}
