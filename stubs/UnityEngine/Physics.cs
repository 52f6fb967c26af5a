// Stand-in for the engine (UnityEngine): colliders as world boxes, rigidbodies (Engine moves them), and the ray and point queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		bool trigger;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public bool isTrigger {
			get { return trigger; }
			set { trigger = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		/// <summary>
		/// The size is scaled by lossyScale but rotation is ignored, so a rotated box keeps its
		/// unrotated extents, whereas Unity's bounds are the world box enclosing the rotated
		/// collider and its ray and point queries test the real rotated shape.
		/// </summary>
		internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 s = Vector3.Scale(size, t.lossyScale);
			return new Bounds(t.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return Box(transform, center, size); } }
	}

	public class Collider2D : Behaviour
	{
		internal virtual Bounds Box() { return new Bounds(transform.position, Vector3.zero); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = Vector2.one;

		internal override Bounds Box() { return Collider.Box(transform, center, new Vector3(size.x, size.y, 0f)); }
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
	}

	public class Collision
	{
		Collider other;

		internal Collision(Collider other)
		{
			this.other = other;
		}

		public Collider collider { get { return other; } }
		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;

		public Collider collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
		public Vector3 point { get { return hitPoint; } }
	}

	public struct RaycastHit2D
	{
		internal Collider2D hitCollider;

		public Collider2D collider { get { return hitCollider; } }
		public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			float best = distance;
			foreach (GameObject go in Engine.objects) {
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col == null || !col.enabled)
						continue;
					float t;
					// a ray that starts inside a box does not hit it
					if (Enter(col.bounds, origin, dir, true, out t) && t >= 0f && t <= best) {
						best = t;
						hitInfo.hitCollider = col;
						hitInfo.hitPoint = origin + dir * t;
					}
				}
			}
			return hitInfo.hitCollider != null;
		}

		// Entry distance of a ray into a box (slab test); negative when the ray starts inside.
		internal static bool Enter(Bounds b, Vector3 o, Vector3 d, bool useZ, out float tEnter)
		{
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			for (int axis = 0; axis < (useZ ? 3 : 2); axis++) {
				double oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				double da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				double la = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
				double ha = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
				if (Math.Abs(da) < 1e-12) {
					if (oa < la || oa > ha) {
						tEnter = 0f;
						return false;
					}
					continue;
				}
				double t1 = (la - oa) / da, t2 = (ha - oa) / da;
				if (t1 > t2) {
					double s = t1;
					t1 = t2;
					t2 = s;
				}
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
			}
			tEnter = (float)tmin;
			return tmin <= tmax && tmax >= 0;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~4;

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			Collider2D found = null;
			float z = float.PositiveInfinity;
			foreach (Collider2D col in Colliders(layerMask)) {
				Bounds b = col.Box();
				if (point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y && col.transform.position.z < z) {
					found = col;
					z = col.transform.position.z;
				}
			}
			return found;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 dir = direction.normalized;
			float best = distance, z = float.PositiveInfinity;
			foreach (Collider2D col in Colliders(layerMask)) {
				float t;
				if (!Physics.Enter(col.Box(), origin, dir, false, out t))
					continue;
				t = Math.Max(t, 0f);
				float cz = col.transform.position.z;
				if (t < best || t == best && cz < z) {
					best = t;
					z = cz;
					hit.hitCollider = col;
				}
			}
			return hit;
		}

		static List<Collider2D> Colliders(int layerMask)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.objects) {
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.components) {
					Collider2D col = c as Collider2D;
					if (col != null && col.enabled)
						list.Add(col);
				}
			}
			return list;
		}
	}
}
