using System.Collections.Generic;

/// <summary>
/// The cells of one setpiece inside a stamp. zsort gives, for each stamp column the setpiece
/// covers, its lowest row there, so foreground parts sort at the setpiece's base.
/// </summary>
public class SetpieceDef
{
	public int						index;
	public ContiguousChunk			chunk;
	public Dictionary<int, int>		zsort;

	public SetpieceDef( int pIndex )
	{
		index = pIndex;
		chunk = new ContiguousChunk();
		zsort = new Dictionary<int, int>();
	}

	public void addCell( int pX, int pY )
	{
		chunk.addPoint( pX, pY );

		if( !zsort.ContainsKey( pX ) || zsort[pX] < pY )
			zsort[pX] = pY;
	}
}
