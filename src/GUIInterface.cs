/*
 * Keeps a registry of GUI panels ("bricks") keyed by object name and switches them on and off as
 * whole hierarchies. Awake registers each child of its own object, turns off those without startup
 * set, and keeps itself alive across scene loads. Later calls show, hide, toggle or jump between
 * bricks by name. Group helpers handle the main menu, the admin screen and the HUD, and static
 * Hud_ flags remember which HUD parts are on. The class also hands out GUI window ids, plays
 * interface sounds through the static speaker, and offers a button control that reports hover as
 * well as clicks.
 */
using UnityEngine;
using System.Collections;
[AddComponentMenu("Fischkutter/Global Manager/Interface")]
public class GUIInterface : MonoBehaviour
{
	
	public static float MainMenu_WindowPosition_x = 0.8f;
	public static float MainMenu_WindowPosition_y = 0.65f;
	/// <summary>
	/// The counter is incremented before each handout, so the first id returned is 1 and no id is
	/// returned twice while the app runs.
	/// </summary>
	public static int WindowIDCounter = 0;
	/// <summary>
	/// Maps each brick's object name to its GUIBrick component. A Hashtable returns null for an
	/// unknown key, and the null checks below rely on that, so an unknown name is quietly ignored.
	/// </summary>
	public static Hashtable GUIBricks = new Hashtable(128);
	public static bool Hud_Basic = false;
	public static bool Hud_Map = false;
	public static bool Hud_BigMap = false;
	public static bool Hud_Status = false;
	public static bool Hud_Mission = false;	
	
	public SoundLibrary sounds;
	public static AudioSource speaker;
	public static GUIInterface instance;
	
	
	public static bool AnyBrickVisible;
	public static GameObject LastBrick;
	
		 
	
	public static int GetWindowID ()
	{
		WindowIDCounter ++;
		return WindowIDCounter;
	}
	
	/// <summary>
	/// A second brick whose name is already registered is destroyed and does not replace the first.
	/// Bricks without startup set are switched off right after registration, and ready is set last
	/// so that code gated on it waits until then.
	/// </summary>
	static public void RegisterBrick (GameObject brick)
	{
		GUIBrick cBrick = (GUIBrick)brick.GetComponent(typeof(GUIBrick));
		
		if (GUIBricks.ContainsKey(brick.name))
		{
			DestroyImmediate(brick);
			return; // theoretically impossible, anyways...
		}
		
		GUIBricks.Add(brick.name, cBrick);
		if (!cBrick.startup)
			brick.SetActiveRecursively (false);
		
		cBrick.ready = true;
	}
	
	/// <summary>
	/// For a known brick that is ready, this refreshes the stored component; any other brick goes
	/// through full registration.
	/// </summary>
	static public void UpdateBrick (GameObject brick)
	{
		GUIBrick cBrick = (GUIBrick)brick.GetComponent(typeof(GUIBrick));
		
		if (cBrick.ready && GUIBricks.ContainsKey(brick.name))
		{
			GUIBricks[brick.name] = cBrick;
		}
		else
		{
			RegisterBrick(brick);
		}
	}
	
	static public void ShowBrick (string key)
	{
		SetBrickState(key, true);
	}
	
	static public void ShowBrick (string[] keys)
	{
		SetBrickState(keys, true);
	}
	
	static public void HideBrick (string key)
	{
		SetBrickState(key, false);
	}
	
	static public void HideBrick (string[] keys)
	{
		SetBrickState(keys, false);
	}
	
	static public void SwitchBrickState (string key)
	{
		if (GUIBricks[key] != null)
		{
			SetBrickState(key, !(((GUIBrick)GUIBricks[key]).gameObject.active));
		}
	}
	
	static public void SetBrickState (string key, bool state)
	{
		if (GUIBricks[key] != null)
		{
			GameObject cObj = ((GUIBrick)GUIBricks[key]).gameObject;
			
			cObj.SetActiveRecursively(state);
		}
	}
	
	static public void SetBrickState (string[] keys, bool state)
	{
		foreach(string key in keys)
		{
			if (GUIBricks[key] != null)
			{
				GameObject cObj = ((GUIBrick)GUIBricks[key]).gameObject;
				
				cObj.SetActiveRecursively(state);
			}
		}
	}
	
	static public GUIBrick GetBrick (string key)
	{
		if (GUIBricks[key] != null)
			return ((GUIBrick)GUIBricks[key]);
		else
			return null;
	}
	
	static public bool GetBrickState (string key)
	{
		return (GUIBricks[key] != null && ((GUIBrick)GUIBricks[key]).gameObject.active);
	}
	
