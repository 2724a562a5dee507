using UnityEngine;

// EquipmentControl. holds the equipment prefabs and creates the equipment of a mission
[AddComponentMenu("Fischkutter/Equipment Control")]
public class EquipmentControl : MonoBehaviour {
	public static EquipmentControl instance;
	public GameObject Container;

	public static EquipmentObject[] createFishingNet(EquipmentType type, GameObject[] anchors){ return null; }
	public static EquipmentObject[] createTrapLifter(GameObject[] anchors){ return null; }
	public static EquipmentObject createSurfaceLine(PlayerBoat boat, Transform anchor, int count, int distance){ return null; }
	public static EquipmentObject createGroundLine(PlayerBoat boat, Transform anchor, int count){ return null; }
	public static EquipmentObject createHoopNet(EquipmentType type, Transform anchor){ return null; }
	public static Trap createTrapSmall(Vector3 position, EquipControlState state){ return null; }
	public static Trap createTrapLarge(Vector3 position, EquipControlState state){ return null; }
}
