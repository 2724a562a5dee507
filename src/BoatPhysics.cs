using UnityEngine;

// BoatPhysics. drives the floating boat: thrust and rudder by the steer keys, speed, heeling, depth, crashes and grounding
[AddComponentMenu("Fischkutter/Physics/Boat Physics")]
public class BoatPhysics : FloatingObject {
	public bool flag_drive_allowed;
	public int needSound;					// 1.. index+1 of the crash sound to play, 0 = none
	public bool boatStuck;
	public bool boatDeadlocked;
	public bool boatBlockedBackwards;

	public float motorForce = 80000f;		// Newton at full throttle ahead, half of it astern
	public float rudderForce = 4000f;		// Newton at the stern per m/s of speed at full rudder
	public float groundFriction = 2f;		// braking of the hull on ground

	private float throttle;					// lever: -1 full astern .. 1 full ahead
	private float rudder;					// -1 port .. 1 starboard
	private int lastHitPoints;
	private bool onGround;
	private Bounds ground;
	private AudioSource motorSound;

	protected override void doStart() {
		base.doStart();
		lastHitPoints = curHitPoints;
	}

	// knots ahead (negative astern)
	public float getSpeed(){
		// Only the forward component of velocity counts. 1.944 converts m/s to knots, e.g. 10 m/s
		// reads 19.44.
		return transform.InverseTransformDirection(rigidbody.velocity).z * 1.944f;
	}
	// metres of the hull below the water line
	public float getDepth(){
		// Adding half the hull height measures from the keel rather than the centre.
		return LevelManager.OceanWaterY - transform.position.y + size.y * 0.5f;
	}
	public float getRudder(){
		return rudder;
	}
	// degrees of roll
	public float getHeeling(){
		float roll = transform.eulerAngles.z;
		// Maps 0..360 to -180..180, so a roll of 350 reads -10.
		return roll > 180f ? roll - 360f : roll;
	}
	public void setMotorSound(AudioSource engine){
		motorSound = engine;
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
		// the throttle lever stays where the keys put it; the rudder comes back when they let go
		float turn = 0f;
		if(!flag_drive_allowed){
			throttle = 0f;
		}else if(!PlayerBoat.equipmentControlActive){
			// Holding a key moves the lever 0.5 per second, so stop to full ahead takes two
			// seconds. Releasing keeps the lever where it is.
			throttle = Mathf.Clamp(throttle + (InputInterface.get_control_pressed_int(ControlKey.steerAccel) - InputInterface.get_control_pressed_int(ControlKey.steerBrake)) * 0.5f * Time.deltaTime, -1f, 1f);
			turn = InputInterface.get_control_pressed_int(ControlKey.steerRight) - InputInterface.get_control_pressed_int(ControlKey.steerLeft);
		}
		// The rudder eases toward the key target at rate 2 per second, and back to 0 when no key
		// is held.
		rudder = Mathf.Lerp(rudder, turn, 2f * Time.deltaTime);

		if(motorSound != null){
			motorSound.gameObject.active = flag_drive_allowed;
			motorSound.pitch = 0.8f + Mathf.Abs(throttle) * 0.7f;
			motorSound.volume = 0.4f + Mathf.Abs(throttle) * 0.6f;
		}

		// a crash took hit points (FloatingObject.OnCollisionEnter): light or heavy crash sound
		if(curHitPoints < lastHitPoints){
			// A loss of more than 5 hit points in one step gives the heavy sound (2), otherwise
			// the light one (1).
			needSound = (lastHitPoints - curHitPoints > 5) ? 2 : 1;
		}
		lastHitPoints = curHitPoints;

		// on ground the bow or the stern can't push on, and the hull brakes
		Vector3 bow = transform.TransformPoint(new Vector3(0, 0, size.z * 0.5f));
		Vector3 stern = transform.TransformPoint(new Vector3(0, 0, -size.z * 0.5f));
		boatBlockedBackwards = onGround && ground.Contains(stern);
		// Astern gets half the force, e.g. full astern is -40000 N with the default motorForce.
		float thrust = throttle * motorForce * (throttle < 0 ? 0.5f : 1f);
		if(onGround && ((thrust > 0 && ground.Contains(bow)) || (thrust < 0 && boatBlockedBackwards))){
			thrust = 0f;
		}
		boatStuck = onGround && Mathf.Abs(getSpeed()) < 1f;

		if(Time.deltaTime > 0){
			float flow = transform.InverseTransformDirection(rigidbody.velocity).z;
			rigidbody.AddForce(transform.forward * thrust);
			// The rudder force scales with flow along the hull, so the boat can't turn at rest,
			// and the steering reverses when moving astern.
			rigidbody.AddForceAtPosition(transform.right * (-rudder * rudderForce * flow), stern);
			if(onGround){
				rigidbody.AddForce(rigidbody.velocity * (-mass * groundFriction));
			}
		}
		// Cleared every step; OnCollisionStay sets it again while contact lasts, so the next
		// FixedUpdate sees only current contact.
		onGround = false;
	}

	// the hull lies on something that is no water (FloatingObject.OnCollisionEnter took the hit points on touching it)
	void OnCollisionStay(Collision coll) {
		onGround = true;
		ground = coll.collider.bounds;
	}
}
