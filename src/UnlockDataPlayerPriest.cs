/// <summary>
/// Defines the PLAYER_PRIEST unlock, drawn with the priest aspect-stone sprite, with the slot's
/// MERCY_COUNT progress as the current value and 1500 as the target.
/// </summary>
public class UnlockDataPlayerPriest : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_PRIEST;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_priest;
	}


	protected override int _targetProgressValue ()
	{
		return 1500;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.MERCY_COUNT );
	}
}
