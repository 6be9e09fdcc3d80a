// Stand-in for Unity's input and physics picking: a tap is the mouse button down at one point, screen and
// world points are the same, and a ray or point hits an enabled collider on an active object there.
namespace UnityEngine {
	public static class Input {
		public static Vector3 mousePosition {
			get { return Engine.mousePosition; }
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.mouseDown;
		}
	}

	public class Camera : Behaviour {
		static Camera current;

		public static Camera main {
			get {
				if (current == null) {
					current = new GameObject("Main Camera").AddComponent<Camera>();
				}
				return current;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(position);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	/// <summary>A ray straight into the screen from a point.</summary>
	public struct Ray {
		public Ray(Vector3 origin) {
			this.origin = origin;
		}

		public Vector3 origin { get; }
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class Collider2D : Behaviour {
	}

	public class Collision {
		public Collision(Transform transform) {
			this.transform = transform;
		}

		public Transform transform { get; }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			Collider hit = Engine.At<Collider>(ray.origin, collider => collider.enabled);
			hitInfo = new RaycastHit { transform = hit == null ? null : hit.transform };
			return hit != null;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			return Engine.At<Collider2D>(new Vector3(point.x, point.y, 0), collider => collider.enabled);
		}
	}
}
