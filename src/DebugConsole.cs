/*
 * Keeps a short, timestamped on-screen log and an FPS readout alongside Unity's own console. The
 * static Log, LogWarning and LogError overloads always forward to Debug, and depending on
 * DebugManager flags also hand a prefixed string to Message_Display. Message_Display appends to
 * the shared static Messages list and caps it at 25 entries. Each frame, Update ages every
 * message, derives its fade and drops expired ones, and also accumulates frame rates. OnGUI then
 * draws the averaged FPS at the top right and the messages stacked upward from the bottom left.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

[AddComponentMenu("Fischkutter/GUI/DebugConsole")]
public class DebugConsole : GUIBrick {



	public static List<InterfaceMessage> Messages;
	public float fps_updateInterval = 1.0f;
	
	double fps_accum;
	int fps_frames;
	double fps_timeleft;
	
	
	GUIStyle fps_style;
	Color guialpha = Color.white;
	
	bool started = false;
	





	
	
	public static void Log(object msg, Object obj) {
		// The in-game copy is made whenever internal debugging is not preferred; otherwise only
		// while DebugManager is enabled and the application is playing. The Debug call below runs
		// in every case.
		if (!DebugManager.preferInternalDebug || (DebugManager.isEnabled && Application.isPlaying))
		    Message_Display (msg.ToString() + "; object reference: " + obj.name);

		Debug.Log (msg, obj);
	}
	
	
	public static void Log(object msg) {
		if (!DebugManager.preferInternalDebug || (DebugManager.isEnabled && Application.isPlaying) ) {
			Message_Display (msg.ToString ());
		}
        Debug.Log (msg);
	}
	
	public static void LogError(object msg, Object obj) {
		if (!DebugManager.preferInternalDebug || (DebugManager.isEnabled && Application.isPlaying) )
			Message_Display ("[ERROR]" + msg.ToString() + "; object reference: " + obj.name);
		Debug.LogError (msg, obj);
	}
	
	
	public static void LogError(object msg) {
		if (!DebugManager.preferInternalDebug || (DebugManager.isEnabled && Application.isPlaying) )
			Message_Display ("[ERROR]" + msg.ToString());
		Debug.LogError (msg);
	}
	
	
	public static void LogWarning(object msg, Object obj) {
		if (!DebugManager.preferInternalDebug || (DebugManager.isEnabled && Application.isPlaying) )
			Message_Display ("[WARNING]" + msg.ToString() + "; object reference: " + obj.name);
		Debug.LogWarning (msg, obj);
	}

	
	
	
	public static void LogWarning(object msg) {
		if (!DebugManager.preferInternalDebug || (DebugManager.isEnabled && Application.isPlaying) )
			Message_Display ("[WARNING]" + msg.ToString());
		Debug.LogWarning (msg);
	}
	
	
	
	
	
	
	
	
	
	//	Static functions since usage is the same.
	public static void Message_Display (String str){
		String strTS = "(" + DateTime.Now.ToString ("T") + ") ";
		
		if (Messages == null){
			Messages = new List<InterfaceMessage>();
		}
		
		InterfaceMessage imessage = new InterfaceMessage ( strTS + str);
		Messages.Add (imessage);
		// Adding a 26th entry removes index 0, the oldest, so the list never exceeds 25 messages.
		if (Messages.Count > 25) {
			Messages.RemoveAt (0);
		}
	}
	
	
	
	void Start() {
		if (Messages == null) {
			Messages = new List<InterfaceMessage>();
		}
		started = true;
		fps_timeleft = fps_updateInterval; 
		
		// This needs main_skin, inherited from GUIBrick, to be assigned and to contain a "Label"
		// style.
		fps_style = new GUIStyle( main_skin.GetStyle("Label") );
		fps_style.alignment = TextAnchor.MiddleRight;

	}	
	
	void Update() {
		fps_timeleft -= Time.deltaTime;
		
		if( fps_timeleft <= 0.0 ) {			// the next interval starts with this frame, so OnGUI never shows 0/0
			fps_timeleft = fps_updateInterval;
			fps_accum	= 0;
			fps_frames 	= 0;
		}
		// Each frame adds its instantaneous rate scaled by timeScale, for example 1 / 0.02 = 50.
		// OnGUI divides the sum by fps_frames to get the average over the interval.
		fps_accum += Time.timeScale / Time.deltaTime;
		++fps_frames;
		
		
		
		if (Messages != null){
			
			for(int i=0;i < Messages.Count;i++){
				InterfaceMessage message = Messages[i];
				message.lifetime -= Time.deltaTime;
				// Fading stays at 1 until the last second of lifetime, then falls linearly to 0.
				message.fading = Mathf.Min (message.lifetime, 1f);	// no above 100%
				if (message.lifetime <= 0) {
					Messages.Remove (message);
					// Removal shifts later entries down by one, so stepping i back keeps the next
					// message from being skipped.
					i--;
				}
			}
		}
	}
	
	
	
	void OnGUI() {
		
		
		if( !gameObject.active) {
			return;
		}
		
		gui_color.a = alpha;			// use alpha from parent
		GUI.skin	= main_skin;	// set xD
		GUI.depth 	= layer;
		GUI.color	= gui_color;	// set alpha
		

	

		int i;			// initialize for-loop var
		float dY;		// dynamic height for message output

		// fps output
		Rect posi = new Rect(Screen.width - 105, 5, 100, 20); 
		GUI.Label ( posi,"FPS: " + (fps_accum/fps_frames).ToString("f2"), fps_style );
	
		
		if (Messages != null){
			for(i=0; i < Messages.Count; i++){
				InterfaceMessage message = Messages[i];
				if (message != null){
					guialpha.a = message.fading * alpha;	// fades out the message + use the given alpha of the parent class
					GUI.color = guialpha;				// applies the message alpha to the console log message
					
					// Index 0, the oldest, sits lowest. With a 600 px screen, i = 0 gives y 575
					// and i = 1 gives 555, so newer messages stack upward.
					dY = Screen.height - (5 + ( 20 * (i+1) ) );
					Rect posm = new Rect(5, dY, 450, 20); 
					GUI.Label ( posm, message.text);
				}
			}
		}	
	}
}
