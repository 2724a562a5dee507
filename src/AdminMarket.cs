/*****************************************************
//Admin Market Menu Page//

//**********Authorized Fishfarms**********
*****************************************************/
using System;
using UnityEngine;


//**********PLAYERS GUIBrick
[AddComponentMenu("Fischkutter/GUI/Menu Admin Market")]
public class AdminMarket : GUIBrick
{
    public static PlayerProfile profile;
    public GUIAdminStyles styles;


    private int mywindowID;
    private Rect position;
    private GUIStyle styleCaption;
    private GUIStyle styleContent;
    private GUIStyle styleScreenTitle;
    private GUIStyle styleContent_red;
    private GUIStyle styleContent_green;
    private GUIStyle styleBox;
    private GUIStyle styleWindow;
    private GUIStyle styleBoatBoxBig;
    private GUIStyle styleScreenInfo;
    public Texture2D[] texFish;

    GUIStyle currentstyle;

    void Start()
    {
        mywindowID = GUIInterface.GetWindowID();
        styleWindow = main_skin.GetStyle("window");
        styleBox = main_skin.GetStyle("box");
        styleScreenTitle = main_skin.GetStyle("styleScreenTitle");
        styleContent = main_skin.GetStyle("styleContent");
        styleContent_red = main_skin.GetStyle("styleContent_red");
        // Forces red for rising prices and green for falling ones, whatever colors the skin gives
        // these styles.
        styleContent_red.normal.textColor = Color.red;
        styleContent_green = main_skin.GetStyle("styleContent_green");
        styleContent_green.normal.textColor = Color.green;
        styleScreenInfo = main_skin.GetStyle("styleScreenInfo");
        position = new Rect(0, 0, 1000, 600);
    }

    /// <summary>
    /// id is a 1-based FishSpecies value, while the texture and price arrays are 0-based and read
    /// at id - 1. For example, id 1 uses texFish[0] and fishMarketCurrent[0]. The enum member's
    /// name serves as the localization key for the fish name and, with the "fishinfo_" prefix, for
    /// the tooltip.
    /// </summary>
    void wnd_Fish(int id)
    {
        GUILayout.BeginVertical(styles.FishContainer);
        GUILayout.Label(Localization.GetLocString(Enum.ToObject(typeof(FishSpecies), id).ToString()), styles.FishName);
        GUILayout.Space(8);
        // The button only draws the image with its tooltip; a click on it is ignored.
        GUILayout.Button(new GUIContent(texFish[id - 1],Localization.GetLocString("fishinfo_"+ Enum.ToObject(typeof(FishSpecies), id).ToString())), styles.FishImage);

        // Picks the current price's style by comparing it with the last price. Current 12 against
        // last 10 is red, 8 against 10 is green, and equal prices use the plain style.
        if (profile.company.fishMarketCurrent[id - 1] > profile.company.fishMarketLast[id - 1])
        {
            currentstyle = styleContent_red;
        }
        else if (profile.company.fishMarketCurrent[id - 1] < profile.company.fishMarketLast[id - 1])
        {
            currentstyle = styleContent_green;
        }
        else
        {
            currentstyle = styleContent;
        }

        GUILayout.Label(Localization.GetCurrency(profile.company.fishMarketCurrent[id - 1]), currentstyle);
        
        // The last price always uses the plain style.
        GUILayout.Label(Localization.GetCurrency(profile.company.fishMarketLast[id - 1]),styleContent);

        GUILayout.EndVertical();
    }


    //Shows main admin window
    void wnd_Admin(int windowID)
    {

        GUILayout.BeginVertical();
        GUILayout.Space(44);
        GUILayout.Label(Localization.GetLocString("admin_market"), styleScreenTitle);
        GUILayout.BeginVertical(styleBox);
        GUILayout.BeginHorizontal();

        // i carries over between the three loops, giving rows 1-6, 7-12 and 13-18. The price and
        // texture arrays therefore need at least 18 entries.
        int i;
        for (i = 1; i <= 6; i++)
        {
            wnd_Fish(i);
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        for (; i <= 12; i++)
        {
            wnd_Fish(i);
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        for (; i <= 18; i++)
        {
            wnd_Fish(i);
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(4);
        GUILayout.BeginHorizontal();
        //Falling prices are **GOOD** for a fish farm!
        styleScreenInfo.normal.textColor = new Color(1, 1, 1, 0.8f);
        // Builds a one-line legend from four labels, recoloring the shared styleScreenInfo before
        // each. The green and red match the colors used in wnd_Fish.
        GUILayout.Label(Localization.GetLocString("admin_market_info") + " ", styleScreenInfo);
        styleScreenInfo.normal.textColor = new Color(0,1, 0,1f);
        GUILayout.Label(Localization.GetLocString("admin_market_less"), styleScreenInfo);
        styleScreenInfo.normal.textColor = Color.red;
        GUILayout.Label(Localization.GetLocString("admin_market_more"), styleScreenInfo);
        // Ends on the same 0.8 white it began with, so each frame starts from the same color.
        styleScreenInfo.normal.textColor = new Color(1, 1, 1, 0.8f);
        GUILayout.Label(Localization.GetLocString("admin_market_before"), styleScreenInfo);
        
        GUILayout.EndHorizontal();
        GUILayout.Space(4);
        GUILayout.EndVertical();
    }

    //main GUI from autopilot
    void OnGUI()
    {
        if (!gameObject.active)
            return;

        gui_color.a = alpha;
        GUI.skin = main_skin;
        GUI.depth = layer;
        GUI.color = gui_color;

        position.x = Screen.width / 2 - 500;
        position.y = Screen.height / 2 - 300;

        GUI.Window(mywindowID, position, wnd_Admin, "", styleWindow);
    }
}
