/*
 * Holds an integer grid point and a mutable 2D line segment. WMLine stores two endpoints and
 * rebuilds its derived values after every change made through its own methods. Those values are
 * length (rounded to three decimals), direction vector, slope, y-intercept and unit normal. Code
 * that edits p0 or p1 through the getters must call recalculate afterwards. The segment test and
 * getPointAtT use the parametric form p0 + t * vector.
 */
using UnityEngine;

public struct WMIntPoint {
	
	public int x;
	public int y;
	
	public WMIntPoint(int pX=0, int pY=0) {
		x = pX;
		y = pY;
	}
	
	/// <summary>
	/// Floats are floored toward negative infinity, so (-0.5, 2.7) becomes (-1, 2).
	/// </summary>
	public WMIntPoint(float pX=0, float pY=0) {
		x = Mathf.FloorToInt(pX);
		y = Mathf.FloorToInt(pY);	
	}
	
	public Vector2 vector2 { get { return new Vector2( (float)x, (float)y ); } }
	
	public void to(int pX, int pY) {
		x = pX;
		y = pY;
	}
	
	public bool equals(WMIntPoint pPoint) {
		return (x == pPoint.x && y == pPoint.y);	
	}
	
	public bool equals(int pX, int pY) {
		return (x == pX && y == pY);	
	}
	
	public override string ToString ()
	{
		return string.Format ("[WMIntPoint x:{0} y:{1}", x, y);
	}
}



public class WMLine {
	
	
	private WMPoint _p0;
	private WMPoint _p1;
	
	private WMPoint _normal;
	private WMPoint _vector;
	
	private WMPoint _parametricDenom;
	
	private float _slope;
	private float _yIntercept;
	private float _length;
	
	private float _inverseDeterminate;
	
	
	private float _xSegmentResult;
	private float _ySegmentResult;
	
	public WMLine(float pX0=0, float pY0=0, float pX1=0, float pY1=0) {
		_p0 = new WMPoint(0,0,0);
		_p1 = new WMPoint(0,0,0);
		
		_normal = new WMPoint(0,0,0);
		_vector = new WMPoint(0,0,0);
		
		_parametricDenom = new WMPoint(0,0,0);
		
		toFloats(pX0, pY0, pX1, pY1);
		
		_calcProperties();
	}
	
	public void dispose() {
		_p0 = null;
		_p1 = null;
		_normal = null;
		_vector = null;
		_parametricDenom = null;
	}
	
	public WMPoint p0     { get { return _p0; } }
	public WMPoint p1     { get { return _p1; } }
	
	public float slope    { get { return _slope; } }
	public float yIntercept    { get { return _yIntercept; } }
	
	public WMPoint normal { get { return _normal; } }
	
	public WMPoint vector { get { return _vector; } }
	
	/// <summary>
	/// center allocates a new point on every call, while centerX and centerY give the same numbers
	/// without allocating.
	/// </summary>
	public WMPoint center { get { return new WMPoint(_p0.x + _vector.x/2f, _p0.y + _vector.y/2f, 0); } }
	
	public float centerX { get { return _p0.x + _vector.x/2f; } }
		public float centerY { get { return _p0.y + _vector.y/2f; } }
	
		public WMPoint parametricDenom { get { return _parametricDenom; } }
	
	public float length  { 
		get {
			return _length;
		}
		
		// Rescales the direction from a fixed p0. For example, p0 (0,0) and p1 (3,4) with a length
		// of 5 set to 10 moves p1 to (6,8). A zero-length line has no direction, so the setter
		// ignores it.
		set {
			if(length == 0) {
				return;
			}
			_p1.to(_p0.x + _vector.x * (value/length), 
				   _p0.y + _vector.y * (value/length), 
				   0);
			
			_calcProperties();
		}
	}
	
	public void recalculate() {
		_calcProperties();
	}
	
	/// <summary>
	/// t = 0 gives p0 and t = 1 gives p1. The result is written into pRes instead of a new point.
	/// </summary>
	public void getPointAtT(float t, WMPoint pRes) {
		pRes.to(p0.x + _vector.x * t, p0.y + _vector.y * t, 0);	
	}
	
	public bool equals(WMLine pLine) {
		return ( pLine.p0.equals(p0) && pLine.p1.equals(p1) );	
	}
	
	public void flip() {
		// The old origin is kept in a copy because _p0 is overwritten before _p1 takes its value.
		var np = _p0.copy();
		_p0.toPoint(_p1);
		_p1.toPoint(np);
		
		np = null;
		
		_calcProperties();
	}
	
	public void clean() {
		_p0.clean();	
		_p1.clean();
		
		_calcProperties();
	}
	
	public WMLine copy() {
		return new WMLine().to(_p0, _p1);	
	}
	
	public WMLine to(WMPoint tp0, WMPoint tp1) {
		_p0.toPoint(tp0);
		_p1.toPoint(tp1);
		
		_calcProperties();
		
		return this;
	}
	
