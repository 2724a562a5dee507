/*
 * Shows the company statistics in a centered 1000x600 window: a money and mission column beside a
 * column that lists the catch for each fish species. OnGUI sets skin, depth and faded color each
 * frame and hands the contents to wnd_Admin. wnd_Admin reads everything from the static profile's
 * company data and uses getMoneyStyle to draw negative amounts in red. The window only reads; it
 * changes no data.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/GUI/Admin Stats")]
public class AdminStats : GUIBrick
{
	//private
	private int mywindowID;
	private Rect position;
	private GUIStyle styleScreenTitle;
	private GUIStyle styleBox;
	private GUIStyle styleWindow;
	
	/// <summary>
	/// Must be assigned before the window draws, since every row reads profile.company.
	/// </summary>
	public static PlayerProfile profile;
	public GUIAdminStyles styles;
	
/* ################################################################# */
/* unity main functions */
/* ################################################################# */	
	void Start() 
	{
		mywindowID	= GUIInterface.GetWindowID();
		styleWindow = main_skin.GetStyle("window");
		styleBox 	= main_skin.GetStyle("box");
		styleScreenTitle = main_skin.GetStyle("styleScreenTitle");
		position = new Rect(0, 0, 1000, 600);
	}
	
/* ################################################################# */
/* private sub functions */
/* ################################################################# */
	private GUIStyle getMoneyStyle(float value, bool isBold)
	{
		// Bold picks the caption styles and plain the content styles; any value below zero gets
		// the red variant, so -0.5 in bold gives CompanyCaptionRed while 0 stays normal.
		if(isBold)
		{
			return value < 0?styles.CompanyCaptionRed:styles.CompanyCaption;
		}
		else
		{
			return value < 0?styles.CompanyContentRed:styles.CompanyContent;
		}
	}
	
	/* ################################################################# */
	/* window for all admintasks */
	/* ################################################################# */
	private void wnd_Admin(int windowID)
	{
		GUILayout.BeginVertical();
		
			GUILayout.Space(44);
			GUILayout.Label(Localization.GetLocString("company_info"),styleScreenTitle);
			
			GUILayout.BeginHorizontal();
			//money
			GUILayout.BeginVertical(styles.CompanyBox);
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("company_money"),styles.CompanyCaption);
					// Money, income and spending get their text from Localization.GetCurrency and
					// their color from getMoneyStyle.
					GUILayout.Label(Localization.GetCurrency(profile.company.money),getMoneyStyle(profile.company.money, true));
				GUILayout.EndHorizontal();
				
				//ext
				GUILayout.Space(10);
				
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("company_income"),styles.CompanyContent);
					GUILayout.Label(Localization.GetCurrency(profile.company.moneyMade),getMoneyStyle(profile.company.moneyMade, false));
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("company_spending"),styles.CompanyContent);
					GUILayout.Label(Localization.GetCurrency(profile.company.moneySpent),getMoneyStyle(profile.company.moneySpent, false));
				GUILayout.EndHorizontal();
				
				GUILayout.Space(20);
				
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("company_founded"),styles.CompanyCaption);
					GUILayout.Label(profile.company.founded.ToString("D"),styles.CompanyCaption);
				GUILayout.EndHorizontal();
				
				
				GUILayout.Space(20);
				
				//missions
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("missions_all"),styles.CompanyCaption);
					// The total is successful plus failed; sunken ships have their own row and are
					// not added in.
					GUILayout.Label((profile.company.missionsSuccessful+profile.company.missionsFailed).ToString(),styles.CompanyContent);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("missions_success"),styles.CompanyContent);
					GUILayout.Label(profile.company.missionsSuccessful.ToString(),styles.CompanyContent);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("missions_failed"),styles.CompanyContent);
					GUILayout.Label(profile.company.missionsFailed.ToString(),styles.CompanyContent);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
					GUILayout.Label(Localization.GetLocString("missions_shipssunken"),styles.CompanyContent);
					GUILayout.Label(profile.company.missionsShipsSunken.ToString(),styles.CompanyContent);
				GUILayout.EndHorizontal();
				
				
				
			GUILayout.EndVertical();
			
			//Fishing
			GUILayout.BeginVertical(styles.CompanyNarrowColumn);
				GUILayout.BeginHorizontal();
				GUILayout.Label(Localization.GetLocString("missions_caught"),styles.CompanyCaptionNarrow);
				GUILayout.Label(Localization.GetLocString("missions_caught_unit"),styles.CompanyCaptionNarrow);
			GUILayout.EndHorizontal();
				
				// Running sum of the shown amounts, in the same divided-by-1000 unit.
				float fish_all = 0;
				//all fish
				for(int i = 1; i <= 18; i++)
				{
					// Species 1 to 18 map to fishCaught[0] to fishCaught[17]; each amount is
					// divided by 1000 and shown with two decimals, e.g. 2500 becomes 2.50.
					float caught = profile.company.fishCaught[i-1] / 1000.0f;
					fish_all += caught;
					// A gap sets the last three species, 16 to 18, apart from the rest.
					if(i == 16)GUILayout.Space(10);	
					GUILayout.BeginHorizontal();
						// The species enum name is the localization key.
						GUILayout.Label(Localization.GetLocString(((FishSpecies)i).ToString()),styles.CompanyContentNarrow);
						GUILayout.Label(caught.ToString("0.00"),styles.CompanyContentNarrow);
					GUILayout.EndHorizontal();
				}
				GUILayout.Space(10);
				GUILayout.BeginHorizontal();
						GUILayout.Label(Localization.GetLocString("missions_caught_all"),styles.CompanyCaptionNarrow);
						GUILayout.Label(fish_all.ToString("0.00"),styles.CompanyCaptionNarrow);
				GUILayout.EndHorizontal();
				
			GUILayout.EndVertical();
			
			GUILayout.EndHorizontal();
			GUILayout.Space(4);
		GUILayout.EndVertical();
	}
	
	void OnGUI()
	{
		if (!gameObject.active)
			return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Integer division centers the window: on a 1366x768 screen x is 183 and y is 84.
		position.x = Screen.width / 2 - 500;
		position.y = Screen.height / 2 - 300;
		
		GUI.Window(mywindowID, position, wnd_Admin, "", styleWindow);
	}
}
