using System.Collections.Generic;

/// <summary>
/// A generated level: its layers, the trigger tiles named by the stamps, the entities to spawn and
/// the tiles safe to spawn on. Tiles are 32 pixels square.
/// </summary>
public class ProceduralMapData
{
	public const int TILE_SIZE = 32;

	private WorldDefinition							_def;
	private int										_widthInTiles;
	private int										_heightInTiles;
	private Dictionary<MAP_LAYER, LayerData>		_layer;
	private Dictionary<string, List<TriggerData>>	_trigger;
	private List<EntityData>						_entity;
	private bool[]									_safe;

	public ProceduralMapData( WorldDefinition pDef, int pWidthInTiles, int pHeightInTiles )
	{
		_def = pDef;
		_widthInTiles = pWidthInTiles;
		_heightInTiles = pHeightInTiles;

		_layer = new Dictionary<MAP_LAYER, LayerData>();
		_trigger = new Dictionary<string, List<TriggerData>>();
		_entity = new List<EntityData>();
		_safe = new bool[ pWidthInTiles * pHeightInTiles ];
	}

	/// <summary>
	/// The world definition is not disposed: it belongs to ConstantsLevel.
	/// </summary>
	public void dispose()
	{
		if( _layer != null )
		{
			foreach( LayerData layer in _layer.Values )
				layer.dispose();
		}
		_def = null;
		_layer = null;
		_trigger = null;
		_entity = null;
		_safe = null;
	}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public WorldDefinition							def				{ get { return _def; } }
	public int										widthInTiles	{ get { return _widthInTiles; } }
	public int										heightInTiles	{ get { return _heightInTiles; } }
	public int										widthInPixels	{ get { return _widthInTiles * TILE_SIZE; } }
	public int										heightInPixels	{ get { return _heightInTiles * TILE_SIZE; } }
	public Dictionary<MAP_LAYER, LayerData>			layer			{ get { return _layer; } }
	public Dictionary<string, List<TriggerData>>	trigger			{ get { return _trigger; } }
	public List<EntityData>							entity			{ get { return _entity; } }

	// =========================================================
	//
	// TRIGGERS
	//
	// =========================================================

	/// <summary>
	/// A trigger id may name many tiles; each call adds one.
	/// </summary>
	public void addTrigger( string pId, int pX, int pY )
	{
		if( !_trigger.ContainsKey( pId ) )
			_trigger.Add( pId, new List<TriggerData>() );

		_trigger[pId].Add( new TriggerData( pId, pX, pY ) );
	}

	// =========================================================
	//
	// SAFE TILES
	//
	// =========================================================

	/// <summary>
	/// Marks every listed tile safe; tiles not listed keep their state.
	/// </summary>
	public void setSafeTiles( List<WMIntPoint> pTiles )
	{
		foreach( WMIntPoint tile in pTiles )
			setSafeTile( tile.x, tile.y, true );
	}

	public void setSafeTile( int pX, int pY, bool pSafe )
	{
		_safe[ pY*_widthInTiles + pX ] = pSafe;
	}

	/// <summary>
	/// Safe tiles are open floor reachable from the player's start. Tiles outside the map are not
	/// safe.
	/// </summary>
	public bool isSafeTile( int pX, int pY )
	{
		if( pX < 0 || pY < 0 || pX >= _widthInTiles || pY >= _heightInTiles )
			return false;

		return _safe[ pY*_widthInTiles + pX ];
	}
}
