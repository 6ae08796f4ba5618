// Stands in for the Unity engine's 2D physics, plainly: boxes, motion without gravity or collision response, and enter events.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// An axis-aligned box around its transform.
	public class Collider2D : Behaviour {
		/// <summary>
		/// Unity's Collider2D is abstract and has no size; here it is itself the box that
		/// AddComponent makes.
		/// </summary>
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;
		public bool isTrigger;

		internal Vector2 min { get { return (Vector2)transform.position + offset - size * 0.5f; } }
		internal Vector2 max { get { return (Vector2)transform.position + offset + size * 0.5f; } }
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D {
		public Vector2 point;
		public Collider2D collider;
	}

	// Mass and inertia are 1.
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;

		public void AddForce (Vector2 force) {
			velocity += force * Time.deltaTime;
		}

		public void AddTorque (float torque) {
			angularVelocity += torque * Time.deltaTime;
		}
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		public static void IgnoreCollision (Collider2D a, Collider2D b) {
			ignored.Add ((a, b));
			ignored.Add ((b, a));
		}

		// Nothing hit gives a default hit: no collider, point (0,0).
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance) {
			var hit = new RaycastHit2D ();
			direction = direction.normalized;
			foreach (var c in Colliders ()) {
				float near = 0, far = distance;
				if (Slab (origin.x, direction.x, c.min.x, c.max.x, ref near, ref far) && Slab (origin.y, direction.y, c.min.y, c.max.y, ref near, ref far)) {
					distance = near;
					hit.point = origin + direction * near;
					hit.collider = c;
				}
			}
			return hit;
		}

		// Narrows the ray's span [near, far] to where it lies between lo and hi on one axis.
		static bool Slab (float o, float d, float lo, float hi, ref float near, ref float far) {
			if (d == 0) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
			return near <= far;
		}

		internal static void Step () {
			foreach (var body in Engine.Components<Rigidbody2D> ()) {
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				body.transform.angle += body.angularVelocity * Time.deltaTime;
			}
			var all = Colliders ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					if (ignored.Contains ((a, b)) || a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)) || touching.Contains ((b, a))) continue;
					// Unity sends these only when one of the pair has a Rigidbody2D; here every
					// overlapping pair of enabled colliders gets them.
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage ("OnTriggerEnter2D", b);
						b.gameObject.SendMessage ("OnTriggerEnter2D", a);
					} else {
						a.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						b.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		static List<Collider2D> Colliders () {
			return Engine.Components<Collider2D> ().FindAll (c => c.enabled);
		}
	}
}
