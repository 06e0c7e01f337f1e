// Stand-in for the Unity engine: UnityEngine.Mathf, float maths helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float pF) { return Math.Abs(pF); }
		public static int Abs(int pV) { return Math.Abs(pV); }
		public static float Sin(float pF) { return (float)Math.Sin(pF); }
		public static float Cos(float pF) { return (float)Math.Cos(pF); }
		public static float Atan2(float pY, float pX) { return (float)Math.Atan2(pY, pX); }
		public static float Sqrt(float pF) { return (float)Math.Sqrt(pF); }
		public static float Log(float pF) { return (float)Math.Log(pF); }
		public static float Floor(float pF) { return (float)Math.Floor(pF); }
		public static float Ceil(float pF) { return (float)Math.Ceiling(pF); }
		/// <summary>Rounds half to even, as Unity's does.</summary>
		public static float Round(float pF) { return (float)Math.Round(pF); }
		public static int FloorToInt(float pF) { return (int)Math.Floor(pF); }
		public static int CeilToInt(float pF) { return (int)Math.Ceiling(pF); }
		public static int RoundToInt(float pF) { return (int)Math.Round(pF); }

		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static int Min(int pA, int pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }
		public static int Max(int pA, int pB) { return pA > pB ? pA : pB; }



		public static float Clamp(float pValue, float pMin, float pMax)
		{
			if (pValue < pMin) return pMin;
			if (pValue > pMax) return pMax;
			return pValue;
		}

		public static int Clamp(int pValue, int pMin, int pMax)
		{
			if (pValue < pMin) return pMin;
			if (pValue > pMax) return pMax;
			return pValue;
		}

		public static float Clamp01(float pValue) { return Clamp(pValue, 0f, 1f); }

		public static float Lerp(float pA, float pB, float pT) { return pA + (pB - pA) * Clamp01(pT); }


	}
}
