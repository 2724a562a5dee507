/*
 * Keeps a fixed ring of foam particles on a trigger volume and spawns them while objects backed by
 * a rigidbody stay inside. Start must run first: it makes the collider a trigger, allocates the
 * particles and ensures a mesh exists. OnTriggerStay then passes each body's position, extents and
 * speed to AddFoamParticles.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
[RequireComponent (typeof(BoxCollider))]
public class WaterSpume : MonoBehaviour
{
	public class FoamParticle
	{
		public Vector3 pos;
		public Vector3 velo;
		public Vector3 ext;
		public float intensity;
		public float startIntensity;
	}
	/// <summary>
	/// Next slot to overwrite in foam.
	/// </summary>
	int index = 0;
	public FoamParticle[] foam;
	public int maxParticles = 1024;
	public float maxLife = 16;

	void Start ()
	{
		collider.isTrigger = true;
		foam = new FoamParticle[maxParticles];

		for (int i=0; i<maxParticles; i++) {
			foam [i] = new FoamParticle ();
		}
		if (((MeshFilter)GetComponent (typeof(MeshFilter))).mesh == null) {
			((MeshFilter)GetComponent(typeof(MeshFilter))).mesh = new Mesh();
		}
	}
	public void AddFoamParticles (Vector3 pos, Vector3 ext, float intensity)
	{
		pos -= transform.position;
		pos.y = 0;
		ext.y = 0;
		intensity = Mathf.Clamp01 (intensity);
		// An extents length of 0.25 gives area 0.5, which also halves the intensity.
		float area = Mathf.Sqrt (ext.magnitude);
		if (area < 1) {
			intensity *= area;
		}
		// The count scales with frame time, and its fraction becomes one extra particle by chance:
		// i=2.3 gives 2, or 3 about 30% of frames.
		float i = intensity * area * Time.deltaTime * 50;
		int count = (int)Mathf.Floor (i);
		count += (i - count > Random.value) ? 1 : 0;

		while (count>0) {
			Vector3 velo = Random.insideUnitSphere;
			velo.y = 0;
			
			foam [index].pos = pos + Vector3.Scale (velo, ext);
			foam [index].velo = velo * intensity;
			foam [index].intensity = Random.value * intensity;
			foam [index].startIntensity = foam [index].intensity;
			foam [index].ext = Random.onUnitSphere * (1.0f + 1.5f * Random.value) * area;
			foam [index].ext.y = 0;
			
			// Wrapping overwrites the oldest particles, so the array never grows.
			index = (index + 1) % maxParticles;
			--count;
		}
	}

	public Rigidbody GetComponentRigidBody (Transform cmp)
	{
		// Searches up the parent chain and returns null if no rigidbody is found.
		if (cmp.rigidbody != null) {
			return cmp.rigidbody;
		}
		if (cmp.transform.parent != null) {
			return GetComponentRigidBody( cmp.transform.parent);
		}
		return null;
	}
	void OnTriggerStay (Collider other)
	{
		Rigidbody rigid = GetComponentRigidBody (other.transform);
		if (rigid != null) {
			Vector3 pos = other.transform.position;
			// At 20 units/s the intensity reaches 1, where the later clamp caps it.
			this.AddFoamParticles (pos, other.bounds.extents, rigid.velocity.magnitude * 0.05f);
		}
	}
}
