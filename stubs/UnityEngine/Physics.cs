// Stand-in for the Unity engine's physics: a collider is an axis-aligned box around its transform
// (size times scale); bodies move by velocity each fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		internal Vector3 Half { get { var s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
	}

	public class Rigidbody : Component
	{
		internal Vector3 v;
		internal bool resting;
		public bool isKinematic, useGravity = true;
		public Vector3 velocity { get { return v; } set { v = value; resting = false; } }
	}

	public class Collision { public Collider collider; }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders()
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}

		// The nearest enabled collider that the ray enters; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
		{
			hitInfo = default(RaycastHit);
			direction = direction.normalized;
			foreach (var c in Colliders())
			{
				// The default mask of -1 tests every layer, including Ignore Raycast, which
				// Unity's default mask leaves out.
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 centre = c.transform.position, half = c.Half;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int a = 0; a < 3; a++)
				{
					float o = origin[a] - centre[a], d = direction[a];
					if (Math.Abs(d) < 1e-7f) { if (Math.Abs(o) > half[a]) far = float.NegativeInfinity; continue; }
					float t1 = (-half[a] - o) / d, t2 = (half[a] - o) / d;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > near) { near = t1; axis = a; }
					far = Math.Min(far, t2);
				}
				if (near <= 0 || near > far || near > maxDistance || hitInfo.collider != null && near >= hitInfo.distance) continue;
				float sign = direction[axis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = c,
					normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0) };
			}
			return hitInfo.collider != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, ha = a.Half, hb = b.Half;
			return Math.Abs(d.x) < ha.x + hb.x && Math.Abs(d.y) < ha.y + hb.y && Math.Abs(d.z) < ha.z + hb.z;
		}

		// A new overlap sends OnTriggerEnter when either collider is a trigger, else OnCollisionEnter,
		// and the body stops.
		internal static void Step()
		{
			var colliders = Colliders();
			var bodies = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToArray();
			foreach (var b in bodies)
				if (!b.isKinematic && !b.resting)
				{
					// Gravity is fixed at -9.81 on y here; Unity takes it from Physics.gravity,
					// which can be changed.
					if (b.useGravity) b.v = b.v + new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
					b.transform.position = b.transform.position + b.v * Time.fixedDeltaTime;
				}
			var now = new HashSet<(Collider, Collider)>();
			foreach (var b in bodies)
				foreach (var a in b.gameObject.components.OfType<Collider>().Where(c => c.enabled))
					foreach (var c in colliders)
						if (c.gameObject != a.gameObject && Overlap(a, c) && now.Add((a, c)) && !contacts.Contains((a, c)))
						{
							if (a.isTrigger || c.isTrigger) { a.SendMessage("OnTriggerEnter", c); c.SendMessage("OnTriggerEnter", a); continue; }
							b.v = Vector3.zero;
							b.resting = true;
							a.SendMessage("OnCollisionEnter", new Collision { collider = c });
							c.SendMessage("OnCollisionEnter", new Collision { collider = a });
						}
			contacts = now;
		}
	}
}
