using UnityEngine;

/// <summary>
/// A rigidbody that floats on a FloatableWater: buoyancy, water drag, and hit points lost in
/// collisions.
/// </summary>
[AddComponentMenu("Fischkutter/Physics/Floating Object")]
public class FloatingObject : MonoBehaviour {

	public int mass;				// Kilogramm
	public Vector3 drag;			// Strömungswiderstand
	public float angularDrag;		// Drehwiderstand
	public float cogY;				// Höhe des SAP über der Mitte des Objekts
	public Vector3 size;			// Maße [Meter] (y/Höhe entscheidet über den Sink-Grad)
	/// <summary>
	/// Buoyancy uses this as kilograms of lift when fully submerged, e.g. volume 900 lifts 900 kg.
	/// </summary>
	public int volume;				// Liters (default = mass * 0,9)

	public FloatableWater waterSurface;
	public int maxHitPoints;
	public int curHitPoints;

	protected Component target;
	
	
	
	void Start () { 
		doStart();
	}
	

	protected virtual void doStart() {
	
		// 0 hit points at start mean full health, so an object cannot start wrecked.
		if(curHitPoints == 0) {
			curHitPoints = maxHitPoints;
		}
		
		if (!rigidbody) {
			gameObject.AddComponent(typeof(Rigidbody));
		}

		rigidbody.mass				= mass;
		rigidbody.angularDrag		= angularDrag; 
		// Only the height of the centre of mass is overridden. x and z keep the values computed
		// from the colliders.
		rigidbody.centerOfMass 		= new Vector3 ( rigidbody.centerOfMass.x, cogY, rigidbody.centerOfMass.z );
		rigidbody.interpolation 	= RigidbodyInterpolation.Interpolate;
		
		
		// Check always for a collider - FATAL Error!
		if( GetComponentInChildren(typeof(Collider)) == null) {
			DebugConsole.Log("The Boat needs a collider to float on the water!");
		}
	}
	
	
	protected virtual void FixedUpdate () {
	
		// Volume changes with damage of object!
		if(curHitPoints == 0) { 					// change volume if object is damaged
			// A wrecked body gets 90% of its mass as volume, so the lift can no longer carry it.
			// For example, mass 1000 gives volume 900, so at most 900 kg of lift acts against 1000
			// kg of weight.
			volume = Mathf.RoundToInt(mass * 0.9f);	// Sink, laying on waters base
		}
	
	
		// waterSurface is only set by OnTriggerStay and is cleared at the end of each step, so
		// without water contact no forces are applied.
		if(waterSurface == null) {
			return;									// Blockierung verursacht Rechenübermaß
		}
	
		float 	surface, depth, percSubmerged;
		float x;

		Vector3	buoyancypoint, curVelocity, motionVelocity;
		

		// Bounds, which surrounds whole the water surface plane - best way to calculate the current surface level
		Bounds maxPosBounds = waterSurface.collider.bounds;
		
	
		
		surface 		= maxPosBounds.max.y;										// Water surface Y level
		depth 			= transform.position.y - surface;							// How much is the object submerged?
		// Example with size.y 2: the centre 1 m above the surface gives 0, the centre at the
		// surface gives 0.5, and the centre 1 m below gives 1. A size.y of 0 divides by zero.
		percSubmerged 	= Mathf.Clamp01 ((- depth + 0.5f * size.y) / size.y);		// How much of the objects volume is under the surface - percentage in decimals			
	
		// Buoyancy point with wave calculation during gametime
		buoyancypoint = transform.TransformPoint(- new Vector3(transform.right.y * size.x * 0.5f, 0, transform.forward.y * size.z * 0.5f) );		



		// wavemotion
		buoyancypoint.x += waterSurface.waveXMotion1 * Mathf.Sin(waterSurface.waveFreq1 * Time.time) + waterSurface.waveXMotion2 * Mathf.Sin(waterSurface.waveFreq2 * Time.time) + waterSurface.waveXMotion3 * Mathf.Sin(waterSurface.waveFreq3 * Time.time);
		buoyancypoint.z += waterSurface.waveYMotion1 * Mathf.Sin(waterSurface.waveFreq1 * Time.time) + waterSurface.waveYMotion2 * Mathf.Sin(waterSurface.waveFreq2 * Time.time) + waterSurface.waveYMotion3 * Mathf.Sin(waterSurface.waveFreq3 * Time.time);

		
		// The force is volume times submerged fraction against gravity. Fully submerged with
		// volume 900 it equals the weight of 900 kg.
		rigidbody.AddForceAtPosition(-volume * percSubmerged * Physics.gravity, buoyancypoint);		// Buoyancy force from gravdirection to surface

		
		
		// Calculating the Move Velocities
		// Strömungswiderstand
		curVelocity 	= transform.InverseTransformDirection(rigidbody.velocity);
		// Drag is per local axis: each velocity component is scaled by the matching drag component
		// and reversed.
		motionVelocity 	= - Vector3.Scale( curVelocity, drag);




		// How far the tilted body reaches below its centre. The drag acts that far under the
		// surface.
		x = Mathf.Abs(transform.forward.y) * size.z * 0.5f + Mathf.Abs(transform.up.y) * size.y * 0.5f;	// height 
		Vector3 pos = new Vector3(transform.position.x, surface - x , transform.position.z);			// critical position for waterflowdrag
		// The drag grows with the square of speed. Its factor runs from 1 out of the water to
		// waterDragFactor when fully submerged.
		rigidbody.AddForceAtPosition(transform.TransformDirection(motionVelocity) * rigidbody.velocity.magnitude * (1f + percSubmerged * (waterSurface.waterDragFactor - 1)), pos);

		// Very important to slow down the boats speed in the water!
		rigidbody.AddForce(transform.TransformDirection(motionVelocity) * 500);

		
		//	Optimierungsvorgang
		waterSurface	= null;
		
	}
	


	void OnTriggerStay(Collider coll){
		if(coll.GetComponent(typeof(FloatableWater)) != null) {
			waterSurface = (FloatableWater)coll.GetComponent(typeof(FloatableWater));
		}
	}
	
	
	
	void OnCollisionEnter(Collision coll) {
		// No damage while paused or once already at 0 hit points.
		if (!StateControl.Game_Paused && curHitPoints > 0) {
			target = coll.collider.GetComponent(typeof(FloatingObject));
			if(target){						// if target is a floatable object, handle the mass
				// Only collisions between two floating objects both heavier than 100 kg cost hit
				// points. For example, speeds of 3 and 2 cost 5.
				if( ((FloatingObject)target).mass > 100 && mass > 100) {
					curHitPoints -= Mathf.RoundToInt(rigidbody.velocity.magnitude + coll.rigidbody.velocity.magnitude);  
				} 
			}else{	// elseif targets aren't floatable objects
				// if targets aren't special objets, take damage
				if(!coll.collider.GetComponent(typeof(Equipment)) && !coll.collider.GetComponent(typeof(FloatableWater)) ) {
					
					if (coll.rigidbody){
						curHitPoints -= Mathf.RoundToInt(rigidbody.velocity.magnitude + coll.rigidbody.velocity.magnitude);  
					}else{
						// Against a body without a rigidbody only this object's own speed counts.
						curHitPoints -= Mathf.RoundToInt(rigidbody.velocity.magnitude);  
					}
				}
			}
			
			// Clamped at 0, which is the value FixedUpdate treats as wrecked.
			if(curHitPoints < 0) {
				curHitPoints = 0;
			}
		}
	}	
	
}
