/// <summary>
/// Defines the PLAYER_SCAR unlock with the scar aspect-stone sprite and the slot's LOSSES count as
/// progress, keeping the inherited target.
/// </summary>
public class UnlockDataPlayerScar : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_SCAR;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_scar;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.LOSSES);
	}
}
