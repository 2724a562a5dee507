/*
 * Lists every remappable entry of InputInterface.ControlKeys with its current key and lets the
 * player rebind one entry at a time. Clicking an entry stores its mapping in remappingActive. On a
 * later pass the next KeyDown event becomes the new key, but only if InputInterface.keysOccupied
 * does not already contain it; the old key is then swapped for the new one in that set. Reset
 * regenerates the keys through InputInterface.GenerateKeys, and Back saves them with SaveControls
 * before returning to the settings brick. The message field carries feedback text between passes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Fischkutter/GUI/Menu Controls")]
public class MenuSettingsControls : GUIBrick
{
	// GUI
	private int mywindowID;
	private GUIStyle style_window, styleControlButton, styleControlLabel;
	
	// Strings
	private string[] strings;
	
	// Steuerung
	private Rect position;
	/// <summary>
	/// Localized label of the key bound to the entry being drawn, recomputed for each entry.
	/// </summary>
	private string keyCode;
	private InputInterface.KeyMapping remappingActive;
	private bool remappingConfirmed;
	
	// Hinweise
	private string message = "";
	
	private void Start()
	{
		mywindowID = GUIInterface.GetWindowID();
		style_window = main_skin.GetStyle("window");
		styleControlButton = main_skin.GetStyle("ControlButton");
		styleControlLabel = main_skin.GetStyle("ControlLabel");
		strings = new string[3];
		strings[0] = Localization.GetLocString("menu_controls_title");
		strings[1] = Localization.GetLocString("menu_btn_back");
		strings[2] = Localization.GetLocString("menu_controls_reset");
		position = new Rect(0, 0, 500, 600);
	}
	
	// Fenster
	private void wnd_Menu_Controls(int windowID)
	{
		GUILayout.BeginVertical();
			GUILayout.Space(36);
			// Steuerung
			foreach (ControlKey cKey in InputInterface.ControlKeys.Keys)
			{
				// The key name is prefixed with "key_" to form the localization key.
				keyCode = Localization.GetLocString("key_" + InputInterface.ControlKeys[cKey].keyCode);
				// Erlaubt zu ändern?
				if (InputInterface.ControlKeys[cKey].allowRemap)
				{
					GUILayout.BeginHorizontal();
					// Wird gerade geändert?
					if (remappingActive != null)
					{
						// Wert suchen
						if (remappingActive == InputInterface.ControlKeys[cKey])
						{
							GUILayout.Label(Localization.GetLocString(cKey.ToString()), styleControlLabel);
							GUILayout.Label("...", styleControlLabel);
							// Any key pressed while waiting is taken as the new binding.
							if (Event.current.type == EventType.KeyDown)
							{
								KeyCode tryKeyCode = Event.current.keyCode;
								// Belegung prüfen
								if (!InputInterface.keysOccupied.Contains(tryKeyCode))
								{
									// The old key is removed before the new one is added, so the
									// occupied set matches the current bindings.
									InputInterface.keysOccupied.Remove(remappingActive.keyCode);
									remappingActive.keyCode = tryKeyCode;
									InputInterface.keysOccupied.Add(remappingActive.keyCode);
									message = Localization.GetLocString("controls_changed_key");
									GUIInterface.SndMessageGood();
								}
								else
								{
									GUIInterface.SndMessageBad();
									message = Localization.GetLocString("controls_occupied");
								}
								// The pending rebind ends whether the key was accepted or refused.
								remappingActive = null;
							}
						}
						else
						{
							GUILayout.Label(Localization.GetLocString(cKey.ToString()), styleControlButton);
							GUILayout.Label(keyCode, styleControlLabel);
						}
					}
					else
					{
						if (GUILayout.Button(Localization.GetLocString(cKey.ToString()), styleControlButton))
						{
							GUIInterface.SndClick();
							remappingActive = InputInterface.ControlKeys[cKey];
							message = Localization.GetLocString("controls_press_key");
						}
						GUILayout.Label(keyCode, styleControlLabel);
					}
					GUILayout.EndHorizontal();
				}
			}
		
			// Rest
			GUILayout.FlexibleSpace();
			GUILayout.Label(message);
			GUILayout.Space(8);
			
			// Zurück
			GUILayout.BeginHorizontal();
			if (GUILayout.Button(strings[2]))
			{
				GUIInterface.SndClick();
				// Regenerating the keys discards all rebinds made on this screen.
				InputInterface.GenerateKeys();
				message = Localization.GetLocString("controls_reset");
			}
			GUILayout.Space(36);
			if (GUILayout.Button(strings[1]))
			{
				GUIInterface.SndClick();
				// Bindings are saved before returning to the settings screen.
				InputInterface.SaveControls();
				GUIInterface.GotoBrick("menu_controls", "menu_settings", false);
			}
			GUILayout.EndHorizontal();
		
		GUILayout.EndVertical(); // Ende des Hauptlayouts
	}
	
	private void Update()
	{
		
	}
	
	private void OnGUI()
	{
		// Anzeige
		if (!gameObject.active || !ready) return;
		
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		
		// Fenster
		position.x = Screen.width / 2 - 250;
		// Centres the 500 by 600 window; x and y are recomputed on every pass.
		position.y = Screen.height / 2 - 300;
		position = GUILayout.Window(mywindowID, position, wnd_Menu_Controls, strings[0], style_window);
	}
}
