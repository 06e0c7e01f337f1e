using System.Collections.Generic;

/// <summary>
/// A set of side-connected cells found by a flood fill, in the order they were added.
/// </summary>
public class ContiguousChunk
{
	private List<ContiguousPoint> _array;

	public ContiguousChunk()
	{
		_array = new List<ContiguousPoint>();
	}

	public void dispose()
	{
		_array = null;
	}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public List<ContiguousPoint> array { get { return _array; } }

	public void addPoint( int pX, int pY )
	{
		_array.Add( new ContiguousPoint( pX, pY ) );
	}

	public bool containsWMIntPoint( WMIntPoint pPoint )
	{
		foreach( ContiguousPoint point in _array )
		{
			if( point.x == pPoint.x && point.y == pPoint.y )
				return true;
		}
		return false;
	}

	/// <summary>
	/// The top-left corner of the chunk's bounds: the smallest x and the smallest y, which need not
	/// be a cell of the chunk. An empty chunk gives (0,0).
	/// </summary>
	public WMIntPoint origin()
	{
		if( _array.Count == 0 )
			return new WMIntPoint( 0, 0 );

		int minX = _array[0].x;
		int minY = _array[0].y;
		foreach( ContiguousPoint point in _array )
		{
			if( point.x < minX ) minX = point.x;
			if( point.y < minY ) minY = point.y;
		}
		return new WMIntPoint( minX, minY );
	}
}
