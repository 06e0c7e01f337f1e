/// <summary>
/// One layer of a generated map: a grid of tile indexes, -1 where the layer is empty. An index
/// names a tile of the world's source sheet (see WorldDefinition.getFlatIndex), or on the
/// collision and custom-Z layers a code or a depth.
/// </summary>
public class LayerData
{
	private int			_width;
	private int			_height;
	private bool		_doTileReq;
	private int[]		_tiles;

	/// <summary>
	/// With pDoTileReq, every tile placed by source position also places the world's custom tile
	/// requirements for it.
	/// </summary>
	public LayerData( MAP_LAYER pId, int pWidth, int pHeight, float pAlpha, bool pDoTileReq )
	{
		_width = pWidth;
		_height = pHeight;
		_doTileReq = pDoTileReq;

		_tiles = new int[ pWidth * pHeight ];
		fillLayer( -1 );
	}

	public void dispose()
	{
		_tiles = null;
	}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public int			width	{ get { return _width; } }
	public int			height	{ get { return _height; } }

	public int getTileIndex( int pX, int pY )
	{
		return _tiles[ pY*_width + pX ];
	}

	// =========================================================
	//
	// SETS
	//
	// =========================================================

	/// <summary>
	/// Stores pIndex as it is: a marker, a code or an index already flattened.
	/// </summary>
	public void setTile( ProceduralMapData pData, int pX, int pY, int pIndex )
	{
		_tiles[ pY*_width + pX ] = pIndex;
	}

	/// <summary>
	/// Places the source tile at column pTileX, row pTileY, then any requirement the world has for
	/// that tile, relative to (pX,pY).
	/// </summary>
	public void setTile( ProceduralMapData pData, int pX, int pY, int pTileX, int pTileY )
	{
		_tiles[ pY*_width + pX ] = pData.def.getFlatIndex( pTileX, pTileY );

		if( _doTileReq )
			pData.def.processRequirement( pData, pX, pY, pTileX, pTileY );
	}

	public void fillLayer( int pIndex )
	{
		for( int i = 0; i < _tiles.Length; i++ )
			_tiles[i] = pIndex;
	}
}
