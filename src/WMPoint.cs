using UnityEngine;

/// <summary>
/// A mutable 3D point or vector. Lengths and angles are taken in the x/y plane, angles in degrees
/// (0 along +x, 90 along +y). Every change of x, y or z sets dirty, which the owner clears once it
/// has applied the new position.
/// </summary>
public class WMPoint
{
	private float _x;
	private float _y;
	private float _z;
	private bool _dirty;

	public WMPoint(float pX = 0, float pY = 0, float pZ = 0)
	{
		_x = pX;
		_y = pY;
		_z = pZ;
		_dirty = true;
	}

	//========================================================================================================
	// VALUES
	//--------------------------------------------------------

	public float x { get { return _x; } set { _x = value; _dirty = true; } }
	public float y { get { return _y; } set { _y = value; _dirty = true; } }
	public float z { get { return _z; } set { _z = value; _dirty = true; } }
	public bool dirty { get { return _dirty; } set { _dirty = value; } }

	public Vector3 vector3 { get { return new Vector3(_x, _y, _z); } }

	/// <summary>
	/// Setting the length scales x and y along the current direction. A zero vector has no
	/// direction and stays zero.
	/// </summary>
	public float length
	{
		get { return calculateLength(); }
		set
		{
			float tLength = calculateLength();
			if (tLength == 0) { return; }
			to(_x * (value / tLength), _y * (value / tLength), _z);
		}
	}

	public float angle { get { return Mathf.Atan2(_y, _x) * Mathf.Rad2Deg; } }

	public float calculateLength()
	{
		return Mathf.Sqrt(_x * _x + _y * _y);
	}

	//========================================================================================================
	// SETTING
	//--------------------------------------------------------

	public WMPoint to(float pX, float pY, float pZ = 0)
	{
		_x = pX;
		_y = pY;
		_z = pZ;
		_dirty = true;
		return this;
	}

	public WMPoint toPoint(WMPoint pPoint)
	{
		return to(pPoint.x, pPoint.y, pPoint.z);
	}

	public WMPoint toVector3(Vector3 pVector)
	{
		return to(pVector.x, pVector.y, pVector.z);
	}

	public WMPoint addTo(float pX, float pY, float pZ = 0)
	{
		return to(_x + pX, _y + pY, _z + pZ);
	}

	public WMPoint addPoint(WMPoint pPoint)
	{
		return to(_x + pPoint.x, _y + pPoint.y, _z + pPoint.z);
	}

	public WMPoint subtract(float pX, float pY, float pZ = 0)
	{
		return to(_x - pX, _y - pY, _z - pZ);
	}

	public WMPoint subtractPoint(WMPoint pPoint)
	{
		return to(_x - pPoint.x, _y - pPoint.y, _z - pPoint.z);
	}

	public WMPoint multiply(float pValue)
	{
		return to(_x * pValue, _y * pValue, _z * pValue);
	}

	/// <summary>
	/// Points the other way in the x/y plane.
	/// </summary>
	public WMPoint reverse()
	{
		return to(-_x, -_y, _z);
	}

	public WMPoint normalize()
	{
		return normalizeTo(1);
	}

	/// <summary>
	/// Sets the length keeping the direction; a zero vector stays zero.
	/// </summary>
	public WMPoint normalizeTo(float pLength)
	{
		length = pLength;
		return this;
	}

	/// <summary>
	/// Turns by pAngle degrees around the z axis.
	/// </summary>
	public WMPoint rotate(float pAngle)
	{
		float tRad = pAngle * Mathf.Deg2Rad;
		float tCos = Mathf.Cos(tRad);
		float tSin = Mathf.Sin(tRad);
		return to(_x * tCos - _y * tSin, _x * tSin + _y * tCos, _z);
	}

	/// <summary>
	/// Points at pAngle degrees keeping the length. (1, 0) turned to 90 becomes (0, 1).
	/// </summary>
	public WMPoint rotateTo(float pAngle)
	{
		float tLength = calculateLength();
		float tRad = pAngle * Mathf.Deg2Rad;
		return to(Mathf.Cos(tRad) * tLength, Mathf.Sin(tRad) * tLength, _z);
	}

	/// <summary>
	/// Rounds x and y to three decimals, dropping float noise such as 0.99999994.
	/// </summary>
	public WMPoint clean()
	{
		return to(Mathf.Round(_x * 1000f) / 1000f, Mathf.Round(_y * 1000f) / 1000f, _z);
	}

	//========================================================================================================
	// RESULTS
	//--------------------------------------------------------

	public float dot(WMPoint pPoint)
	{
		return _x * pPoint.x + _y * pPoint.y;
	}

	/// <summary>
	/// Writes the perpendicular (-y, x) into pRes.
	/// </summary>
	public void pseudoCross(WMPoint pRes)
	{
		pRes.to(-_y, _x, 0);
	}

	public bool equals(WMPoint pPoint)
	{
		return _x == pPoint.x && _y == pPoint.y && _z == pPoint.z;
	}

	public WMPoint copy()
	{
		return new WMPoint(_x, _y, _z);
	}

	public WMPoint addPointCopy(WMPoint pPoint)
	{
		return copy().addPoint(pPoint);
	}

	public WMPoint reverseCopy()
	{
		return copy().reverse();
	}

	public WMPoint normalizeCopy()
	{
		return copy().normalize();
	}

	public WMPoint copyAndResize(float pLength)
	{
		return copy().normalizeTo(pLength);
	}

	public override string ToString()
	{
		return "[WMPoint x:" + _x + " y:" + _y + " z:" + _z + "]";
	}
}
