// Stand-in for Unity's value types and attributes: Vector2, Vector3, Color, SerializeField.
using System;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Vector3.Lerp, which clamps t to 0..1, this stub does not clamp, so t of 2
	/// lands past b.
	/// </summary>
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Unlike Unity's Vector3.Lerp, which clamps t to 0..1, this stub does not clamp, so t of 2
		/// lands past b.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black {
			get { return new Color(0, 0, 0, 1); }
		}

		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
