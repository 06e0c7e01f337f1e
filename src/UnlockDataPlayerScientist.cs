/// <summary>
/// Defines the PLAYER_SCIENTIST unlock, drawn with the scientist aspect-stone sprite, with the
/// slot's POTION_COUNT progress as the current value and 20 as the target.
/// </summary>
public class UnlockDataPlayerScientist : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_SCIENTIST;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_scientist;
	}


	protected override int _targetProgressValue ()
	{
		return 20;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.POTION_COUNT);
	}
}
