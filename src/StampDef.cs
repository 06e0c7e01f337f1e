using System;
using System.Collections.Generic;

/// <summary>
/// One stamp: a block of cells that the generator copies onto the map, with the triggers and
/// setpieces placed in it. Cells are strings: "-1" keeps the tile below, "0" is floor, "1" roof,
/// "2" to "9" roof when a 0..10 draw is at most that digit, and "pNNx" a tile of setpiece NN on
/// layer x (f foreground, m midground, s/c/b midground with collision, d/x decal).
/// </summary>
public class StampDef
{
	public const string SETPIECE_PREFIX = "p";

	private string								_id;
	private STAMP_TYPE							_type;
	private string[,]							_cells;
	private Dictionary<string, List<WMIntPoint>>	_triggers;
	private Dictionary<int, WMIntPoint>			_setpiece;
	private List<SetpieceDef>					_setdefs;

	public double	stampWeight;
	public string	subId;
	public bool		flipH;
	public bool		flipV;
	public float	noMonsterChance;
	/// <summary>
	/// Depth bounds; -1 leaves a bound open.
	/// </summary>
	public int		minWorldDepth;
	public int		maxWorldDepth;
	public int		minGameDepth;
	public int		maxGameDepth;

	/// <summary>
	/// pCells is indexed [x,y]. Setpiece cells are grouped by their number into setdefs here.
	/// </summary>
	public StampDef( string pId, STAMP_TYPE pType, string[,] pCells )
	{
		_id = pId;
		_type = pType;
		_cells = pCells;

		_triggers = new Dictionary<string, List<WMIntPoint>>();
		_setpiece = new Dictionary<int, WMIntPoint>();
		_setdefs = new List<SetpieceDef>();

		stampWeight = 100;
		subId = string.Empty;
		flipH = false;
		flipV = false;
		noMonsterChance = 0;
		minWorldDepth = -1;
		maxWorldDepth = -1;
		minGameDepth = -1;
		maxGameDepth = -1;

		_findSetpieces();
	}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public string								id			{ get { return _id; } }
	public STAMP_TYPE							type		{ get { return _type; } }
	public int									width		{ get { return _cells.GetLength(0); } }
	public int									height		{ get { return _cells.GetLength(1); } }
	public string[,]							cells		{ get { return _cells; } }
	public Dictionary<string, List<WMIntPoint>>	triggers	{ get { return _triggers; } }
	/// <summary>
	/// For each setpiece number, the top-left tile of its art in the world's source sheet.
	/// </summary>
	public Dictionary<int, WMIntPoint>			setpiece	{ get { return _setpiece; } }
	public List<SetpieceDef>					setdefs		{ get { return _setdefs; } }

	public string getStringAt( int pX, int pY )
	{
		return _cells[pX, pY];
	}

	public List<WMIntPoint> getTriggerList( string pId )
	{
		if( !_triggers.ContainsKey( pId ) )
			return new List<WMIntPoint>();

		return _triggers[pId];
	}

	// =========================================================
	//
	// SETS
	//
	// =========================================================

	public void addTrigger( string pId, int pX, int pY )
	{
		if( !_triggers.ContainsKey( pId ) )
			_triggers.Add( pId, new List<WMIntPoint>() );

		_triggers[pId].Add( new WMIntPoint( pX, pY ) );
	}

	public void setSetpieceSource( int pIndex, int pTileX, int pTileY )
	{
		_setpiece[pIndex] = new WMIntPoint( pTileX, pTileY );
	}

	/// <summary>
	/// The setpiece number of a "pNNx" cell, or -1 for any other cell.
	/// </summary>
	public static int setpieceIndex( string pCell )
	{
		int index;
		if( pCell.Length == 4 && pCell.StartsWith( SETPIECE_PREFIX ) && int.TryParse( pCell.Substring( 1, 2 ), out index ) )
			return index;

		return -1;
	}

	private void _findSetpieces()
	{
		Dictionary<int, SetpieceDef> found = new Dictionary<int, SetpieceDef>();
		for( int y = 0; y < height; y++ )
		{
			for( int x = 0; x < width; x++ )
			{
				int index = setpieceIndex( _cells[x, y] );
				if( index < 0 )
					continue;

				if( !found.ContainsKey( index ) )
				{
					found.Add( index, new SetpieceDef( index ) );
					_setdefs.Add( found[index] );
				}
				found[index].addCell( x, y );
			}
		}
	}
}
