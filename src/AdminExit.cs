/*****************************************************
//Admin Exit Menu Page//

Function included:
Exit admin mode
Exit game
*****************************************************/

using UnityEngine;


//**********PLAYERS GUIBrick
[AddComponentMenu("Fischkutter/GUI/Admin Exit")]
public class AdminExit : GUIBrick
{

    int mywindowID;
    GUIStyle style_window;
    string[] strings;

    Rect position;

    void Start()
    {
        mywindowID = GUIInterface.GetWindowID();
        style_window = main_skin.GetStyle("window");
        // Caches the four texts once: 0 is the window title, 1 the body text, 2 the main-menu
        // button and 3 the cancel button.
        strings = new string[4];
        strings[0] = Localization.GetLocString("admin_exit_title");
        strings[1] = Localization.GetLocString("admin_exit_text");
        strings[2] = Localization.GetLocString("admin_exit_mainmenu");
        strings[3] = Localization.GetLocString("admin_exit_cancel");
        position = new Rect(0, 0, 256, 256);
    }

    //Shows main admin window
    void wnd_Admin_Exit(int windowID)
    {
        GUILayout.BeginVertical();
        GUILayout.Space(24);
        GUILayout.Label(strings[1]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(strings[2]))
        {
            GUIInterface.SndClick();
            // Hands the switch to GameState.mainMenu to the StateControl.Admin_Exit coroutine.
            StartCoroutine(StateControl.Admin_Exit(GameState.mainMenu));
        }
        if (GUILayout.Button(strings[3]))
        {
            GUIInterface.SndClick();
            // Cancel goes back to the previous brick and restores the previous toolbar choice, so
            // the toolbar matches the page shown.
            GUIInterface.GotoLastBrick("admin_exit");
            Admin.toolbarSelected = Admin.toolbarSelectedLast;
        }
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

        // Centers the 256x256 window; a 1280x720 screen gives x = 512, y = 232.
        position.x = Screen.width / 2 - 128;
        position.y = Screen.height / 2 - 128;

        GUI.Window(mywindowID, position, wnd_Admin_Exit, strings[0], style_window);
    }
}
