using System.Collections.Generic;

/// <summary>
/// Orders entities nearest first by rangeFromPlayer, so index 0 of the player's list is its target.
/// </summary>
public class EnemyComparer : IComparer<TileEntity>
{
	public static readonly EnemyComparer comparer = new EnemyComparer();

	public int Compare( TileEntity pA, TileEntity pB )
	{
		return pA.rangeFromPlayer.CompareTo( pB.rangeFromPlayer );
	}
}
