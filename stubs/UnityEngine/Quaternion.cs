// Stand-in for the Unity engine: UnityEngine.Quaternion, a rotation (Euler angles applied Z, then X, then Y).
using System;

namespace UnityEngine
{
	public struct Quaternion : IEquatable<Quaternion>
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float pX, float pY, float pZ, float pW) { x = pX; y = pY; z = pZ; w = pW; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		//===========================================================================================
		// Euler angles
		//===========================================================================================

		/// <summary>Rotation by pZ degrees about Z, then pX about X, then pY about Y.</summary>
		public static Quaternion Euler(float pX, float pY, float pZ)
		{
			return _axis(0, 1, 0, pY) * _axis(1, 0, 0, pX) * _axis(0, 0, 1, pZ);
		}

		public static Quaternion Euler(Vector3 pEuler) { return Euler(pEuler.x, pEuler.y, pEuler.z); }

		/// <summary>The angles Euler would take to build this rotation, each in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m00 = 1 - 2 * (y * y + z * z);
				float m02 = 2 * (x * z + w * y);
				float m10 = 2 * (x * y + w * z);
				float m11 = 1 - 2 * (x * x + z * z);
				float m12 = 2 * (y * z - w * x);
				float m20 = 2 * (x * z - w * y);
				float m22 = 1 - 2 * (x * x + y * y);
				float tSinX = Mathf.Clamp(-m12, -1f, 1f);
				float tX = (float)Math.Asin(tSinX);
				float tY;
				float tZ;
				if (Math.Abs(tSinX) < 0.99999f)
				{
					tY = Mathf.Atan2(m02, m22);
					tZ = Mathf.Atan2(m10, m11);
				}
				else
				{
					tY = Mathf.Atan2(-m20, m00);
					tZ = 0;
				}
				return new Vector3(_wrap(tX * Mathf.Rad2Deg), _wrap(tY * Mathf.Rad2Deg), _wrap(tZ * Mathf.Rad2Deg));
			}
			set { this = Euler(value); }
		}

		private static float _wrap(float pDegrees)
		{
			pDegrees %= 360f;
			return pDegrees < 0 ? pDegrees + 360f : pDegrees;
		}

		private static Quaternion _axis(float pAx, float pAy, float pAz, float pDegrees)
		{
			float tHalf = pDegrees * Mathf.Deg2Rad * 0.5f;
			float tSin = (float)Math.Sin(tHalf);
			return new Quaternion(pAx * tSin, pAy * tSin, pAz * tSin, (float)Math.Cos(tHalf));
		}

		//===========================================================================================
		// Building and turning
		//===========================================================================================

		/// <summary>A rotation whose forward (+Z) points along pForward and whose up is as near pUp as it can be.</summary>
		public static Quaternion LookRotation(Vector3 pForward, Vector3 pUp)
		{
			if (pForward.sqrMagnitude < 1e-12f)
			{
				Debug.Log("Look rotation viewing vector is zero");
				return identity;
			}
			Vector3 tZ = pForward.normalized;
			Vector3 tX = Vector3.Cross(pUp, tZ);
			if (tX.sqrMagnitude < 1e-12f)
			{
				// Forward runs along up: any perpendicular will do.
				tX = Vector3.Cross(Math.Abs(tZ.x) < 0.9f ? Vector3.right : Vector3.forward, tZ);
			}
			tX = tX.normalized;
			Vector3 tY = Vector3.Cross(tZ, tX);
			return _fromColumns(tX, tY, tZ);
		}

		public static Quaternion LookRotation(Vector3 pForward) { return LookRotation(pForward, Vector3.up); }

		private static Quaternion _fromColumns(Vector3 pX, Vector3 pY, Vector3 pZ)
		{
			float m00 = pX.x, m10 = pX.y, m20 = pX.z;
			float m01 = pY.x, m11 = pY.y, m21 = pY.z;
			float m02 = pZ.x, m12 = pZ.y, m22 = pZ.z;
			float tTrace = m00 + m11 + m22;
			Quaternion q;
			if (tTrace > 0)
			{
				float s = (float)Math.Sqrt(tTrace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q._normalized();
		}

		public static float Dot(Quaternion pA, Quaternion pB) { return pA.x * pB.x + pA.y * pB.y + pA.z * pB.z + pA.w * pB.w; }

		/// <summary>The angle in degrees between two rotations.</summary>
		public static float Angle(Quaternion pA, Quaternion pB)
		{
			float tDot = Math.Min(Math.Abs(Dot(pA, pB)), 1f);
			return tDot > 0.999999f ? 0f : (float)Math.Acos(tDot) * 2f * Mathf.Rad2Deg;
		}

		/// <summary>Turns pFrom toward pTo by at most pMaxDegrees, never past pTo.</summary>
		public static Quaternion RotateTowards(Quaternion pFrom, Quaternion pTo, float pMaxDegrees)
		{
			float tAngle = Angle(pFrom, pTo);
			if (tAngle == 0f) return pTo;
			return _slerp(pFrom, pTo, Math.Min(1f, pMaxDegrees / tAngle));
		}

		private static Quaternion _slerp(Quaternion pA, Quaternion pB, float pT)
		{
			float tDot = Dot(pA, pB);
			if (tDot < 0)
			{
				pB = new Quaternion(-pB.x, -pB.y, -pB.z, -pB.w);
				tDot = -tDot;
			}
			float tWa;
			float tWb;
			if (tDot > 0.9995f)
			{
				tWa = 1 - pT;
				tWb = pT;
			}
			else
			{
				float tTheta = (float)Math.Acos(tDot);
				float tSin = (float)Math.Sin(tTheta);
				tWa = (float)Math.Sin((1 - pT) * tTheta) / tSin;
				tWb = (float)Math.Sin(pT * tTheta) / tSin;
			}
			return new Quaternion(pA.x * tWa + pB.x * tWb, pA.y * tWa + pB.y * tWb, pA.z * tWa + pB.z * tWb, pA.w * tWa + pB.w * tWb)._normalized();
		}

		public static Quaternion Inverse(Quaternion pQ)
		{
			float tSq = Dot(pQ, pQ);
			if (tSq <= 0) return identity;
			return new Quaternion(-pQ.x / tSq, -pQ.y / tSq, -pQ.z / tSq, pQ.w / tSq);
		}

		private Quaternion _normalized()
		{
			float tMag = (float)Math.Sqrt(Dot(this, this));
			return tMag < 1e-12f ? identity : new Quaternion(x / tMag, y / tMag, z / tMag, w / tMag);
		}

		//===========================================================================================
		// Operators
		//===========================================================================================

		/// <summary>pB's rotation followed by pA's.</summary>
		public static Quaternion operator *(Quaternion pA, Quaternion pB)
		{
			return new Quaternion(
				pA.w * pB.x + pA.x * pB.w + pA.y * pB.z - pA.z * pB.y,
				pA.w * pB.y + pA.y * pB.w + pA.z * pB.x - pA.x * pB.z,
				pA.w * pB.z + pA.z * pB.w + pA.x * pB.y - pA.y * pB.x,
				pA.w * pB.w - pA.x * pB.x - pA.y * pB.y - pA.z * pB.z);
		}

		/// <summary>Rotates the point pV.</summary>
		public static Vector3 operator *(Quaternion pQ, Vector3 pV)
		{
			Vector3 tU = new Vector3(pQ.x, pQ.y, pQ.z);
			Vector3 tT = Vector3.Cross(tU, pV) * 2f;
			return pV + tT * pQ.w + Vector3.Cross(tU, tT);
		}

		/// <summary>
		/// Compares the four values exactly, as Unity's Equals does. This stub has no == operator,
		/// whereas Unity's == counts two rotations as equal when their dot product exceeds 1 minus
		/// 0.000001.
		/// </summary>
		public bool Equals(Quaternion pOther) { return x.Equals(pOther.x) && y.Equals(pOther.y) && z.Equals(pOther.z) && w.Equals(pOther.w); }
		public override bool Equals(object pOther) { return pOther is Quaternion && Equals((Quaternion)pOther); }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString() { return string.Format("({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w); }
	}
}
