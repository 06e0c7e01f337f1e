using System.Collections.Generic;

/// <summary>
/// One cell of the WorldQuadManager's grid: the tracked entities whose position lies in it,
/// grouped by entity type.
/// </summary>
public class WorldQuad
{
	private static readonly TileEntity[] _NONE = new TileEntity[0];

	private Dictionary<ENTITY_TYPE, List<TileEntity>> _entities;

	public WorldQuad()
	{
		_entities = new Dictionary<ENTITY_TYPE, List<TileEntity>>();
	}

	public void dispose()
	{
		_entities = null;
	}

	public void add( ENTITY_TYPE pType, TileEntity pEntity )
	{
		List<TileEntity> tList;
		if( !_entities.TryGetValue( pType, out tList ) )
		{
			tList = new List<TileEntity>();
			_entities.Add( pType, tList );
		}
		tList.Add( pEntity );
	}

	public void remove( ENTITY_TYPE pType, TileEntity pEntity )
	{
		List<TileEntity> tList;
		if( _entities.TryGetValue( pType, out tList ) )
		{
			tList.Remove( pEntity );
		}
	}

	/// <summary>The entities of pType in this cell (an empty array for none).</summary>
	public TileEntity[] getEntityForType( ENTITY_TYPE pType )
	{
		List<TileEntity> tList;
		if( !_entities.TryGetValue( pType, out tList ) || tList.Count == 0 )
		{
			return _NONE;
		}
		return tList.ToArray();
	}
}
