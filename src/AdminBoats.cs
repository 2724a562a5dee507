/*
 * Draws an admin screen with five boat panels side by side in an immediate-mode GUI window. Each
 * panel offers buy, lift, repair or rename, depending on the boat's availability and damage. Each
 * action runs as a coroutine, and the shared functionActive flag lets only one run at a time. Buy,
 * lift and repair wait for an AdminMessage confirmation before changing the static profile. Update
 * clears the flags whenever the admin toolbar leaves tab 2.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Fischkutter/GUI/Admin Boats")]
public class AdminBoats : GUIBrick
{
	private int mywindowID;
	
	private Rect position;
	private GUIStyle styleCaption;
	private GUIStyle styleContent;
	private GUIStyle styleScreenTitle;
	private GUIStyle styleWindow;
	
	
	public GUIAdminStyles styles;
	
	/// <summary>
	/// Static and shared across instances; it must hold at least five boats before OnGUI runs,
	/// because wnd_Admin indexes boats 0 to 4.
	/// </summary>
	public static PlayerProfile profile;
	
	/// <summary>
	/// Index of the boat whose name is being edited, or -1 when no edit is active; wnd_Boat and
	/// Update both set it back to -1.
	/// </summary>
	private int editActive = -1;
	
	/// <summary>
	/// Indexed by boat id, so it needs at least five entries.
	/// </summary>
	public Texture2D[] texBoats;
	public static int boatSelected;
	public bool functionActive;
	public string inputName;
	
	private static object _missionListSelected;
	
	public static object missionListSelected {
		get {
			return _missionListSelected;
		}
		set{
			_missionListSelected = value;
		}
	}

	/// <summary>
	/// Starts an edit and polls each frame until editActive drops to -1, either through Enter or OK
	/// in wnd_Boat or through Update. The typed name is then kept only if it has at least three
	/// characters.
	/// </summary>
	private IEnumerator editBoat(int id)
	{
		if (functionActive) yield break;
		editActive = id;
		functionActive = true;
		GUIInterface.SndClick();
		inputName = profile.boats[id].name;
		while (editActive > -1)
		{
			yield return 1;
		}
		functionActive = false;
		if (inputName.Length < 3)
		{
			GUIMessages.Message_Display(Localization.GetLocString("msg_boat_newnameshort"));
			GUIInterface.SndMessageBad();
		}
		else
		{
			GUIInterface.SndMessageGood();
			profile.boats[id].name = inputName;
			GUIMessages.Message_Display(Localization.GetLocString("msg_boat_newnameok"));
		}
		yield break;
	}

	/// <summary>
	/// Lifting costs 40% of the price; for example, a price of 10000 costs 4000. It leaves damage
	/// at 100, so the panel then shows total damage and offers a repair.
	/// </summary>
	private IEnumerator liftBoat(int id)
	{
		if (functionActive) yield break;
		GUIInterface.SndClick();
		functionActive = true;
		float cost = profile.boats[id].price * 0.4f;
		string messageA = string.Format(Localization.GetLocString("msg_lift_boat"), profile.boats[id].name, Localization.GetCurrency(cost));
		string buttonA = Localization.GetLocString("default_yes");
		string buttonB = Localization.GetLocString("default_no");
		// Waits for the confirmation dialog to close. The change below applies only when
		// AdminMessage.result is 1 and profile.checkMoney accepts the cost.
		yield return StartCoroutine(AdminMessage.Show(Localization.GetLocString("msg_title_boat_lift"), messageA, buttonB, buttonA));
		if (AdminMessage.result == 1 && profile.checkMoney(cost))
		{
			profile.company.money -= cost;
			profile.company.moneySpent += cost;
			profile.boats[id].ready = BoatAvailability.ready;
			profile.boats[id].damage = 100f;
			GUIMessages.Message_Display(string.Format(Localization.GetLocString("msg_boat_lifted"), profile.boats[id].name));
		}
		// Cleared on both the confirmed and the declined path, so other actions are unblocked
		// again.
		functionActive = false;
		yield break;
	}

	private IEnumerator buyBoat(int id)
	{
		if (functionActive) yield break;
		GUIInterface.SndClick();
		functionActive = true;
		float cost = profile.boats[id].price;
		string messageA = string.Format(Localization.GetLocString("msg_buy_boat"), profile.boats[id].name, Localization.GetCurrency(cost));
		string buttonA = Localization.GetLocString("default_yes");
		string buttonB = Localization.GetLocString("default_no");
		yield return StartCoroutine(AdminMessage.Show(Localization.GetLocString("msg_title_boat_buy"), messageA, buttonB, buttonA));
		if (AdminMessage.result == 1 && profile.checkMoney(cost))
		{
			profile.company.moneySpent += cost;
			// Deducts price, which equals cost here, so money and moneySpent move by the same
			// amount.
			profile.company.money -= profile.boats[id].price;
			profile.boats[id].ready = BoatAvailability.ready;
			profile.boats[id].damage = 0f;
			GUIMessages.Message_Display(string.Format(Localization.GetLocString("msg_boat_bought"), profile.boats[id].name));
		}
		functionActive = false;
		yield break;
	}

	private IEnumerator repairBoat(int id)
	{
		if (functionActive) yield break;

		GUIInterface.SndClick();
		functionActive = true;
		// The repair fraction is 0.25 × damage, capped at 0.5. For damage 0.4 that is 0.1 of the
		// price; damage 100 after a lift hits the cap and costs half the price.
		float cost = profile.boats[id].price * Mathf.Min(0.25f * profile.boats[id].damage, 0.5f);
		string messageA = string.Format(Localization.GetLocString("msg_repair_boat"), profile.boats[id].name, Localization.GetCurrency(cost));
		string buttonA = Localization.GetLocString("default_yes");
		string buttonB = Localization.GetLocString("default_no");
		yield return StartCoroutine(AdminMessage.Show(Localization.GetLocString("msg_title_boat_repair"), messageA, buttonB, buttonA));
		if (AdminMessage.result == 1 && profile.checkMoney(cost))
		{
			profile.company.moneySpent += cost;
			profile.company.money -= cost;
			profile.boats[id].ready = BoatAvailability.ready;
			profile.boats[id].damage = 0f;
			GUIMessages.Message_Display(string.Format(Localization.GetLocString("msg_boat_repaired"), profile.boats[id].name));
		}
		functionActive = false;
		yield break;
	}

	/// <summary>
	/// Builds one boat panel; the availability and damage checks below pick which info lines and
	/// button it shows.
	/// </summary>
	private void wnd_Boat(int id)
	{
		GUILayout.BeginVertical(styles.BoatsContainer);
		if (editActive == id)
		{
			// Naming the field and focusing it each frame keeps keyboard input on the name while
			// editing.
			GUI.SetNextControlName("input");
			// Input is limited to 10 characters.
			inputName = GUILayout.TextField(inputName, 10, styles.BoatsTitleInput);
			GUI.FocusControl("input");
			// Enter or Return ends the edit, which lets the waiting editBoat coroutine resume.
			if (Event.current.Equals(Event.KeyboardEvent("[enter]")) || Event.current.Equals(Event.KeyboardEvent("return")))
			{
				editActive = -1;
			}
			else if (GUI.changed)
			{
				GUIInterface.SndInput();
			}
			// Tabs and newlines are removed from the name.
			inputName = inputName.Replace("\t", "").Replace("\n", "");
		}
		else
		{
			GUILayout.Label(profile.boats[id].name, styles.BoatsTitle);
		}
		GUILayout.Space(4f);
		// Boats 0 and 1 use the small picture box; the others use the big one.
		if (id < 2)
		{
			GUILayout.Box(texBoats[id], styles.BoatBoxSmall);
		}
		else
		{
			GUILayout.Box(texBoats[id], styles.BoatBoxBig);
		}
		GUILayout.Space(12f);
		if (profile.boats[id].ready == BoatAvailability.notForSale)
		{
			GUILayout.Label(Localization.GetLocString("admin_boats_notowned"), styles.BoatsInfoCenter);
			GUILayout.Label(Localization.GetLocString("admin_boats_price"), styles.BoatsInfo);
			GUILayout.Label(Localization.GetCurrency(profile.boats[id].price), styles.BoatsInfoRight);
			GUILayout.FlexibleSpace();
			if (GUILayout.Button(Localization.GetLocString("admin_boats_buy"), styles.BoatsButton))
			{
				StartCoroutine(buyBoat(id));
			}
		}
		else
		{
			GUILayout.Label(Localization.GetLocString("admin_boats_owned"), styles.BoatsInfoCenter);
			GUILayout.Label(Localization.GetLocString("admin_boats_value"), styles.BoatsInfo);
			GUILayout.Label(Localization.GetCurrency(profile.boats[id].price), styles.BoatsInfoRight);
			GUILayout.Label(Localization.GetLocString("admin_boats_missions"), styles.BoatsInfo);
			GUILayout.Label(profile.boats[id].missions.ToString(), styles.BoatsInfoRight);
			GUILayout.Label(Localization.GetLocString("admin_boats_state"), styles.BoatsInfoCaption);
			// A sunken state is checked before damage, so a sunken boat offers only a lift.
			if (profile.boats[id].ready == BoatAvailability.sunken)
			{
				GUILayout.Label(Localization.GetLocString("admin_boats_sunken"), styles.BoatsInfoCenter);
				GUILayout.Label(Localization.GetLocString("admin_boats_damaged"), styles.BoatsInfoCenter);
				GUILayout.FlexibleSpace();
				if (GUILayout.Button(Localization.GetLocString("admin_boats_lift"), styles.BoatsButton))
				{
					StartCoroutine(liftBoat(id));
				}
			}
			else if (profile.boats[id].damage > 0f)
			{
				GUILayout.Label(Localization.GetLocString("admin_boats_damaged"), styles.BoatsInfoCenter);
				if (profile.boats[id].damage < 100f)
				{
					// Damage is shown multiplied by 100 and truncated; for example, 0.375 displays
					// as 37.
					GUILayout.Label(string.Format(Localization.GetLocString("admin_boats_damage"), (int)(profile.boats[id].damage * 100f)), styles.getDamageStyle(profile.boats[id].damage));
				}
				else
				{
					GUILayout.Label(Localization.GetLocString("admin_boats_damagetotal"), styles.getDamageStyle(profile.boats[id].damage));
				}
				GUILayout.FlexibleSpace();
				if (GUILayout.Button(Localization.GetLocString("admin_boats_repair"), styles.BoatsButton))
				{
					StartCoroutine(repairBoat(id));
				}
			}
			else
			{
				GUILayout.Label(Localization.GetLocString("admin_boats_ready"), styles.BoatsInfoCenter);
				GUILayout.FlexibleSpace();
				// Rename is offered only on undamaged, ready boats and only while no edit is
				// running. During an edit, only the panel being edited shows an OK button.
				if (editActive < 0)
				{
					if (GUILayout.Button(Localization.GetLocString("admin_boats_rename"), styles.BoatsButton))
					{
						StartCoroutine(editBoat(id));
					}
				}
				else if (editActive == id && GUILayout.Button(Localization.GetLocString("default_okay"), styles.BoatsButton))
				{
					editActive = -1;
				}
			}
		}
		GUILayout.EndVertical();
	}

	private void wnd_Admin(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.Space(44f);
		GUILayout.Label(Localization.GetLocString("admin_boats"), styleScreenTitle);
		GUILayout.BeginHorizontal();
		// The five panels are fixed to boat ids 0 to 4.
		wnd_Boat(0);
		wnd_Boat(1);
		wnd_Boat(2);
		wnd_Boat(3);
		wnd_Boat(4);
		GUILayout.EndHorizontal();
		GUILayout.Space(4f);
		GUILayout.EndVertical();
	}

	private void Start()
	{
		// The window ID comes from GUIInterface so it does not clash with other windows.
		mywindowID = GUIInterface.GetWindowID();
		styleWindow = main_skin.GetStyle("window");
		styleScreenTitle = main_skin.GetStyle("styleScreenTitle");
		position = new Rect(0f, 0f, 1000f, 600f);
	}

	private void OnGUI()
	{
		// Skips drawing while the object is inactive.
		if (!gameObject.active)
		{
			return;
		}
		gui_color.a = alpha;
		GUI.skin = main_skin;
		GUI.depth = layer;
		GUI.color = gui_color;
		// Centres the 1000 × 600 window using integer halves; a 1920-pixel-wide screen gives x =
		// 960 − 500 = 460.
		position.x = Screen.width / 2 - 500;
		position.y = Screen.height / 2 - 300;
		GUI.Window(mywindowID, position, wnd_Admin, "", styleWindow);
	}

	private void Update()
	{
		// Leaving tab 2 resets both flags, so a pending edit loop ends and new actions are not
		// blocked.
		if (Admin.toolbarSelected != 2)
		{
			functionActive = false;
			editActive = -1;
		}
	}
}
