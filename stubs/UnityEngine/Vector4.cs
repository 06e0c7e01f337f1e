// Stand-in for the Unity engine: UnityEngine.Vector4, four floats (shader parameters).
using System;

namespace UnityEngine
{
	public struct Vector4 : IEquatable<Vector4>
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float pX, float pY, float pZ, float pW) { x = pX; y = pY; z = pZ; w = pW; }




		public bool Equals(Vector4 pOther) { return x.Equals(pOther.x) && y.Equals(pOther.y) && z.Equals(pOther.z) && w.Equals(pOther.w); }
		public override bool Equals(object pOther) { return pOther is Vector4 && Equals((Vector4)pOther); }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
