/*
 * Static 2D helpers for distances, angle wrapping, mapping an angle to a numbered face, and
 * measuring a point against a line. The angle and line methods work in static scratch WMPoints
 * instead of allocating, so every call overwrites the same shared intermediates before returning a
 * plain number.
 */
using UnityEngine;

public class WMMath {
	
	public static float THE_GOLDEN_RATIO = 1.61803398875f; 
	
	private static WMPoint _angleP1 = new WMPoint(0,0,0);
	
	
	private static WMPoint _prevToPos      = new WMPoint(0,0,0);
	
	private static WMPoint _distCheck      = new WMPoint(0,0,0);
	private static WMPoint _prevToNextUnit = new WMPoint(0,0,0);
	
	private static WMPoint _vectorMath     = new WMPoint(0,0,0);
	
	
	public static float distBetweenPoints(WMPoint p0, WMPoint p1) {
		return Mathf.Abs( Mathf.Sqrt((p0.x - p1.x)*(p0.x - p1.x) + (p0.y - p1.y)*(p0.y - p1.y)) );
	}
	
	/// <summary>
	/// Wraps the difference into [-180, 180]. For example, target 350 and source 10 gives -340,
	/// plus 360, which is 20.
	/// </summary>
	public static float differenceBetweenAngles(float pTarget, float pSource) {
		var diff = pSource - pTarget;
		
		while(diff < -180) {
			diff += 360;	
		}
		
		while(diff > 180) {
			diff -= 360;
		}
		
		return diff;
	}
	
	/// <summary>
	/// Only values above 360 wrap down, so -30 becomes 330, 725 becomes 5, and 360 stays 360.
	/// </summary>
	public static float normalizeAngle(float pDeg) {
		while(pDeg < 0) {
			pDeg +=360;	
		}
		
		while(pDeg > 360) {
			pDeg -= 360;
		}
		
		return pDeg;
	}
	
	/// <summary>
	/// Faces are numbered from 1 and rise with angle, with face 1 centred on an input of -90. For
	/// example, with 4 faces, an input of 0 shifts to 90, passes neither 45 nor 90, falls below 135
	/// and gives face 3.
	/// </summary>
	public static int angleToFaceMapping(float pAngle, int pFaces) {
		pAngle = normalizeAngle(pAngle + 90);
		
		float face = 360 / pFaces;
		float offset  = face / 2f;
		
		
		if(pAngle < offset || pAngle > 360f - offset) {
			return 1;
		}
		
		for(int i = 1; i < pFaces; i++) {
			if(pAngle < offset + face * i) {
				return i + 1;	
			}	
		}
		
		return 1;
	}
	
	/// <summary>
	/// pDecimals acts as a multiplier, such as 100 for two places. Floor rounds downwards, so
	/// 3.14159 gives 3.14 and -1.234 gives -1.24.
	/// </summary>
	public static float cleanFloat(float pNumber, float pDecimals) {
		return Mathf.Floor(pNumber * pDecimals) / pDecimals;
	}
	
	public static float angleBetweenPoints(WMPoint p0, WMPoint p1) {
		_angleP1.toPoint(p0);
		_angleP1.subtractPoint(p1);
		
		return _angleP1.angle;
	}
	
	public static float angleBetweenPoints(float x0, float y0, float x1, float y1) {
		_angleP1.to(x0, y0, 0);
		_angleP1.subtract(x1, y1, 0);
		
		return _angleP1.angle;
	}
	
	
	
	public static float pointProgress(WMPoint pPoint, WMLine pLine) {
		_prevToPos.toPoint(pPoint);
		_prevToPos.subtractPoint(pLine.p0);
		
		_prevToNextUnit.toPoint(pLine.p1);
		_prevToNextUnit.subtractPoint(pLine.p0);
		
		_prevToNextUnit.normalize();
		// The unit direction has its x sign flipped before the dot product. The result is that dot
		// divided by the line's length.
		_prevToNextUnit.x *= -1;
		
		return _prevToPos.dot(_prevToNextUnit) / pLine.vector.length;
	}
	
	public static float pointToLineDistance(WMPoint pPoint, WMLine pLine) {
		_prevToPos.toPoint(pPoint);
		_prevToPos.subtractPoint(pLine.p0);
		
		_prevToNextUnit.toPoint(pLine.p1);
		_prevToNextUnit.subtractPoint(pLine.p0);
		
		_prevToNextUnit.normalize();
		_prevToNextUnit.x *= -1;
		
		float projectedDist = _prevToPos.dot(_prevToNextUnit);
		
		// A negative projection returns positive infinity, so smallest-distance comparisons pass
		// over such points.
		if(projectedDist < 0) {
			return float.PositiveInfinity;	
		}
		
		// The distance is what remains of the offset after removing its projected component.
		_distCheck.toPoint(_prevToNextUnit);
		_distCheck.normalizeTo(projectedDist);
		
		_vectorMath.toPoint(_prevToPos);
		_vectorMath.subtractPoint(_distCheck);
		
		return _vectorMath.length;
	}
	
	public static int manhattanDistance(int pX0, int pY0, int pX1, int pY1) {
		return Mathf.Abs(pX0 - pX1) + Mathf.Abs(pY0 - pY1);
	}
	
	/// <summary>
	/// Floors the summed float distance, so (0,0) to (1.5,1.6) gives 3, while the WMPoint overload
	/// below returns 3.1 unrounded.
	/// </summary>
	public static int manhattanDistance(float pX0, float pY0, float pX1, float pY1) {
		return Mathf.FloorToInt(Mathf.Abs(pX0 - pX1) + Mathf.Abs(pY0 - pY1));
	}
	
	public static int manhattanDistance(WMIntPoint p0, WMIntPoint p1) {
		return Mathf.Abs(p0.x - p1.x) + Mathf.Abs(p0.y - p1.y);
	}
	
	public static float manhattanDistance(WMPoint p0, WMPoint p1) {
		return Mathf.Abs(p0.x - p1.x) + Mathf.Abs(p0.y - p1.y);
	}
}
