// Plain stand-in for the Unity engine's physics (not Unity's code): box colliders, sphere overlap and
// ray casts against their bounds, rigidbody velocity, and the camera's screen rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		internal float Distance(Vector3 p) {
			float sum = 0f;
			for (int i = 0; i < 3; i++) {
				float d = Math.Max(Math.Abs(p[i] - center[i]) - size[i] / 2f, 0f);
				sum += d * d;
			}
			return (float)Math.Sqrt(sum);
		}

		// Slab test: the distance along the ray at which it enters the box.
		internal bool Enter(Vector3 origin, Vector3 direction, out float near) {
			near = 0f;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float min = center[i] - size[i] / 2f, max = center[i] + size[i] / 2f;
				if (direction[i] == 0f) {
					if (origin[i] < min || origin[i] > max) return false;
					continue;
				}
				float a = (min - origin[i]) / direction[i], b = (max - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far;
		}
	}

	public abstract class Collider : Component {
		public bool enabled = true;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public static class Physics {
		static IEnumerable<Collider> Live(int layerMask) {
			return GameObject.all.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
				.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			return Live(layerMask).Where(c => c.bounds.Distance(position) <= radius).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			float best = maxDistance, d;
			foreach (Collider c in Live(layerMask)) {
				if (c.bounds.Enter(origin, direction, out d) && d <= best) {
					best = d;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	/// <summary>
	/// A screen point (x, y) is the point of the camera's own position moved by x and y.
	/// </summary>
	public class Camera : Component {
		public static Camera main {
			get {
				return GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x, position.y, 0f), transform.forward);
		}
	}
}
