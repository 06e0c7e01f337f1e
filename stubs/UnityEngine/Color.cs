// Stand-in for the Unity engine: UnityEngine.Color, an RGBA colour with components 0..1.
using System;

namespace UnityEngine
{
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pR, float pG, float pB, float pA) { r = pR; g = pG; b = pB; a = pA; }
		public Color(float pR, float pG, float pB) { r = pR; g = pG; b = pB; a = 1; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static implicit operator Color(Vector4 pV) { return new Color(pV.x, pV.y, pV.z, pV.w); }

		/// <summary>
		/// Unlike Unity, no == operator is defined; Unity's == treats nearly equal colours as
		/// equal.
		/// </summary>
		public bool Equals(Color pOther) { return r.Equals(pOther.r) && g.Equals(pOther.g) && b.Equals(pOther.b) && a.Equals(pOther.a); }
		public override bool Equals(object pOther) { return pOther is Color && Equals((Color)pOther); }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}
}
