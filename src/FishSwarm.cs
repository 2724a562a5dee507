using UnityEngine;

// FishSwarm. a swarm of fish in the level: fills with the mission's species while swarms are allowed, gives fish to catchers
public class FishSwarm : MonoBehaviour {
	public static bool showFishInWater;
	public static int maxFishCount;
	public static bool killAnimations;
	public static int fishVisibleCount;

	public int fishCount;

	void Update(){
		// One fish is added per frame up to maxFishCount, so the refill rate follows the frame
		// rate.
		if(LevelManager.allowCreateSwarms && fishCount < maxFishCount){
			fishCount++;
		}
	}

	// one fish for a catcher; returns its tub: mostly the ordered species (catchWhat1), some by-catch (catchWhat2, catchWhat3)
	public int GiveFish(){
		fishCount--;
		// The int overload of Random.Range excludes its maximum, so by-catch is tub 1 or 2. That
		// gives about 80% tub 0 and 10% each for the others.
		return Random.value < 0.8f ? 0 : Random.Range(1, 3);
	}
}
