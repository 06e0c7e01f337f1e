using System.Collections.Generic;

/// <summary>
/// Tiles that must go with one source tile: when that tile is placed, each requirement places
/// another source tile at an offset from it, on a given layer. addReq returns this for chaining.
/// </summary>
public class CustomTileReq
{
	private struct Req
	{
		public int			offsetX;
		public int			offsetY;
		public int			tileX;
		public int			tileY;
		public int			randomX;
		public MAP_LAYER	layer;
	}

	private List<Req> _reqs;

	public CustomTileReq()
	{
		_reqs = new List<Req>();
	}

	/// <summary>
	/// Places source tile (pTileX + 0..pRandomX, pTileY) at (pOffsetX,pOffsetY) from the tile. The
	/// column is drawn on "levelgen" only when pRandomX is above 0.
	/// </summary>
	public CustomTileReq addReq( int pOffsetX, int pOffsetY, int pTileX, int pTileY, int pRandomX, MAP_LAYER pLayer )
	{
		Req req = new Req();
		req.offsetX = pOffsetX;
		req.offsetY = pOffsetY;
		req.tileX = pTileX;
		req.tileY = pTileY;
		req.randomX = pRandomX;
		req.layer = pLayer;
		_reqs.Add( req );
		return this;
	}

	/// <summary>
	/// Targets outside the map are skipped.
	/// </summary>
	public void modifyTile( ProceduralMapData pData, int pOriginX, int pOriginY )
	{
		foreach( Req req in _reqs )
		{
			int x = pOriginX + req.offsetX;
			int y = pOriginY + req.offsetY;
			if( x < 0 || y < 0 || x >= pData.widthInTiles || y >= pData.heightInTiles )
				continue;

			int tileX = req.tileX;
			if( req.randomX > 0 )
				tileX += SolterexCloud.instance.random.getRandomInt( 0, req.randomX, "levelgen" );

			pData.layer[req.layer].setTile( pData, x, y, tileX, req.tileY );
		}
	}
}
