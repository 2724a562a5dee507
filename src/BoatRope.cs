/*
 * Stretches a rope object between source and target every frame and moves the hanging end with it.
 * When there is no net, or the rope is still short, the free end wanders in a small sine pattern.
 * When a net is attached and the rope is long, the rope swings around the source by boat speed and
 * heading, and the net tilts by a speed-based heel angle. Awake must run first to capture the
 * resting position. Update then positions, aims and scales the rope, matches its texture tiling,
 * and finally pins the net to bottomPos.
 */
using UnityEngine;

public class BoatRope : MonoBehaviour
{
	private Vector3 basePosition;
	private Vector3 baseOffset;
	public Transform target;
	public Transform source;
	public Transform net;
	public Transform bottomPos;
	public float roapWidth = 0.175f;
	/// <summary>
	/// Rope length per unit of z scale; z scale is distance / roapLength, doubled with a net, so
	/// 0.401 units gives 2 without a net and 4 with one.
	/// </summary>
	public static float roapLength = 0.2005f;
	
	private Vector3 noiseOffset;
	private Vector3 movementOffset;
	private float noiseValueX;
	private float noiseValueY;
	
	private float lastHeeling;
	private float lerpHeeling;
	void Awake()
	{
		basePosition = target.transform.localPosition;
		noiseValueX = 360.0f * Random.value;
		noiseValueY = 360.0f * Random.value;
	}
	void Update () {
		// Only the height follows the target; x and z stay at the Awake position so the noise
		// always oscillates around the same spot.
		basePosition.y = target.transform.localPosition.y;
		// The 3.5 test reads the scale from the previous frame, because the scale is only
		// recomputed further down.
		if(!net || transform.localScale.z < 3.5f)
		{
			noiseValueX += Time.deltaTime * Random.value * 50;
			noiseValueY += Time.deltaTime * 50;
			// X advances at a random rate each frame and Y at a steady 50 degrees per second,
			// giving an irregular wobble of at most 0.1 units per axis.
			noiseOffset = new Vector3 (Mathf.Sin(Mathf.Deg2Rad * noiseValueX),0, Mathf.Sin(Mathf.Deg2Rad * noiseValueY)) * 0.1f;
			
		}
		else
		{
			noiseOffset = Vector3.zero;
		}
		
		if(net)
		{
			net.transform.localPosition = basePosition + noiseOffset;
		}
		else
		{
			target.transform.localPosition = basePosition + noiseOffset;
		}	
		transform.position = Vector3.Lerp(target.position,source.position,.5f);
		// Aiming at the target lines the rope's local z axis up with its length, which the z scale
		// below relies on.
		transform.LookAt(target,Vector3.forward);
		
		if(net)
			transform.localScale = new Vector3(roapWidth, roapWidth, Vector3.Distance(target.position,source.position) / roapLength*2);
		else
			transform.localScale = new Vector3(roapWidth, roapWidth, Vector3.Distance(target.position,source.position) / roapLength);
			
		// Tiling follows the z scale so the texture repeats along the rope instead of stretching.
		renderer.material.SetTextureScale("_MainTex",new Vector2(transform.localScale.z,1) );
		
		if(net)
			net.LookAt(transform);
		else
			target.LookAt(transform);
		
		if(net && transform.localScale.z > 3.5f)
		{
			// Heel gain grows with rope length past 3.5, e.g. z scale 8.5 gives (5 / 50) * 10 = 1,
			// so heel equals boat speed, clamped to ±70.
			float cal =  ((transform.localScale.z - 3.5f) / 50 ) * 10;
			
			// The rotation is reset before both RotateAround calls, otherwise pitch and yaw would
			// build up from frame to frame.
			transform.localEulerAngles = new Vector3(90,0,0);
			transform.RotateAround(source.position,new Vector3(1, 0, 0), Mathf.Clamp(PlayerBoat.instance.Physic.getSpeed() * 5, -35, 35));
			
			transform.RotateAround(source.position,new Vector3(0, 1, 0), PlayerBoat.instance.transform.eulerAngles.y);
			
			lastHeeling = Mathf.Clamp(PlayerBoat.instance.Physic.getSpeed() * cal,-70,70);
			
			// The heel sign is mirrored by the grandparent's name, so a rope under a "right"
			// parent tilts its net the opposite way.
			if(transform.parent.parent.name.Contains("right"))
			{
				net.transform.localEulerAngles = new Vector3(-90 - lastHeeling,0,0);
			}
			else
			{
				net.transform.localEulerAngles = new Vector3(-90 + lastHeeling,0,0);
			}

		}
		else
		{
			if(net)
			{
				if(transform.localScale.z > 3.5f)
				{
					net.transform.localEulerAngles = new Vector3(-90,0,0);
				}
			}
		}
		// Done last so the net ends up at bottomPos whatever the noise or rotation steps did.
		if(net)
			net.position = bottomPos.position;
	}
}
