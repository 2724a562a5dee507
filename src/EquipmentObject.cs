using UnityEngine;

// a piece of equipment on the boat: its script and its fish catcher
public class EquipmentObject {
	/// <summary>
	/// The Equipment component on the instantiated prefab. For lines, catcher is also element 0 of
	/// script.catchers.
	/// </summary>
	public Equipment script;
	public FishCatcher catcher;
}
