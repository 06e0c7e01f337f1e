// Stand-in for the Unity engine: UnityEngine.Vector2, a 2D point or direction with real maths.
using System;

namespace UnityEngine
{
	public struct Vector2 : IEquatable<Vector2>
	{
		public float x;
		public float y;

		public Vector2(float pX, float pY) { x = pX; y = pY; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 pA, Vector2 pB) { return new Vector2(pA.x + pB.x, pA.y + pB.y); }

		public static implicit operator Vector2(Vector3 pV) { return new Vector2(pV.x, pV.y); }

		/// <summary>
		/// Exact compare; this stub lacks Unity's == operator, which allows a tiny difference.
		/// </summary>
		public bool Equals(Vector2 pOther) { return x.Equals(pOther.x) && y.Equals(pOther.y); }
		public override bool Equals(object pOther) { return pOther is Vector2 && Equals((Vector2)pOther); }
		public override int GetHashCode() { return HashCode.Combine(x, y); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}
}
