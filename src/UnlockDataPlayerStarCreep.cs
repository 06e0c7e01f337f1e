/// <summary>
/// Defines the PLAYER_STARCREEP unlock with the star-creep aspect-stone sprite, using WORLD6 visits
/// as progress and keeping UnlockData's inherited target.
/// </summary>
public class UnlockDataPlayerStarCreep : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_STARCREEP;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_starcreep;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getWorldVisits( WORLD_DEF.WORLD6 );
	}
}
