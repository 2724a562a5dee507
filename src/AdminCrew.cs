/*****************************************************
//Admin Crew Menu Page//

Functions included:
Edit captain name

*****************************************************/
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//**********PLAYERS GUIBrick
[AddComponentMenu("Fischkutter/GUI/Admin Crew")]
public class AdminCrew : GUIBrick
{
    public static PlayerProfile profile;
    public GUIAdminStyles styles;


private int mywindowID;
    private Rect position;
    private static GUIStyle styleCaption;
    private static GUIStyle styleContent;
    private static GUIStyle styleScreenTitle;
    private static GUIStyle styleBox;
    private static GUIStyle styleWindow;
    private static GUIStyle styleBoatBoxBig;
    public Texture2D[] texCrew;

    public bool functionActive=false;
    public bool editActive = false;
    public string inputName;



    /// <summary>
    /// Gets the price as experience * 25 + 25, so a sailor with experience 2 costs 75. It then
    /// waits for the yes/no dialog in AdminMessage. Only a "yes" that checkMoney accepts takes the
    /// money and sets hiredForDays to 1.
    /// </summary>
    private IEnumerator hireCrew(int id)
    {
        // A second action started while one is running ends here at once. The buttons that start
        // actions are also hidden while functionActive is set.
        if (functionActive) { yield break; }
        functionActive = true;
        GUIInterface.SndClick();
        float price = profile.crew[id].experience * 25+25;

        string wintitle = Localization.GetLocString("msg_title_crew_hire");
        string winmsg = String.Format(Localization.GetLocString("msg_hire_crew"), Localization.GetLocString(profile.crew[id].name),Localization.GetCurrency(price));
        string btn1 = Localization.GetLocString("default_yes");
        string btn0 = Localization.GetLocString("default_no");

        // Yielding on the nested coroutine holds this method until the dialog closes. Only then
        // does AdminMessage.result hold this dialog's answer.
        yield return StartCoroutine(AdminMessage.Show(wintitle, winmsg, btn0, btn1));


        if (AdminMessage.result == 1)
        {
            // If checkMoney refuses, this code does nothing further: money and crew stay as they
            // were.
            if (profile.checkMoney(price))
            {
                profile.company.money -= price;
                profile.company.moneySpent += price;
                // The card shows hiredForDays - 1, so a fresh hire reads as 0 days.
                profile.crew[id].hiredForDays = 1;
                GUIMessages.Message_Display(String.Format(Localization.GetLocString("msg_crew_hired"), Localization.GetLocString(profile.crew[id].name)));
            }

        }
        // Runs after either answer, so the hire and fire buttons come back once the dialog is
        // closed.
        functionActive = false;

        yield break;
    }
    
    /// <summary>
    /// On "yes", adds the days served to experience and sets hiredForDays to 0. That moves the card
    /// back to the hire state. For example, 4 days on top of experience 1 gives 5, and the next
    /// hire costs 5 * 25 + 25 = 150.
    /// </summary>
    private IEnumerator fireCrew(int id)
    {
        if (functionActive) { yield break; }
        functionActive = true;
        GUIInterface.SndClick();

        string wintitle = Localization.GetLocString("msg_title_crew_fire");
        string winmsg = String.Format(Localization.GetLocString("msg_fire_crew"), Localization.GetLocString(profile.crew[id].name));
        string btn1 = Localization.GetLocString("default_yes");
        string btn0 = Localization.GetLocString("default_no");


        yield return StartCoroutine(AdminMessage.Show(wintitle, winmsg, btn0, btn1));
        if(AdminMessage.result==1)
        {
            profile.crew[id].experience += profile.crew[id].hiredForDays;
            profile.crew[id].hiredForDays = 0;

            GUIMessages.Message_Display(String.Format(Localization.GetLocString("msg_frew_hired"), Localization.GetLocString(profile.crew[id].name)));
        }        
        functionActive = false;
        yield break;
    }
    



    /// <summary>
    /// The captain is always crew[0]. The method copies the current name into inputName and yields
    /// each frame while editActive is true. wnd_Crew clears it on Enter, Return or the okay button,
    /// and Update clears it when the tab changes; in every case the name check below then runs.
    /// </summary>
    private IEnumerator editCaptain()
    {
        if (functionActive) { yield break; }
        functionActive = true;
        GUIInterface.SndClick();
        editActive = true;
        inputName = profile.crew[0].name;
        while(editActive)
        { yield return 1; }

        functionActive = false;

        
        // A name under 3 characters is rejected and the old name kept. The text field already caps
        // input at 16.
        if (inputName.Length < 3)
        {
            GUIMessages.Message_Display(Localization.GetLocString("msg_captain_newnameshort"));
            GUIInterface.SndMessageBad();
        }
        else
        {
            GUIInterface.SndMessageGood();
            profile.crew[0].name = inputName;
            GUIMessages.Message_Display(Localization.GetLocString("msg_captain_newnameok"));
        }

        yield break;
    }