	public WMLine toLine(WMLine pLine) {
		_p0.toPoint(pLine.p0);
		_p1.toPoint(pLine.p1);
		
		_calcProperties();
		
		return this;
	}
	
	public WMLine toFloats(float p0x, float p0y, float p1x, float p1y) {
		_p0.to(p0x, p0y, 0);
		_p1.to(p1x, p1y, 0);
		
		_calcProperties();
		
		return this;
	}
	
	public WMLine originTo(float pX, float pY, float pZ=0) {
		_p0.to(pX, pY, pZ);
		_calcProperties();
		
		return this;
	}
	
	public void originToPoint(WMPoint pPoint) {
		_p0.toPoint(pPoint);
		_calcProperties();
	}
	
	public void endTo(float pX, float pY, float pZ=0) {
		_p1.to(pX, pY, pZ);
		_calcProperties();
	}
	
	public void endToPoint(WMPoint pPoint) {
		_p1.toPoint(pPoint);
		_calcProperties();
	}
	
	/// <summary>
	/// Only the direction changes, and p1 is rebuilt from p0, so the line turns around its origin.
	/// </summary>
	public void rotate(float pAngle) {
		_vector.rotate(pAngle);
		_p1.toPoint( _p0.addPointCopy(_vector) );
		
		_calcProperties();
	}
	
	public void rotateTo(float pAngle) {
		_vector.rotateTo(pAngle);
		_p1.toPoint( _p0.addPointCopy(_vector) );
		
		_calcProperties();
	}
	
	/// <summary>
	/// Moves p0 backwards along the line by pDist and leaves p1 in place, so the segment grows at
	/// its start.
	/// </summary>
	public void shiftOrigin(float pDist) {
		var reverseVector = _vector.reverseCopy();
		reverseVector.length = pDist;
		
		_p0.addPoint(reverseVector);
		
		reverseVector = null;
		
		_calcProperties();
	}
	
	public void shiftEnd(float pDist) {
		// Goes through the length setter, so p1 moves and p0 stays. A negative pDist shortens the
		// line.
		length += pDist;
	}
	
	private void _calcProperties() {
		// Rounded to three decimals, so (0,0) to (1,1) gives 1.414.
		_length = Mathf.Round( Mathf.Sqrt( (_p0.x - _p1.x)*(_p0.x - _p1.x) + (_p0.y - _p1.y)*(_p0.y - _p1.y) ) * 1000f )/1000f;
		
		_vector.to(p1.x - p0.x, p1.y - p0.y, 0);
		_slope = _vector.y / _vector.x;
		
		// For a vertical line, the division above gives an infinite or NaN slope, so a fixed large
		// value replaces it to keep yIntercept a number.
		if(vector.x == 0) {
			_slope = 100000;
		}
		
		_yIntercept = p0.y - _slope * p0.x;
		
		// Holds the same deltas as _vector. It is the divisor in testPointSegmentIntercept.
		_parametricDenom.to(p1.x - p0.x, 
							p1.y - p0.y, 0);
		
		_vector.pseudoCross(_normal);
		_normal.normalize();
	}
	
	public float testLineDot(WMLine pLine) {
		return _vector.dot(pLine.normal);	
	}
	
	public WMLine projectOntoLine(WMLine pLine) {
		// t is pLine's component along this line's direction, and by Pythagoras sqrt(len² − t²) is
		// its perpendicular part. The end point is pushed that far along this line's normal,
		// reversed when pLine already points along the normal.
		float t = pLine.vector.dot(vector.normalizeCopy());
		WMPoint offsetDir = pLine.vector.dot(_normal) > 0 ? _normal.reverseCopy() : _normal;
		
		return new WMLine().to(pLine.p0, 
							   pLine.p1.addPointCopy(offsetDir.copyAndResize( Mathf.Sqrt(pLine.length * pLine.length - t*t) )));
	}
	
	public bool testPointSegmentIntercept(WMPoint pPoint, bool pDebug=false) {
		// An axis with zero extent counts as 0, which lies in range, so that axis places no limit
		// on the test.
		if(_parametricDenom.x == 0) {
			_xSegmentResult = 0;
		}else{
			_xSegmentResult = (pPoint.x - p0.x) / _parametricDenom.x;
		}
		
		if(_parametricDenom.y == 0) {
			_ySegmentResult = 0;
		}else{
			_ySegmentResult = (pPoint.y - p0.y) / _parametricDenom.y;
		}
		
		if(pDebug) {
			Debug.Log("Seg : "+_xSegmentResult+" , "+_ySegmentResult);	
		}
		
		// The bounds are inclusive, so points exactly at p0 or p1 count as on the segment.
		if(_xSegmentResult >= 0 && _xSegmentResult <= 1 && _ySegmentResult >= 0 && _ySegmentResult <= 1) {
			return true;
		}
		
		return false;
	}
	
	
	public override string ToString() {
		return "[SolterexLine] { ("+_p0.x+", "+_p0.y+", "+_p0.z+") ~> ("+_p1.x+", "+_p1.y+", "+_p1.z+") / Len: "+_length+" ) }";
	}
	
	
}
