using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The collision layer of a level read as COLLISION values per 32 px tile, with the queries the
/// entities need (blocking, line of sight, A* paths) and the player's trigger tiles: it reports
/// entering, staying on, leaving and interacting with them through the delegates World sets.
/// </summary>
public class TileCollisionMap
{
	public const int TILE_SIZE = 32;

	/// <summary>A player within this distance of a trigger tile's centre is on the trigger.</summary>
	private const float _TRIGGER_RANGE = 32f;

	public delegate void TriggerDelegate( string pTrigger, float pX, float pY );

	private COLLISION[] _tiles;
	private int _width;
	private int _height;
	private Dictionary<string, List<TriggerData>> _triggers;
	private List<TriggerData> _activeTriggers;
	private List<TriggerData> _emptyTriggers;

	private TriggerDelegate _onEnter;
	private TriggerDelegate _onLeave;
	private TriggerDelegate _onInteract;
	private TriggerDelegate _onRemain;

	/// <summary>
	/// Collision codes of the generator: -1 open, 0 wall, 1 hole (floor left empty), 3 blocking
	/// pillar, 4 pillar that shots pass over.
	/// </summary>
	public TileCollisionMap( ProceduralMapData pData )
	{
		LayerData tLayer = pData.layer[MAP_LAYER.COLLISION];
		_width = tLayer.width;
		_height = tLayer.height;
		_tiles = new COLLISION[_width * _height];
		for( int j = 0; j < _height; ++j )
		{
			for( int i = 0; i < _width; ++i )
				_tiles[j * _width + i] = _codeToCollision( tLayer.getTileIndex( i, j ) );
		}

		_triggers = pData.trigger;
		_activeTriggers = new List<TriggerData>();
		_emptyTriggers = new List<TriggerData>();
	}

	private static COLLISION _codeToCollision( int pCode )
	{
		switch( pCode )
		{
			case -1:	return COLLISION.NONE;
			case 1:		return COLLISION.HOLE;
			case 3:		return COLLISION.PILLAR;
			case 4:		return COLLISION.PILLAR_SHOOT_OVER;
			default:	return COLLISION.WALL;
		}
	}

	public void dispose()
	{
		_tiles = null;
		_triggers = null;
		_activeTriggers = null;
		_onEnter = _onLeave = _onInteract = _onRemain = null;
	}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public int widthInTiles	{ get { return _width; } }
	public int pixelWidth		{ get { return _width * TILE_SIZE; } }
	public int pixelHeight		{ get { return _height * TILE_SIZE; } }

	/// <summary>Outside the map counts as wall.</summary>
	public COLLISION getCollisionAtTile( int pX, int pY )
	{
		if( pX < 0 || pY < 0 || pX >= _width || pY >= _height ) return COLLISION.WALL;
		return _tiles[pY * _width + pX];
	}

	public COLLISION getCollisionAt( float pX, float pY )
	{
		return getCollisionAtTile( Mathf.FloorToInt( pX / TILE_SIZE ), Mathf.FloorToInt( pY / TILE_SIZE ) );
	}

	public COLLISION getCollisionAtWorldPoint( WMPoint pPoint )
	{
		return getCollisionAt( pPoint.x, pPoint.y );
	}

	/// <summary>True when the collision at (pX, pY) is one of pArray.</summary>
	public bool isBlocked( float pX, float pY, COLLISION[] pArray )
	{
		return _contains( pArray, getCollisionAt( pX, pY ) );
	}

	private bool _isTileBlocked( int pX, int pY, COLLISION[] pArray )
	{
		return _contains( pArray, getCollisionAtTile( pX, pY ) );
	}

	private static bool _contains( COLLISION[] pArray, COLLISION pValue )
	{
		if( pValue == COLLISION.NONE ) return false;
		for( int i = 0; i < pArray.Length; ++i )
		{
			if( pArray[i] == pValue ) return true;
		}
		return false;
	}

	/// <summary>Walls and blocking pillars stop shots and sight; holes and shoot-over pillars don't.</summary>
	public bool blocksShots( float pX, float pY )
	{
		COLLISION tValue = getCollisionAt( pX, pY );
		return tValue == COLLISION.WALL || tValue == COLLISION.PILLAR;
	}