    /// <summary>
    /// Draws one crew card for index id, using the same profile.crew[id] throughout. The card has
    /// one of three states: the captain card (in view or edit mode), a hired sailor with a fire
    /// button, or an unhired sailor with a hire button. It is called from inside the window
    /// callback, so it runs every GUI event.
    /// </summary>
    private void wnd_Crew(int id)
    {
        GUILayout.BeginVertical(styles.CrewContainer); 
        if (profile.crew[id].isCaptain)
        {
            if (!editActive)
            {
                GUILayout.Label(profile.crew[id].name, styles.CrewName);
                GUILayout.Label(Localization.GetLocString("admin_crew_iscaptain"), styles.CrewInfo);
                
                
                GUILayout.Box(texCrew[profile.crew[id].faceID], styles.CrewCaptainImage);
                GUILayout.FlexibleSpace();
                if (!functionActive && GUILayout.Button(Localization.GetLocString("admin_crew_editPlayer"), styles.CrewButton))
                {
                    StartCoroutine(editCaptain());
                }
            }
            else
            {
                // The control is named and then given focus on every pass, so keystrokes go to the
                // name field while editing.
                GUI.SetNextControlName("input_crew");
                inputName = GUILayout.TextField(inputName, 16);
                GUI.FocusControl("input_crew");
                // Enter or Return ends the edit the same way as the okay button.
                if ((Event.current.Equals(Event.KeyboardEvent("[enter]"))) || (Event.current.Equals(Event.KeyboardEvent("return"))))
                { editActive = false; }
                // Tabs and newlines are stripped so the stored name stays on one line.
                inputName = inputName.Replace("\t", "").Replace("\n", "");
                if (GUI.changed) { GUIInterface.SndInput(); }

                GUILayout.BeginHorizontal();
                if(GUILayout.Button("<<", styles.CrewButtonFaceChange))
                    {
                        GUIInterface.SndClick();
                        // The face index wraps within 0 to 3, so texCrew needs at least four
                        // textures. For example, 0 with "<<" becomes -1 and wraps to 3.
                        profile.crew[id].faceID--;
                        if (profile.crew[id].faceID < 0) { profile.crew[id].faceID =3; }

                    }
                GUILayout.FlexibleSpace();
                if (GUILayout.Button(">>", styles.CrewButtonFaceChange))
                { 
                    GUIInterface.SndClick();
                    profile.crew[id].faceID++;
                    if (profile.crew[id].faceID > 3) { profile.crew[id].faceID = 0; }

                }
                GUILayout.EndHorizontal();
                GUILayout.Box(texCrew[profile.crew[id].faceID], styles.CrewCaptainImage);
                GUILayout.FlexibleSpace();
               
                if (GUILayout.Button(Localization.GetLocString("default_okay"), styles.CrewButton)) { editActive = false; GUIInterface.SndClick();}
                
            }
        }
        else
        {
            // For non-captains the name is a localization key. The captain's name is shown as
            // typed.
            GUILayout.Label(Localization.GetLocString(profile.crew[id].name), styles.CrewName);

            if (profile.crew[id].hiredForDays > 0)
            {
                GUILayout.Label(Localization.GetLocString("admin_crew_hired"), styles.CrewInfo);
                GUILayout.Label(String.Format(Localization.GetLocString("admin_crew_days"), (profile.crew[id].hiredForDays-1)), styles.CrewInfo);

                GUILayout.Box(texCrew[profile.crew[id].faceID], styles.CrewImage);
                GUILayout.FlexibleSpace();
                if (!functionActive && GUILayout.Button(Localization.GetLocString("admin_crew_fire"), styles.CrewButton))
                {
                    StartCoroutine(fireCrew(id));
                }
            }
            else
            {
                GUILayout.Label(String.Format(Localization.GetLocString("admin_crew_exp"), (profile.crew[id].experience-1)), styles.CrewInfo);
                GUILayout.Label("", styles.CrewInfo);
                // Draws the unhired sailor's face at half alpha, then sets the color back to
                // opaque white for the controls after it.
                GUI.color = new Color(1, 1, 1, 0.5f);
                GUILayout.Box(texCrew[profile.crew[id].faceID], styles.CrewImage);
                GUI.color = new Color(1,1,1,1);
                
                GUILayout.FlexibleSpace();
                if (!functionActive && GUILayout.Button(Localization.GetLocString("admin_crew_hire"), styles.CrewButton))
                {
                    StartCoroutine(hireCrew(id));
                }
            }
        }
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Lays out two rows of four cards, indices 0-3 and 4-7, so profile.crew must hold at least
    /// eight entries.
    /// </summary>
    private void wnd_Admin(int windowID)
    {

        GUILayout.BeginVertical();
    GUILayout.Space(44);
        GUILayout.Label(Localization.GetLocString("admin_crew"), styleScreenTitle);
        GUILayout.BeginHorizontal();
            wnd_Crew(0);
            wnd_Crew(1);
            wnd_Crew(2);
            wnd_Crew(3);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
            wnd_Crew(4);
            wnd_Crew(5);
            wnd_Crew(6);
            wnd_Crew(7);
        GUILayout.EndHorizontal();
        GUILayout.Space(4);
        GUILayout.EndVertical();
    }

    void Start()
    {
        mywindowID = GUIInterface.GetWindowID();
        styleWindow = main_skin.GetStyle("window");
        styleScreenTitle = main_skin.GetStyle("styleScreenTitle");
        // The 1000x600 size is fixed here; OnGUI recenters it on every call.
        position = new Rect(0, 0, 1000, 600);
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

        // Centers the window; a 1920x1080 screen gives x = 460, y = 240.
        position.x = Screen.width / 2 - 500;
        position.y = Screen.height / 2 - 300;

        GUI.Window(mywindowID, position, wnd_Admin, "", styleWindow);
    }

    private void Update()
    {
        // Leaving tab 3 clears both flags, so the buttons show again when the player comes back to
        // this tab.
        if (Admin.toolbarSelected != 3) 
        { 
            functionActive = false;
            editActive = false;        
        }
    }
}
