using UnityEngine;

[AddComponentMenu("Fischkutter/AssetStore")]
public class AssetStore : MonoBehaviour{
	/// <summary>
	/// Boat index is BoatModel-1, so BoatModel 1 uses element 0.
	/// </summary>
	public GameObject[] prefabBoats;			// per boat index (BoatModel-1)
	public GameObject[] prefabCaptain;			// per faceID 0..3
	public GameObject[] prefabCrew;				// per face%4
	
	/// <summary>
	/// Both level arrays are indexed by level-1, so level 1 uses element 0.
	/// </summary>
	public Texture2D[] LevelMapTextures;		// per level-1
	public Texture2D[] LevelSonarTextures;		// per level-1
}
