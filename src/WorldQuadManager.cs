using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits the level into a grid of cells so nearby entities can be found without testing them
/// all. Entities of the tracked types are put in the cell their position lies in when added, and
/// moved to their new cell by updateEntity as they move.
/// </summary>
public class WorldQuadManager
{
	private float _quadWidth;
	private float _quadHeight;
	private int _columns;
	private int _rows;
	private WorldQuad[] _quads;
	private HashSet<ENTITY_TYPE> _tracked;
	private Dictionary<TileEntity, WorldQuad> _cellOf;

	public WorldQuadManager( float pQuadWidth, float pQuadHeight, float pMapWidth, float pMapHeight, ENTITY_TYPE[] pTracked )
	{
		_quadWidth = pQuadWidth;
		_quadHeight = pQuadHeight;
		_columns = Mathf.Max( 1, Mathf.CeilToInt( pMapWidth / pQuadWidth ) );
		_rows = Mathf.Max( 1, Mathf.CeilToInt( pMapHeight / pQuadHeight ) );
		_quads = new WorldQuad[_columns * _rows];
		for( int i = 0; i < _quads.Length; i++ )
		{
			_quads[i] = new WorldQuad();
		}
		_tracked = new HashSet<ENTITY_TYPE>( pTracked );
		_cellOf = new Dictionary<TileEntity, WorldQuad>();
	}

	public void dispose()
	{
		foreach( WorldQuad tQuad in _quads )
		{
			tQuad.dispose();
		}
		_quads = null;
		_cellOf = null;
		_tracked = null;
	}

	/// <summary>Starts tracking pEntity, if its type is tracked, in the cell under it.</summary>
	public void addEntityToQuad( TileEntity pEntity )
	{
		if( _tracked.Contains( pEntity.entityType ) )
		{
			updateEntity( pEntity );
		}
	}

	/// <summary>Moves a tracked pEntity to the cell under its current position.</summary>
	public void updateEntity( TileEntity pEntity )
	{
		if( _quads == null || !_tracked.Contains( pEntity.entityType ) )
		{
			return;
		}
		WorldQuad tCell = _quadAt( pEntity.pos.x, pEntity.pos.y );
		WorldQuad tOld;
		if( _cellOf.TryGetValue( pEntity, out tOld ) )
		{
			if( tOld == tCell )
				return;
			tOld.remove( pEntity.entityType, pEntity );
		}
		tCell.add( pEntity.entityType, pEntity );
		_cellOf[pEntity] = tCell;
	}

	/// <summary>Stops tracking pEntity.</summary>
	public void removeEntity( TileEntity pEntity )
	{
		WorldQuad tOld;
		if( _cellOf != null && _cellOf.TryGetValue( pEntity, out tOld ) )
		{
			tOld.remove( pEntity.entityType, pEntity );
			_cellOf.Remove( pEntity );
		}
	}

	/// <summary>
	/// The cells within pRange of (pX, pY). With pTouching (the default) every cell the square of
	/// side 2 x pRange touches is included; without it only cells whose centre lies within pRange.
	/// </summary>
	public WorldQuad[] getQuadsInRange( float pX, float pY, float pRange, bool pTouching = true )
	{
		List<WorldQuad> tResult = new List<WorldQuad>();
		int tMinCol = Mathf.Clamp( Mathf.FloorToInt( ( pX - pRange ) / _quadWidth ), 0, _columns - 1 );
		int tMaxCol = Mathf.Clamp( Mathf.FloorToInt( ( pX + pRange ) / _quadWidth ), 0, _columns - 1 );
		int tMinRow = Mathf.Clamp( Mathf.FloorToInt( ( pY - pRange ) / _quadHeight ), 0, _rows - 1 );
		int tMaxRow = Mathf.Clamp( Mathf.FloorToInt( ( pY + pRange ) / _quadHeight ), 0, _rows - 1 );
		for( int r = tMinRow; r <= tMaxRow; r++ )
		{
			for( int c = tMinCol; c <= tMaxCol; c++ )
			{
				if( !pTouching )
				{
					float tDx = ( c + 0.5f ) * _quadWidth - pX;
					float tDy = ( r + 0.5f ) * _quadHeight - pY;
					if( tDx * tDx + tDy * tDy > pRange * pRange )
						continue;
				}
				tResult.Add( _quads[r * _columns + c] );
			}
		}
		return tResult.ToArray();
	}

	private WorldQuad _quadAt( float pX, float pY )
	{
		int tCol = Mathf.Clamp( Mathf.FloorToInt( pX / _quadWidth ), 0, _columns - 1 );
		int tRow = Mathf.Clamp( Mathf.FloorToInt( pY / _quadHeight ), 0, _rows - 1 );
		return _quads[tRow * _columns + tCol];
	}
}
