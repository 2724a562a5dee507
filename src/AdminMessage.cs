/*****************************************************
//Admin Message System

Function: 
add Message for Screen
*****************************************************/

using System.Collections;
using UnityEngine;
using System.Collections.Generic;


//**********PLAYERS GUIBrick
[AddComponentMenu("Fischkutter/GUI/Admin Message")]
public class AdminMessage : GUIBrick
{

    int mywindowID;
    GUIStyle style_window;
    GUIStyle styleCaption;
    GUIStyle styleText;
    
    Rect position;
    Rect position2;
    
    /// <summary>
    /// These fields are static so the static Show method and the window drawn by the component
    /// share them. Only one dialog can be open at a time.
    /// </summary>
    static public string display_title;
    static public string display_msg;
    static public string display_btn0;
    static public string display_btn1;
    /// <summary>
    /// 1 means the first button (btn1) was pressed and 0 the second (btn0). The value stays as it
    /// was until a button is pressed, so callers read it only after Show has finished.
    /// </summary>
    static public int result;
    static public bool isVisible;

    public Texture2D texture;
    public bool useBG;

    void Start()
    {
        mywindowID = GUIInterface.GetWindowID();
        style_window = main_skin.GetStyle("window");
        styleCaption = main_skin.GetStyle("styleCaption");
        styleText = main_skin.GetStyle("styleText");
        position = new Rect(0, 0, 384, 256);
    }

    /// <summary>
    /// Stores the texts, shows the "admin_message" brick, then yields each frame until a button
    /// hides it. Callers wait with yield return StartCoroutine(Show(...)).
    /// </summary>
    public static IEnumerator Show(string title,string msg, string btn0, string btn1)
    {
        isVisible = true;
        GUIInterface.SndWindowShow();
        display_title = title;
        display_msg = msg;
        display_btn0 = btn0;
        display_btn1 = btn1;
        // An empty btn1 becomes "okay", so at least one button is always there to close the
        // dialog.
        if(display_btn1.Length<1){display_btn1 = Localization.GetLocString("default_okay");}
        GUIInterface.ShowBrick("admin_message");
        
        while (GUIInterface.GetBrickState("admin_message"))
        { yield return 1; }

        isVisible = false;
        GUIInterface.SndWindowHide();
        

        yield break;
    }


    void wnd_Admin_Message(int windowID)
    {
        
        GUILayout.BeginVertical();
        if (display_title.Length > 0)
        {
            GUILayout.Label(display_title, styleCaption);
        }
        GUILayout.Space(8);
        GUILayout.Label(display_msg, styleText);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        // btn1 is drawn first, to the left of btn0, and each button both hides the brick and sets
        // result.
        if (display_btn1.Length > 0)
        {
            if (GUILayout.Button(display_btn1))
            {
                GUIInterface.HideBrick("admin_message");
                result = 1;
            }
        }
        if (display_btn0.Length > 0)
        {
            if (GUILayout.Button(display_btn0))
            {
                GUIInterface.HideBrick("admin_message");
                result = 0;
            }
        }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }
    //main GUI from autopilot
    void OnGUI()
    {
        if (!gameObject.active)
            return;

        gui_color.a = alpha;
        GUI.skin = main_skin;
        GUI.color = gui_color;

        // A depth of -32 and BringWindowToFront keep the dialog above the other admin windows.
        GUI.depth = -32;
        position.x = Screen.width / 2 - 192;
        position.y = Screen.height / 2 - 128;
        GUI.Window(mywindowID, position, wnd_Admin_Message, "", style_window);
        GUI.BringWindowToFront(mywindowID);


        

        // An optional full-screen backdrop. position2 stays at the origin and is sized to the
        // screen on each call.
        if (useBG)
        {
            GUI.depth = 1;
            position2.width = Screen.width;
            position2.height = Screen.height;
            GUI.DrawTexture(position2, texture);
         }
    }
}
