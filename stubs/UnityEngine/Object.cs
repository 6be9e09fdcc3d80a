// Stand-in for Unity's UnityEngine.Object: a named engine object that compares equal to null once its scene is dropped, as in Unity.
namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object obj) {
			return ReferenceEquals(obj, null) || obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
