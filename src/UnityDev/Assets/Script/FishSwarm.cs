using UnityEngine;

// FishSwarm. a swarm of fish in the level
public class FishSwarm : MonoBehaviour {
	public static bool showFishInWater;
	public static int maxFishCount;
	public static bool killAnimations;
	public static int fishVisibleCount;
}
