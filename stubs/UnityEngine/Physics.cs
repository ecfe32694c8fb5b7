// Stand-in for the Unity engine (UnityEngine), not Unity itself: every collider is a box of a size
// about its transform, turning with it; rays and the character controller meet those boxes.
using System;

namespace UnityEngine {

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component {
		public Vector3 size = Vector3.one;

		// A ray that starts inside the box does not hit it, as in Unity.
		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Cast(ray, 0, out hitInfo, maxDistance);
		}

		internal bool Cast (Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - transform.position);
			Vector3 d = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 normal = Vector3.zero;
			for (int a = 0; a < 3; a++) {
				float half = size[a] * 0.5f + radius;
				if (Math.Abs(d[a]) < 1e-7f) {
					if (Math.Abs(o[a]) > half)
						return false;
					continue;
				}
				float t1 = (-half - o[a]) / d[a], t2 = (half - o[a]) / d[a];
				if (Math.Min(t1, t2) > near) {
					near = Math.Min(t1, t2);
					normal = Vector3.zero;
					normal[a] = d[a] > 0 ? -1 : 1;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near < 0 || near > far || near > maxDistance)
				return false;
			hitInfo.collider = this;
			hitInfo.distance = near;
			hitInfo.normal = transform.rotation * normal;
			hitInfo.point = ray.GetPoint(near) - hitInfo.normal * radius;
			return true;
		}

		internal Vector3 Min { get { return Corner(-1); } }
		internal Vector3 Max { get { return Corner(1); } }

		// A corner of the box's axis-aligned bounds in the world.
		Vector3 Corner (float sign) {
			Vector3 r = transform.rotation * Vector3.right, u = transform.rotation * Vector3.up, f = transform.rotation * Vector3.forward;
			Vector3 ext = Vector3.zero;
			for (int a = 0; a < 3; a++)
				ext[a] = (Math.Abs(r[a]) * size.x + Math.Abs(u[a]) * size.y + Math.Abs(f[a]) * size.z) * 0.5f;
			return transform.position + ext * sign;
		}
	}

	public class CharacterController : Collider {
		public bool isGrounded;

		// Moves one axis at a time, stopping at the boxes it meets; a box it already stands in
		// does not hold it, nor does one on layer 2, where the screen's touch controls are.
		public void Move (Vector3 motion) {
			bool stoppedBelow = false;
			for (int a = 0; a < 3; a++) {
				float m = motion[a];
				if (m == 0)
					continue;
				Vector3 min = Min, max = Max;
				foreach (Collider other in Physics.Colliders(Physics.DefaultRaycastLayers)) {
					if (other == this)
						continue;
					Vector3 omin = other.Min, omax = other.Max;
					bool across = true;
					for (int b = 0; b < 3; b++) {
						if (b != a && (min[b] >= omax[b] - 1e-4f || max[b] <= omin[b] + 1e-4f))
							across = false;
					}
					if (!across)
						continue;
					if (m > 0 && max[a] <= omin[a] + 1e-4f && omin[a] - max[a] < m)
						m = omin[a] - max[a];
					if (m < 0 && min[a] >= omax[a] - 1e-4f && omax[a] - min[a] > m) {
						m = omax[a] - min[a];
						if (a == 1)
							stoppedBelow = true;
					}
				}
				Vector3 step = Vector3.zero;
				step[a] = m;
				transform.position += step;
			}
			isGrounded = stoppedBelow;
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static System.Collections.Generic.IEnumerable<Collider> Colliders (int layerMask) {
			foreach (GameObject go in GameObject.live.ToArray()) {
				Collider c = go.collider;
				if (c != null && (layerMask & (1 << go.layer)) != 0)
					yield return c;
			}
		}

		static bool Cast (Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders(layerMask)) {
				RaycastHit h;
				if (c.Cast(ray, radius, out h, distance) && (!found || h.distance < hitInfo.distance)) {
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			return Cast(ray, 0, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			return Cast(ray, 0, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast (Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Cast(new Ray(origin, direction), radius, out hitInfo, distance, DefaultRaycastLayers);
		}
	}
}
