/*
 * Creates the equipment of a mission from the prefab array the level assigns, through static
 * methods that reach the component by its static instance. Awake sets that instance, so every
 * create call needs an EquipmentControl that has woken and whose Prefabs holds the type's slot.
 * Nets, trap lifters and hoop nets are one prefab copy each, parented to an anchor; lines copy the
 * first hook into a chain of catchers; traps are placed loose under Container.
 */
using UnityEngine;

// EquipmentControl. holds the equipment prefabs and creates the equipment of a mission
[AddComponentMenu("Fischkutter/Equipment Control")]
public class EquipmentControl : MonoBehaviour {
	/// <summary>
	/// The last EquipmentControl to wake; every static creator reads Prefabs, Container and the
	/// line settings through it.
	/// </summary>
	public static EquipmentControl instance;
	public GameObject Container;
	public GameObject[] Prefabs;			// per EquipmentType

	public float lineSpacing = 8f;			// ground line: metres between the hooks
	public float lineDepth = 10f;			// ground line: metres below the anchor

	// one piece of equipment at the anchor
	static EquipmentObject create(EquipmentType type, Transform anchor){
		// Prefabs is indexed by (int)type; Levels.Prefabs leaves slot 0 (none) empty.
		GameObject go = (GameObject)Instantiate(instance.Prefabs[(int)type]);
		go.transform.parent = anchor;
		// Zeroed local position and rotation put the copy exactly on the anchor, facing as the
		// anchor does.
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		EquipmentObject eq = new EquipmentObject();
		eq.script = (Equipment)go.GetComponent(typeof(Equipment));
		eq.catcher = eq.script.catcher;
		return eq;
	}

	// a line of hooks trailing behind the anchor
	static EquipmentObject createLine(EquipmentType type, PlayerBoat boat, Transform anchor, int count, float distance, float depth){
		EquipmentObject line = create(type, anchor);
		// Slot 0 is the prefab's own catcher and the others are copies of it; an earlier catchers
		// array is replaced.
		line.script.catchers = new FishCatcher[count];
		for(int i = 0; i < count; i++){
			line.script.catchers[i] = (i == 0) ? line.catcher : (FishCatcher)Instantiate(line.catcher);
			line.script.catchers[i].transform.parent = line.script.transform;
			// Hook i lies (i+1)·distance behind the anchor along the boat's heading and depth
			// below it: with the 8 m spacing and 10 m depth, hook 0 is 8 m astern and hook 2 is 24
			// m astern, both 10 m down; set in world space after parenting.
			line.script.catchers[i].transform.position = anchor.position - boat.transform.forward * distance * (i + 1) - Vector3.up * depth;
		}
		return line;
	}

	// a trap in the water at the position
	static Trap createTrap(EquipmentType type, Vector3 position){
		GameObject go = (GameObject)Instantiate(instance.Prefabs[(int)type]);
		go.transform.position = position;
		// Container must be assigned before any trap is made, since its transform is read here.
		go.transform.parent = instance.Container.transform;
		return (Trap)go.GetComponent(typeof(Trap));
	}

	public static EquipmentObject[] createFishingNet(EquipmentType type, GameObject[] anchors){
		// One net per anchor, in anchor order; an empty anchors array gives an empty result.
		EquipmentObject[] nets = new EquipmentObject[anchors.Length];
		for(int i = 0; i < anchors.Length; i++){
			nets[i] = create(type, anchors[i].transform);
		}
		return nets;
	}
	public static EquipmentObject[] createTrapLifter(GameObject[] anchors){
		return createFishingNet(EquipmentType.trapLifter, anchors);
	}
	public static EquipmentObject createSurfaceLine(PlayerBoat boat, Transform anchor, int count, int distance){
		// Depth 0 keeps the surface hooks at anchor height.
		return createLine(EquipmentType.surfaceLine, boat, anchor, count, distance, 0f);
	}
	public static EquipmentObject createGroundLine(PlayerBoat boat, Transform anchor, int count){
		return createLine(EquipmentType.groundLine, boat, anchor, count, instance.lineSpacing, instance.lineDepth);
	}
	public static EquipmentObject createHoopNet(EquipmentType type, Transform anchor){
		return create(type, anchor);
	}
	public static Trap createTrapSmall(Vector3 position, EquipControlState state){
		return createTrap(EquipmentType.smallTraps, position);
	}
	public static Trap createTrapLarge(Vector3 position, EquipControlState state){
		return createTrap(EquipmentType.largeTraps, position);
	}

	void Awake(){
		// A later EquipmentControl replaces the earlier one, so only the newest is used.
		instance = this;
	}
}