	/// <summary>
	/// Walks the tiles the segment passes through (grid traversal) and fails at the first one that
	/// blocks shots. The start and end tiles count too.
	/// </summary>
	public bool checkLineOfSight( float pX0, float pY0, float pX1, float pY1 )
	{
		int tX = Mathf.FloorToInt( pX0 / TILE_SIZE );
		int tY = Mathf.FloorToInt( pY0 / TILE_SIZE );
		int tEndX = Mathf.FloorToInt( pX1 / TILE_SIZE );
		int tEndY = Mathf.FloorToInt( pY1 / TILE_SIZE );
		float tDx = pX1 - pX0;
		float tDy = pY1 - pY0;
		int tStepX = tDx > 0 ? 1 : -1;
		int tStepY = tDy > 0 ? 1 : -1;

		// Distance along the segment (0..1) to the next vertical and horizontal tile edge.
		float tDeltaX = tDx != 0 ? Mathf.Abs( TILE_SIZE / tDx ) : float.PositiveInfinity;
		float tDeltaY = tDy != 0 ? Mathf.Abs( TILE_SIZE / tDy ) : float.PositiveInfinity;
		float tNextX = tDx != 0 ? ( ( tStepX > 0 ? ( tX + 1 ) * TILE_SIZE - pX0 : pX0 - tX * TILE_SIZE ) / Mathf.Abs( tDx ) ) : float.PositiveInfinity;
		float tNextY = tDy != 0 ? ( ( tStepY > 0 ? ( tY + 1 ) * TILE_SIZE - pY0 : pY0 - tY * TILE_SIZE ) / Mathf.Abs( tDy ) ) : float.PositiveInfinity;

		int tGuard = _width + _height + 2;
		while( true )
		{
			COLLISION tValue = getCollisionAtTile( tX, tY );
			if( tValue == COLLISION.WALL || tValue == COLLISION.PILLAR ) return false;
			if( ( tX == tEndX && tY == tEndY ) || tGuard-- < 0 ) return true;

			if( tNextX < tNextY )
			{
				tNextX += tDeltaX;
				tX += tStepX;
			}
			else
			{
				tNextY += tDeltaY;
				tY += tStepY;
			}
		}
	}

	// =========================================================
	//
	// PATHS
	//
	// =========================================================

	/// <summary>
	/// A* over tiles (8 directions, no corner cutting) from pFrom's tile to pTo's tile, avoiding
	/// pArray. Fills pPath (when given) with the centres of the tiles after the start, the last one
	/// being pTo itself, and returns the number of steps; -1 when there is no way.
	/// </summary>
	public int findPathToTarget( WMPoint pFrom, WMPoint pTo, List<WMPoint> pPath, COLLISION[] pArray )
	{
		int tStart = _index( Mathf.FloorToInt( pFrom.x / TILE_SIZE ), Mathf.FloorToInt( pFrom.y / TILE_SIZE ) );
		int tGoalX = Mathf.FloorToInt( pTo.x / TILE_SIZE );
		int tGoalY = Mathf.FloorToInt( pTo.y / TILE_SIZE );
		int tGoal = _index( tGoalX, tGoalY );
		if( tStart < 0 || tGoal < 0 || _isTileBlocked( tGoalX, tGoalY, pArray ) ) return -1;

		if( pPath != null ) pPath.Clear();
		if( tStart == tGoal )
		{
			if( pPath != null ) pPath.Add( new WMPoint( pTo.x, pTo.y, 0 ) );
			return 0;
		}

		int tCount = _width * _height;
		float[] tCost = new float[tCount];
		int[] tFrom = new int[tCount];
		bool[] tClosed = new bool[tCount];
		for( int i = 0; i < tCount; ++i )
		{
			tCost[i] = float.PositiveInfinity;
			tFrom[i] = -1;
		}
		tCost[tStart] = 0;
		List<int> tOpen = new List<int>();
		tOpen.Add( tStart );

		while( tOpen.Count > 0 )
		{
			int tBest = 0;
			float tBestScore = float.PositiveInfinity;
			for( int i = 0; i < tOpen.Count; ++i )
			{
				float tScore = tCost[tOpen[i]] + _heuristic( tOpen[i], tGoalX, tGoalY );
				if( tScore < tBestScore )
				{
					tBestScore = tScore;
					tBest = i;
				}
			}
			int tCurrent = tOpen[tBest];
			tOpen.RemoveAt( tBest );
			if( tCurrent == tGoal ) break;
			tClosed[tCurrent] = true;

			int tCx = tCurrent % _width;
			int tCy = tCurrent / _width;
			for( int dy = -1; dy <= 1; ++dy )
			{
				for( int dx = -1; dx <= 1; ++dx )
				{
					if( dx == 0 && dy == 0 ) continue;
					int tNx = tCx + dx;
					int tNy = tCy + dy;
					if( _index( tNx, tNy ) < 0 || _isTileBlocked( tNx, tNy, pArray ) ) continue;
					if( dx != 0 && dy != 0 && ( _isTileBlocked( tCx + dx, tCy, pArray ) || _isTileBlocked( tCx, tCy + dy, pArray ) ) ) continue;

					int tNext = _index( tNx, tNy );
					if( tClosed[tNext] ) continue;
					float tNewCost = tCost[tCurrent] + ( dx != 0 && dy != 0 ? 1.4142f : 1f );
					if( tNewCost < tCost[tNext] )
					{
						if( float.IsPositiveInfinity( tCost[tNext] ) ) tOpen.Add( tNext );
						tCost[tNext] = tNewCost;
						tFrom[tNext] = tCurrent;
					}
				}
			}
		}

		if( tFrom[tGoal] < 0 ) return -1;

		List<int> tSteps = new List<int>();
		for( int i = tGoal; i != tStart; i = tFrom[i] )
			tSteps.Add( i );

		if( pPath != null )
		{
			for( int i = tSteps.Count - 1; i > 0; --i )
				pPath.Add( new WMPoint( ( tSteps[i] % _width ) * TILE_SIZE + TILE_SIZE * 0.5f, ( tSteps[i] / _width ) * TILE_SIZE + TILE_SIZE * 0.5f, 0 ) );
			pPath.Add( new WMPoint( pTo.x, pTo.y, 0 ) );
		}
		return tSteps.Count;
	}

