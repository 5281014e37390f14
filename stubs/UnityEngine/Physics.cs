// Stand-in for Unity's physics: box colliders, the character controller, raycasts, and the
// trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The world box, turned with the object.
		internal virtual void Box(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}

		internal static void Bound(Transform t, Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 p = t.position + t.rotation * (center + new Vector3(corner.x * size.x, corner.y * size.y, corner.z * size.z));
				for (int a = 0; a < 3; a++)
				{
					min[a] = Math.Min(min[a], p[a]);
					max[a] = Math.Max(max[a], p[a]);
				}
			}
		}

		internal bool Solid() { return enabled && !isTrigger && go.live; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		/// <summary>
		/// Contact in this stub tests the axis-aligned box that encloses the turned box, so a
		/// turned collider blocks and triggers over more space than in Unity, which tests the
		/// turned box itself.
		/// </summary>
		internal override void Box(out Vector3 min, out Vector3 max) { Bound(transform, center, size, out min, out max); }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class ControllerColliderHit
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded;
		public CollisionFlags collisionFlags;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			// The controller is a box twice the radius wide and the given height, centred on the
			// object, unlike Unity's capsule, so its corners catch on edges that a capsule would
			// pass.
			Bound(transform, Vector3.zero, new Vector3(radius * 2, height, radius * 2), out min, out max);
		}

		// Moves one axis at a time and stops at the first solid collider in the way.
		public CollisionFlags Move(Vector3 motion)
		{
			collisionFlags = CollisionFlags.None;
			List<Collider> hits = new List<Collider>();
			for (int axis = 0; axis < 3; axis++)
			{
				if (motion[axis] == 0)
					continue;
				Vector3 min, max, step = Vector3.zero;
				step[axis] = motion[axis];
				Box(out min, out max);
				float move = motion[axis];
				foreach (Collider c in Physics.All().Where(c => c.Solid() && Physics.Body(c) != this))
				{
					Vector3 cmin, cmax;
					c.Box(out cmin, out cmax);
					if (!Physics.Overlap(min + step, max + step, cmin, cmax) || Physics.Overlap(min, max, cmin, cmax))
						continue;
					move = move > 0 ? Math.Min(move, cmin[axis] - max[axis]) : Math.Max(move, cmax[axis] - min[axis]);
					hits.Add(c);
					if (axis == 1)
						collisionFlags |= motion.y > 0 ? CollisionFlags.Above : CollisionFlags.Below;
					else
						collisionFlags |= CollisionFlags.Sides;
				}
				Vector3 p = transform.position;
				p[axis] += move;
				transform.position = p;
			}
			isGrounded = (collisionFlags & CollisionFlags.Below) != 0;
			foreach (Collider c in hits)
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c });
			return collisionFlags;
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> All() { return Engine.Components<Collider>().Where(c => c.enabled).ToList(); }

		internal static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			for (int a = 0; a < 3; a++)
				if (amin[a] >= bmax[a] || bmin[a] >= amax[a])
					return false;
			return true;
		}

		internal static CharacterController Body(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<CharacterController>())
					return t.GetComponent<CharacterController>();
			return null;
		}

		// Sends OnTriggerEnter, OnTriggerExit and OnCollisionEnter for pairs in which one side
		// moves with a character controller, as only bodies meet in Unity: a trigger meets the
		// controller itself, a solid collider also the colliders it carries.
		internal static void Step()
		{
			List<Collider> all = All();
			Dictionary<Collider, CharacterController> body = all.ToDictionary(c => c, Body);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Where(c => body[c] != null))
				foreach (Collider b in all)
				{
					if (body[b] == body[a] || (body[b] != null && b.GetHashCode() < a.GetHashCode()))
						continue;
					if ((a.isTrigger || b.isTrigger) && !(a is CharacterController || b is CharacterController))
						continue;
					Vector3 amin, amax, bmin, bmax;
					a.Box(out amin, out amax);
					b.Box(out bmin, out bmax);
					if (Overlap(amin - new Vector3(0.01f, 0.01f, 0.01f), amax + new Vector3(0.01f, 0.01f, 0.01f), bmin, bmax))
						now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList())
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
				else
				{
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
				}
			foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
			{
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
			touching = now;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(new Ray(origin, direction), out hit);
		}

		// The nearest enabled collider that the ray enters; one it starts inside is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in All())
			{
				Vector3 min, max;
				c.Box(out min, out max);
				float enter = float.MinValue, exit = float.MaxValue;
				for (int a = 0; a < 3; a++)
				{
					if (Math.Abs(ray.direction[a]) < 1e-6f)
					{
						if (ray.origin[a] < min[a] || ray.origin[a] > max[a])
							exit = -1;
						continue;
					}
					float t1 = (min[a] - ray.origin[a]) / ray.direction[a], t2 = (max[a] - ray.origin[a]) / ray.direction[a];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= exit && enter < hit.distance)
					hit = new RaycastHit { distance = enter, point = ray.origin + ray.direction * enter, collider = c };
			}
			return hit.collider != null;
		}
	}
}
