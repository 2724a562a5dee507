/*
 * Shows a stack of timed text messages at the top of the screen. Callers add entries to the static
 * Messages list through Message_Display, which also plays the message sound. Update counts down
 * each message's lifetime and removes expired ones, and OnGUI draws the rest one row apart with
 * their fade applied. The list is static, so every instance shares it.
 */
using UnityEngine;
using System.Collections.Generic;

public class InterfaceMessage{
	public string text;
	/// <summary>
	/// Seconds left on screen; fading tracks the last of these seconds.
	/// </summary>
	public float lifetime = 10;
	public float fading = 1;
	
	public InterfaceMessage (string pStr)
	{
		text = pStr;
	}
}


[AddComponentMenu("Fischkutter/GUI/Messages")]
public class GUIMessages : GUIBrick
{
	public static List<InterfaceMessage> Messages ;

	GUIStyle style_message;
	
	bool started = false;
	Rect position ;	
	Color guialpha = Color.white;

	
	
	
	public static bool Message_Visible (InterfaceMessage m)
	{
		return Messages.Contains(m);
	}
	public static InterfaceMessage Message_Display (string str)
	{
		if (Messages == null)
		{
			Messages = new List<InterfaceMessage>();
		}
		InterfaceMessage res = new InterfaceMessage(str);
		Messages.Add(res);
	
		GUIInterface.SndMessage();
		
		return res;
	}
	public static void Message_Display (InterfaceMessage m, bool avoidDuplicates)
	{
		if (Messages == null)
		{
			Messages = new List<InterfaceMessage>();
		}		
		// Contains compares references here, so the same object is added only once and gets a
		// lifetime of 20 seconds. Without the flag, a new copy with the default 10 seconds is
		// queued on each call.
		if (avoidDuplicates)
		{
			if (!Messages.Contains(m))
			{
				m.lifetime = 20;
				GUIInterface.SndMessage();
				Messages.Add(m);
			}
		} else {
			InterfaceMessage res = new InterfaceMessage(m.text);
			GUIInterface.SndMessage();
			Messages.Add(res);
		}
	}
	
	void Start ()
	{
		style_message = main_skin.GetStyle("message");
		position = new Rect(5, 5, Screen.width - 10, 20);
		started = true;
	}
	
	void Update ()
	{
		if (Messages != null)
		{
			for (int i = 0; i < Messages.Count; i ++)
			{
				InterfaceMessage cMsg = Messages[i];
				cMsg.lifetime -= Time.deltaTime;
				// Opacity stays at 1 until the last second, then follows the time left; with 0.25
				// seconds left, the message draws at a quarter of the brick's alpha.
				cMsg.fading = Mathf.Min(cMsg.lifetime, 1);
				if (cMsg.lifetime <= 0)
				{
					Messages.Remove(cMsg);
					// Steps back so that the element that moved into slot i is not skipped.
					i --;
				}
			}
		}
	}
	
	void OnGUI ()
	{
		if (!this.gameObject.active || !started) return;
		gui_color.a = alpha;
		
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		if (Messages != null)
		{
			for (int i = 0; i < Messages.Count; i ++)
			{
				InterfaceMessage cMsg = Messages[i];
				if (cMsg != null)
				{
					guialpha.a = cMsg.fading * alpha;
					GUI.color = guialpha;
					
					// Row i sits 20 pixels below the one before it, starting at y = 5.
					position.y = 5+20*i;
					GUI.Label(position, cMsg.text, style_message);
				}
			}
		}
	}
}
