using UnityEngine;

// FloatableWater. the water surface a FloatingObject floats on: wave motion and drag
[AddComponentMenu("Fischkutter/Physics/Floatable Water")]
public class FloatableWater : MonoBehaviour {
	/// <summary>
	/// Each wave shifts the buoyancy point: XMotion along x and YMotion along z, both at the same
	/// waveFreq.
	/// </summary>
	public float waveXMotion1;
	public float waveXMotion2;
	public float waveXMotion3;
	public float waveYMotion1;
	public float waveYMotion2;
	public float waveYMotion3;
	public float waveFreq1;
	public float waveFreq2;
	public float waveFreq3;
	/// <summary>
	/// At 1 the quadratic drag is the same in and out of the water. Larger values raise it in
	/// proportion to how far the body is submerged.
	/// </summary>
	public float waterDragFactor = 1f;
}
