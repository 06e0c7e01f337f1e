/// <summary>
/// Defines the PLAYER_BRAWLER unlock, drawn with the brawler aspect-stone sprite, with the slot's
/// KILL_COUNT progress as the current value and 10000 as the target.
/// </summary>
public class UnlockDataPlayerBrawler : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_BRAWLER;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_brawler;
	}


	protected override int _targetProgressValue ()
	{
		return 10000;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.KILL_COUNT );
	}
}