	static public bool GetBrickAlpha (string key)
	{
		return (GUIBricks[key] != null && ((GUIBrick)GUIBricks[key]).alpha < 1);
	}
	
	/// <summary>
	/// Hides from unless keepCurrent is set, shows to, and records from's object in LastBrick so
	/// that GotoLastBrick can return to it. Only one step of history is kept.
	/// </summary>
	static public void GotoBrick (string from, string to, bool keepCurrent)
	{
		if (!keepCurrent)
			SetBrickState(from, false);
		SetBrickState(to, true);
		if (GUIBricks[from] != null)
			LastBrick = ((GUIBrick)GUIBricks[from]).gameObject;
	}
	
	/// <summary>
	/// Reopens the last brick by its object name, which matches its registry key because
	/// RegisterBrick keys on brick.name.
	/// </summary>
	static public void GotoLastBrick (string from)
	{
		SetBrickState(from, false);
		if (LastBrick != null)
		{
			SetBrickState(LastBrick.name, true);
		}
	}
	
	static public void MainMenu_Show ()
	{
		Screen.showCursor = true;
		DebugConsole.Log ("[STATE] MainMenu_Show");
		ShowBrick(new string[] {"menu_logo", "menu_main"});
	}
	
	static public void MainMenu_Hide ()
	{
		DebugConsole.Log ("[STATE] MainMenu_Hide");
		HideBrick(new string[] {"menu_logo", "menu_main"});
	}

	static public void Admin_Show (bool firstTime)
	{
		Screen.showCursor = true;
		DebugConsole.Log ("[STATE] Admin_Show");
		ShowBrick(new string[] {"admin_main", "admin_stats"});
		if (firstTime)
		{
			GUIMessages.Message_Display (string.Format(Localization.GetLocString("admin_welcome"), StateControl.currentProfile.name));
		}
	}

	static public void Admin_Hide ()
	{
		DebugConsole.Log ("[STATE] Admin_Hide");
		HideBrick(new string[] {"admin_main", "admin_missions", "admin_stats", "admin_crew", "admin_boats", "admin_market", "admin_exit"});
	}
	
	/// <summary>
	/// The basic set is shown once per HUD_Hide_All cycle. Hud_Status is set along with it because
	/// hud_status is part of that set, and the map is shown unless its flag says it is already on.
	/// </summary>
	static public void HUD_Show_Basic ()
	{
		DebugConsole.Log ("[STATE] HUD_Show");
		if (!Hud_Basic)
		{
			ShowBrick(new string[] {"hud_main", "hud_equipment", "hud_status"});
			Hud_Status = true;
		}
		if (!Hud_Map)
			ShowBrick("hud_map");
		Hud_Map = true;
		Hud_Basic = true;
	}
	
	/// <summary>
	/// Each Show/Hide pair touches the brick only when the flag disagrees, then forces the flag.
	/// Each Toggle always sets the brick to the opposite of its flag, so flag and brick stay in
	/// step only while these methods are the only ones changing that brick.
	/// </summary>
	static public void HUD_Show_Map ()
	{
		if (!Hud_Map)
			ShowBrick("hud_map");
		Hud_Map = true;
	}
	static public void HUD_Hide_Map ()
	{
		if (Hud_Map)
			HideBrick ("hud_map");
		Hud_Map = false;
	}
	
	static public void HUD_Toggle_Map ()
	{
		SndInput();
		SetBrickState("hud_map", !Hud_Map);
		Hud_Map = ! Hud_Map;
	}
	
	
	static public void HUD_Show_BigMap ()
	{
		if (!Hud_BigMap)
			ShowBrick("hud_mapall");
		Hud_BigMap = true;
	}
	static public void HUD_Hide_BigMap ()
	{
		if (Hud_BigMap)
			HideBrick ("hud_mapall");
		Hud_BigMap = false;
	}
	
	static public void HUD_Toggle_BigMap ()
	{
		SndInput();
		SetBrickState("hud_mapall", !Hud_BigMap);
		Hud_BigMap = ! Hud_BigMap;
	}
	
	
	
	static public void HUD_Show_Status ()
	{
		if (!Hud_Status)
			ShowBrick("hud_status");
		Hud_Status = true;
	}
	static public void HUD_Hide_Status ()
	{
		if (Hud_Status)
			HideBrick ("hud_status");
		Hud_Status = false;
	}
	
	static public void HUD_Toggle_Status ()
	{
		SndInput();
		SetBrickState("hud_status", !Hud_Status);
		Hud_Status = ! Hud_Status;
	}
	
	
	
