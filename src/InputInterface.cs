/*
 * Holds the game's table of control actions mapped to keyboard keys and answers key queries
 * against it. On Awake a single persistent instance starts WakeUp, which waits until
 * SettingsManager is ready. WakeUp then reads controls.xml from the documents data path or, if
 * that file is absent, builds the defaults and writes them there; only after that is ready set.
 * ControlKeys stays null until then, so the query methods must not run before ready is true.
 * LoadControls and GenerateKeys each replace both collections outright rather than merging into
 * them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

[AddComponentMenu("Fischkutter/Input Manager")]
public class InputInterface : MonoBehaviour
{
	public static InputInterface instance;
	public static bool ready = false;

	/// <summary>
	/// One mapping per action; Add throws on a second entry for the same action, which in
	/// LoadControls falls to the catch and so to the defaults.
	/// </summary>
	public static Dictionary<ControlKey, KeyMapping> ControlKeys;
	/// <summary>
	/// Every key a mapping was built with occupyCode for; a key appears twice here if two actions
	/// share it.
	/// </summary>
	public static List<KeyCode> keysOccupied;

	public static ControlMode control_mode = ControlMode.none;

	public static bool[] input_reset = new bool[4];
	public static bool[] input_directions_pressed = new bool[4];
	public static bool[] input_interaction_pressed = new bool[4];
	public static bool[] input_interaction_down = new bool[4];
	public static bool any_interaction_pressed = false;

	[Serializable]
	public class KeyMapping
	{
		public KeyCode keyCode;
		public bool allowRemap = true;

		public KeyMapping(KeyCode code, bool allow)
		{
			this.keyCode = code;
			this.allowRemap = allow;
		}

		/// <summary>
		/// Appends to keysOccupied, so that list must already exist; both loaders create it before
		/// adding any mapping.
		/// </summary>
		public KeyMapping(KeyCode code, bool allow, bool occupyCode)
		{
			this.keyCode = code;
			this.allowRemap = allow;

			if (occupyCode)
			{
				keysOccupied.Add(code);
			}
		}
	}

	/// <summary>
	/// Wipes any current mapping. System keys are built with allowRemap false, every other action
	/// with true.
	/// </summary>
	public static void GenerateKeys()
	{
		ControlKeys = new Dictionary<ControlKey, KeyMapping>();
		keysOccupied = new List<KeyCode>();

		// SYSTEM
		ControlKeys.Add(ControlKey.systemMenu, new KeyMapping(KeyCode.Escape, false, true));
		ControlKeys.Add(ControlKey.systemConsole, new KeyMapping(KeyCode.Tab, false, true));
		ControlKeys.Add(ControlKey.systemScreenshot, new KeyMapping(KeyCode.F3, false, true));

		// BOAT
		ControlKeys.Add(ControlKey.steerAccel, new KeyMapping(KeyCode.UpArrow, true, true));
		ControlKeys.Add(ControlKey.steerBrake, new KeyMapping(KeyCode.DownArrow, true, true));
		ControlKeys.Add(ControlKey.steerLeft, new KeyMapping(KeyCode.LeftArrow, true, true));
		ControlKeys.Add(ControlKey.steerRight, new KeyMapping(KeyCode.RightArrow, true, true));

		// HUD
		ControlKeys.Add(ControlKey.hudSwitch3dMarker, new KeyMapping(KeyCode.H, true, true));
		ControlKeys.Add(ControlKey.hudSwitchMap, new KeyMapping(KeyCode.M, true, true));
		ControlKeys.Add(ControlKey.hudShowMissionInfo, new KeyMapping(KeyCode.Alpha7, true, true));
		ControlKeys.Add(ControlKey.hudShowBigMap, new KeyMapping(KeyCode.Space, true, true));

		// CAMERA
		ControlKeys.Add(ControlKey.camOutside, new KeyMapping(KeyCode.Alpha1, true, true));
		ControlKeys.Add(ControlKey.camEgo, new KeyMapping(KeyCode.Alpha2, true, true));
		ControlKeys.Add(ControlKey.camCockpit, new KeyMapping(KeyCode.Alpha3, true, true));
		ControlKeys.Add(ControlKey.camFollow, new KeyMapping(KeyCode.Alpha4, true, true));
		ControlKeys.Add(ControlKey.camTop, new KeyMapping(KeyCode.Alpha5, true, true));
		ControlKeys.Add(ControlKey.camBack, new KeyMapping(KeyCode.Alpha6, true, true));

		// ACTIONS
		ControlKeys.Add(ControlKey.actionLightFront, new KeyMapping(KeyCode.L, true, true));
		ControlKeys.Add(ControlKey.actionLightBack, new KeyMapping(KeyCode.K, true, true));
		ControlKeys.Add(ControlKey.actionLightFog, new KeyMapping(KeyCode.J, true, true));
		ControlKeys.Add(ControlKey.actionStoreDoors, new KeyMapping(KeyCode.G, true, true));
		ControlKeys.Add(ControlKey.actionPivotarmsLeft, new KeyMapping(KeyCode.R, true, true));
		ControlKeys.Add(ControlKey.actionPivotarmsRight, new KeyMapping(KeyCode.T, true, true));
		ControlKeys.Add(ControlKey.actionHorn, new KeyMapping(KeyCode.X, true, true));
	}

	/// <summary>
	/// Writes a count line followed by three lines per action: the action's enum number, the key's
	/// enum number and True or False, as UTF-16 text, overwriting any earlier file.
	/// </summary>
	public static void SaveControls()
	{
		string Filename = SettingsManager.getMyDocumentsDataPath() + "controls.xml";

		TextWriter tw = new StreamWriter(Filename, false, System.Text.Encoding.Unicode);

		tw.WriteLine(InputInterface.ControlKeys.Keys.Count);

		foreach (ControlKey k in InputInterface.ControlKeys.Keys)
		{
			tw.WriteLine((int)k);
			tw.WriteLine((int)InputInterface.ControlKeys[k].keyCode);
			tw.WriteLine(InputInterface.ControlKeys[k].allowRemap.ToString());
		}
		
		tw.Close();
	}

	public static void LoadControls()
	{
		string Filename = SettingsManager.getMyDocumentsDataPath() + "controls.xml";

		ControlKeys = new Dictionary<ControlKey, KeyMapping>();
		keysOccupied = new List<KeyCode>();

		// Opened before the try, so a failure to open is not turned into the defaults.
		FileStream f = new FileStream(Filename, FileMode.Open);

		try
		{
			TextReader tr = new StreamReader(f);

			// An empty file gives a null line, which int.Parse rejects, sending control to the
			// defaults.
			int countKeys = int.Parse(tr.ReadLine());

			for (int i = 0; i < countKeys; i++)
			{
				int control = Convert.ToInt32(tr.ReadLine());
				int keycode = Convert.ToInt32(tr.ReadLine());
				// Matches the True written by bool.ToString; any other text, such as False, yields
				// false, and a missing line throws and leads to the defaults.
				bool allowedRemap = tr.ReadLine().Contains("True");


				// Enum.ToObject accepts numbers with no named member, so such values are kept as
				// they are.
				ControlKeys.Add((ControlKey)Enum.ToObject(typeof(ControlKey), control), new KeyMapping((KeyCode)Enum.ToObject(typeof(KeyCode), keycode), allowedRemap, true));
			}
		}
		catch (Exception)	// a cut off or broken file: the default keys
		{
			// GenerateKeys starts new collections, dropping any entries read before the failure.
			GenerateKeys();
		}
		finally
		{
			f.Close();
		}
	}

	void Awake()
	{
		// A second instance removes only this component, leaving the first one in charge.
		if (instance != null)
		{
			DestroyImmediate(this);
			return;
		}

		InputInterface.instance = this;
		DontDestroyOnLoad(this);

		StartCoroutine(WakeUp());
	}

	IEnumerator WakeUp()
	{
		// Polled once per frame because the file path comes from SettingsManager.
		while (!SettingsManager.ready)
		{
			yield return 1;
		}

		string Filename = SettingsManager.getMyDocumentsDataPath() + "controls.xml";

		if (File.Exists(Filename))
		{
			LoadControls();
		}
		else
		{
			GenerateKeys();
			SaveControls();
		}

		ready = true;
		DebugConsole.Log("InputInterface Ready");

		yield break;
	}

	/// <summary>
	/// These read Unity's per-frame key state for the action's current key; an action missing from
	/// the table throws KeyNotFoundException.
	/// </summary>
	public static bool get_control_pressed(ControlKey key)
	{
		return Input.GetKey(ControlKeys[key].keyCode);
	}

	/// <summary>
	/// Returns 1 or 0 so callers can do arithmetic: get_control_pressed_int(steerAccel) -
	/// get_control_pressed_int(steerBrake) gives 1 when only accelerate is held and 0 when both or
	/// neither are.
	/// </summary>
	public static int get_control_pressed_int(ControlKey key)
	{
		if (Input.GetKey(ControlKeys[key].keyCode))
		{
			return 1;
		}
		return 0;
	}

	public static bool get_control_down(ControlKey key)
	{
		return Input.GetKeyDown(ControlKeys[key].keyCode);
	}

	public static bool get_control_up(ControlKey key)
	{
		return Input.GetKeyUp(ControlKeys[key].keyCode);
	}
}