	private int _index( int pX, int pY )
	{
		if( pX < 0 || pY < 0 || pX >= _width || pY >= _height ) return -1;
		return pY * _width + pX;
	}

	private float _heuristic( int pIndex, int pGoalX, int pGoalY )
	{
		int tDx = Mathf.Abs( pIndex % _width - pGoalX );
		int tDy = Mathf.Abs( pIndex / _width - pGoalY );
		return Mathf.Max( tDx, tDy ) + 0.4142f * Mathf.Min( tDx, tDy );
	}

	/// <summary>A random tile not blocked for pArray, drawn from the "gamegen" stream.</summary>
	public WMIntPoint getRandomOpenTile( COLLISION[] pArray )
	{
		List<int> tOpen = new List<int>();
		for( int i = 0; i < _tiles.Length; ++i )
		{
			if( !_contains( pArray, _tiles[i] ) ) tOpen.Add( i );
		}
		int tPick = tOpen[SolterexCloud.instance.random.getRandomInt( 0, tOpen.Count - 1, "gamegen" )];
		return new WMIntPoint( tPick % _width, tPick / _width );
	}

	// =========================================================
	//
	// TRIGGERS
	//
	// =========================================================

	public void setTriggerDelegates( TriggerDelegate pEnter, TriggerDelegate pLeave, TriggerDelegate pInteract, TriggerDelegate pRemain )
	{
		_onEnter = pEnter;
		_onLeave = pLeave;
		_onInteract = pInteract;
		_onRemain = pRemain;
	}

	/// <summary>Every tile named pTrigger; an empty list when there is none.</summary>
	public List<TriggerData> getTriggerTile( string pTrigger )
	{
		List<TriggerData> tList;
		if( _triggers.TryGetValue( pTrigger, out tList ) ) return tList;
		return _emptyTriggers;
	}

	/// <summary>
	/// Called each gameplay frame: triggers the player has come onto get enter, those it is on get
	/// remain, those it has left get leave. A dead player is on none.
	/// </summary>
	public void updatePlayer( Player pPlayer )
	{
		bool tAlive = pPlayer != null && !pPlayer.isDead();
		foreach( List<TriggerData> tList in _triggers.Values )
		{
			foreach( TriggerData tTrigger in tList )
			{
				bool tOn = tAlive && _isOnTrigger( pPlayer.pos, tTrigger );
				bool tWasOn = _activeTriggers.Contains( tTrigger );
				float tX = tTrigger.tilePos.x * TILE_SIZE + TILE_SIZE * 0.5f;
				float tY = tTrigger.tilePos.y * TILE_SIZE + TILE_SIZE * 0.5f;

				if( tOn && !tWasOn )
				{
					_activeTriggers.Add( tTrigger );
					if( _onEnter != null ) _onEnter( tTrigger.id, tX, tY );
				}
				else if( !tOn && tWasOn )
				{
					_activeTriggers.Remove( tTrigger );
					if( _onLeave != null ) _onLeave( tTrigger.id, tX, tY );
				}

				if( tOn && _onRemain != null ) _onRemain( tTrigger.id, tX, tY );
			}
		}
	}

	/// <summary>The player pressed interact: every trigger it stands on gets interact.</summary>
	public void runPlayerInteraction()
	{
		if( _onInteract == null ) return;
		foreach( TriggerData tTrigger in _activeTriggers.ToArray() )
			_onInteract( tTrigger.id, tTrigger.tilePos.x * TILE_SIZE + TILE_SIZE * 0.5f, tTrigger.tilePos.y * TILE_SIZE + TILE_SIZE * 0.5f );
	}

	private bool _isOnTrigger( WMPoint pPos, TriggerData pTrigger )
	{
		float tDx = pPos.x - ( pTrigger.tilePos.x * TILE_SIZE + TILE_SIZE * 0.5f );
		float tDy = pPos.y - ( pTrigger.tilePos.y * TILE_SIZE + TILE_SIZE * 0.5f );
		return tDx * tDx + tDy * tDy <= _TRIGGER_RANGE * _TRIGGER_RANGE;
	}
}