	static public void HUD_Show_Mission ()
	{
		if (!Hud_Mission)
			ShowBrick("hud_mission");
		Hud_Mission = true;
	}
	static public void HUD_Hide_Mission ()
	{
		if (Hud_Mission)
			HideBrick ("hud_mission");
		Hud_Mission = false;
	}
	
	static public void HUD_Toggle_Mission ()
	{
		SndInput();
		SetBrickState("hud_mission", !Hud_Mission);
		Hud_Mission = ! Hud_Mission;
	}
	
	
	/// <summary>
	/// Resets every HUD flag so that the next HUD_Show_Basic shows the basic set again.
	/// </summary>
	static public void HUD_Hide_All ()
	{
		DebugConsole.Log ("[STATE] HUD_Show");
		HideBrick(new string[] {"hud_main", "hud_map", "hud_mapall", "hud_equipment", "hud_mission", "hud_status"});
		Hud_Basic = false;
		Hud_Map = false;
		Hud_BigMap = false;
		Hud_Status = false;
		Hud_Mission = false;
	}
	
	
	
	/// <summary>
	/// Only the first instance survives; a later one destroys its whole object before registering
	/// anything. Only direct children of this object get registered.
	/// </summary>
	void Awake ()
	{
		if (instance != null)
		{
			DestroyImmediate(this.gameObject);
			return; // theoretically impossible, anyways...
		}
		instance = this;
		for (int i = 0; i < this.gameObject.transform.childCount; i ++)
		{
			RegisterBrick(this.gameObject.transform.GetChild(i).gameObject);
		}
		DontDestroyOnLoad(this.gameObject);
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(this.audio);
	}
	
	/// <summary>
	/// Each sound helper does nothing while speaker is unset.
	/// </summary>
	static public void SndClick ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.MouseClick, 1f);
	}
	static public void SndInput ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.MouseHover, 0.75f);
	}
	static public void SndMessage ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.Message, 1f);
	}
	static public void SndMessageGood ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.FeedbackOkay, 1f);
	}
	static public void SndMessageBad ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.FeedbackNotOkay, 1f);
	}

	static public void SndWindowHide ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.WindowHide, 1f);
	}
	static public void SndWindowShow ()
	{
		if (speaker != null)
			speaker.PlayOneShot(instance.sounds.WindowShow, 1f);
	}

	
	
	
	/// <summary>
	/// This seed goes to GetControlID, so HoverButton ids are kept apart from other kinds of
	/// control in the same GUI pass.
	/// </summary>
	static int HoverButtonHash = "HoverButton".GetHashCode();
	/// <summary>
	/// An immediate-mode button that returns the kind of interaction, not a bool. It returns
	/// MouseDown on a press inside it, MouseUp only on a release inside after this same control
	/// took the press (a click), MouseDrag while held, MouseMove while the pointer is over it, and
	/// Ignore otherwise. A press captures the mouse through hotControl, so the release is seen even
	/// after the pointer leaves.
	/// </summary>
	static public EventType HoverButton (Rect position, GUIContent content, GUIStyle style)
    {
        int id = GUIUtility.GetControlID (HoverButtonHash, FocusType.Native);
        switch (Event.current.GetTypeForControl (id)) {
        case EventType.MouseDown:
            if (position.Contains (Event.current.mousePosition)) {
                GUIUtility.hotControl = id;
                Event.current.Use ();
				return EventType.MouseDown;
            }
			break;
        case EventType.MouseUp:
            // A release belongs to this control only if it captured the press, and hotControl is
            // cleared either way.
            if (GUIUtility.hotControl != id) {
                return EventType.Ignore;	
            }
            
            GUIUtility.hotControl = 0;
            Event.current.Use ();
            if (position.Contains (Event.current.mousePosition)) {
                return EventType.MouseUp;
            } else {
                return EventType.Ignore;
            }
        case EventType.MouseDrag:
            if (GUIUtility.hotControl == id)
			{
                Event.current.Use ();
                return EventType.MouseDrag;
            } else {
                return EventType.Ignore;
            }
        // Drawing happens only on repaint, and the hover test here lets a caller react on every
        // frame.
        case EventType.Repaint:
			style.Draw(position,content,id);
			
			if (position.Contains (Event.current.mousePosition))
			{
				return EventType.MouseMove;
			} else {
				return EventType.Repaint;
			}
        }
		
		// Other events, such as layout or a press outside the button, fall through to a plain
		// hover test.
		if (position.Contains (Event.current.mousePosition))
		{
			return EventType.MouseMove;
		} else {
			return EventType.Ignore;
		}
    }
	
	
	
	
}
