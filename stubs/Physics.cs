// Stand-in for the Unity engine (not Unity): plain physics with boxes. Each frame a non-kinematic body
// moves by its velocity and gravity, frozen axes stay, and pairs that start or stop overlapping are told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		// Pushes the body away from the point, weaker with distance, as one 0.02 s step of the force.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			float falloff = 1 - away.magnitude / explosionRadius;
			if (falloff > 0) velocity += away.normalized * (explosionForce * falloff / mass * 0.02f);
		}
	}

	// The box of its object's position and scale.
	public class Collider : Component {
		public bool isTrigger;

		internal Vector3 min {
			get { return transform.position - Half(transform.localScale); }
		}

		internal Vector3 max {
			get { return transform.position + Half(transform.localScale); }
		}

		static Vector3 Half(Vector3 s) {
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
		}

		internal bool Touches(Collider o) {
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}

		internal bool Holds(Vector3 p) {
			Vector3 a = min, b = max;
			return a.x <= p.x && p.x <= b.x && a.y <= p.y && p.y <= b.y && a.z <= p.z && p.z <= b.z;
		}
	}

	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// The nearest box on the mask's layers along the ray within maxDistance, leaving out boxes that hold
		// the ray's start.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Engine.All<Collider>()) {
				if (c.Holds(ray.origin) || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				float near = 0, far = float.PositiveInfinity;
				Vector3 a = c.min, b = c.max;
				for (int i = 0; i < 3 && near <= far; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (o < a[i] || o > b[i]) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near <= best) {
					best = near;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody b in Engine.All<Rigidbody>().Where(b => !b.isKinematic)) {
				if (b.useGravity) b.velocity += gravity * dt;
				if ((b.constraints & RigidbodyConstraints.FreezePositionX) != 0) b.velocity.x = 0;
				if ((b.constraints & RigidbodyConstraints.FreezePositionY) != 0) b.velocity.y = 0;
				if ((b.constraints & RigidbodyConstraints.FreezePositionZ) != 0) b.velocity.z = 0;
				// Overlapping boxes are never pushed apart or bounced here, unlike Unity's solver,
				// and angularVelocity is never applied to the body.
				b.transform.position += b.velocity * dt;
			}
			List<Collider> all = Engine.All<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if ((a.rigidbody != null || b.rigidbody != null) && a.Touches(b)) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
					}
				}
			}
			// Only collision pairs are told of an exit; this stub never sends OnTriggerExit,
			// OnTriggerStay or OnCollisionStay, all of which Unity sends.
			foreach ((Collider a, Collider b) in touching) {
				if (!now.Contains((a, b)) && all.Contains(a) && all.Contains(b) && !a.isTrigger && !b.isTrigger) Tell(a, b, "OnCollisionExit");
			}
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message) {
			bool trigger = message == "OnTriggerEnter";
			a.gameObject.SendMessage(message, trigger ? b : new Collision { collider = b, rigidbody = b.rigidbody });
			b.gameObject.SendMessage(message, trigger ? a : new Collision { collider = a, rigidbody = a.rigidbody });
		}
	}
}
