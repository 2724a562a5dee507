// Stand-in for the Unity 3/4 engine (not Unity's code): plain physics — rigidbodies integrate forces, overlapping collider bounds send trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1 }

	public sealed class Physics
	{
		/// <summary>
		/// Gravity is a fixed downward 9.81 here with no setter, whereas Unity's Physics.gravity
		/// can be assigned.
		/// </summary>
		public static Vector3 gravity { get { return new Vector3(0, -9.81f, 0); } }
	}

	public class Rigidbody : Component
	{
		Vector3 force, vel;
		float torqueY, angVelY;		// yaw only

		public float mass { get; set; }
		public float angularDrag { get; set; }
		public Vector3 centerOfMass { get; set; }
		/// <summary>
		/// Velocity can only be read in this stub, while Unity's Rigidbody.velocity also has a
		/// setter.
		/// </summary>
		public Vector3 velocity { get { return vel; } }
		public bool freezeRotation { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		public Rigidbody() { mass = 1f; angularDrag = 0.05f; }

		public void AddForce(Vector3 f) { force = force + f; }
		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			force = force + f;
			Vector3 r = position - transform.TransformPoint(centerOfMass);
			torqueY += r.z * f.x - r.x * f.z;
		}

		internal void Integrate(float dt)
		{
			float m = Math.Max(mass, 1e-4f);
			vel = vel + (force / m + Physics.gravity) * dt;
			transform.position = transform.position + vel * dt;
			if (!freezeRotation)
			{
				Bounds b = (object)collider != null ? collider.bounds : new Bounds(transform.position, new Vector3(1, 1, 1));
				float inertia = m * (b.extents.x * b.extents.x + b.extents.z * b.extents.z) / 3f + 1e-4f;
				angVelY = (angVelY + torqueY / inertia * dt) / (1f + angularDrag * dt);
				transform.rotation = Quaternion.AngleAxis(angVelY * dt * Mathf.Rad2Deg, new Vector3(0, 1, 0)) * transform.rotation;
			}
			force = Vector3.zero;
			torqueY = 0;
		}

		internal override void OnCloned(Dictionary<Object, Object> map) { force = vel = Vector3.zero; torqueY = angVelY = 0; }
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		Vector3 boxSize = new Vector3(1, 1, 1);
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(boxSize, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class Collision
	{
		internal Collider other;
		public Collider collider { get { return other; } }
		public Rigidbody rigidbody { get { return PhysicsWorld.AttachedBody(other); } }
	}

	internal static class PhysicsWorld
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static Rigidbody AttachedBody(Collider c)
		{
			for (Transform t = c.transform; (object)t != null; t = t.parentT)
			{
				Rigidbody rb = t.gameObject.Get<Rigidbody>();
				if ((object)rb != null) return rb;
			}
			return null;
		}

		internal static void Step(float dt)
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeSelf || !go.awoken) continue;
				Rigidbody rb = go.Get<Rigidbody>();
				if ((object)rb != null) rb.Integrate(dt);
				foreach (Component c in go.components)
					if (c is Collider && !c.destroyed) colliders.Add((Collider)c);
			}

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.destroyed || b.destroyed || !a.go.activeSelf || !b.go.activeSelf) continue;
					Rigidbody ra = AttachedBody(a), rb = AttachedBody(b);
					if ((object)ra != null && ReferenceEquals(ra, rb)) continue;
					// Overlapping colliders only get messages here and nothing pushes them apart,
					// while Unity's solver separates colliding bodies.
					if (!a.bounds.Intersects(b.bounds)) continue;
					var key = (a, b);
					now.Add(key);
					bool entered = !touching.Contains(key);
					if (a.isTrigger || b.isTrigger)
					{
						string msg = entered ? "OnTriggerEnter" : "OnTriggerStay";
						Tell(a, ra, msg, b);
						Tell(b, rb, msg, a);
					}
					else if ((object)ra != null || (object)rb != null)
					{
						string msg = entered ? "OnCollisionEnter" : "OnCollisionStay";
						Collision ca = new Collision(), cb = new Collision();
						ca.other = b;
						cb.other = a;
						Tell(a, ra, msg, ca);
						Tell(b, rb, msg, cb);
					}
				}
			}
			// Pairs that stop overlapping are just dropped from the set, so no OnTriggerExit or
			// OnCollisionExit is ever sent, unlike Unity.
			touching = now;
		}

		// the message goes to the collider's object and to the object of its rigidbody
		static void Tell(Collider self, Rigidbody body, string message, object arg)
		{
			Send(self.go, message, arg);
			if ((object)body != null && !ReferenceEquals(body.go, self.go)) Send(body.go, message, arg);
		}

		static void Send(GameObject go, string message, object arg)
		{
			if (go.destroyed || !go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && !b.destroyed && b.enabled && b.awoken) Engine.Send(b, message, arg);
			}
		}
	}
}
