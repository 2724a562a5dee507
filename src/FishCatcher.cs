using UnityEngine;

// FishCatcher. the catching part of an equipment: while active it takes fish from the swarms it touches, on a trap lifter a trap
public class FishCatcher : MonoBehaviour {
	public int capacity;
	public float filled;
	public Transform posContainer;			// the trap on a trap lifter

	public void Reset(){ filled = 0; }

	void OnTriggerStay(Collider other){
		if(other.GetComponent(typeof(Terrain)) != null){
			// Checked before the running and full tests, so ground contact is reported even when
			// the catcher is full or the mission has ended.
			PlayerBoat.boatDamagedEquipment = true;			// gear dragged over the ground
		}
		// A capacity of 0 means the catcher never takes anything.
		if(!StateControl.Game_Running || filled >= capacity){
			return;						// full, or the mission has ended
		}
		if(StateControl.currentMissionType == MissionType.collectTraps){
			Trap trap = (Trap)other.GetComponent(typeof(Trap));
			// A lifter holds one trap. Once posContainer is set, further traps are ignored.
			if(trap != null && posContainer == null){
				posContainer = trap.transform;
				posContainer.parent = transform;
				filled++;
				// Tub 0 is credited with the trap's whole catchAmount, not with 1.
				StateControl.currentMissionCatchNumbers[0] += trap.catchAmount;
			}
		}else{
			FishSwarm swarm = (FishSwarm)other.GetComponent(typeof(FishSwarm));
			if(swarm != null && swarm.fishCount > 0){
				filled++;
				// GiveFish returns 0, 1 or 2, so currentMissionCatchNumbers needs at least three
				// entries.
				StateControl.currentMissionCatchNumbers[swarm.GiveFish()]++;
			}
		}
	}
}
