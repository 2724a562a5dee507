using UnityEngine;

// BoatPhysics. drives the floating boat: thrust and rudder by the steer keys, speed, heeling, depth, crashes and grounding
[AddComponentMenu("Fischkutter/Physics/Boat Physics")]
public class BoatPhysics : FloatingObject {
	public bool flag_drive_allowed;
	public int needSound;					// 1.. index+1 of the crash sound to play, 0 = none
	public bool boatStuck;
	public bool boatDeadlocked;
	public bool boatBlockedBackwards;

	public float getSpeed(){ return 0f; }
	public float getDepth(){ return 0f; }
	public float getRudder(){ return 0f; }
	public float getHeeling(){ return 0f; }
	public void setMotorSound(AudioSource engine){ }
}
