/// <summary>
/// Defines the PLAYER_PUMPKIN unlock, drawn with the pumpkin-man aspect-stone sprite, with the
/// slot's ENEMIES_FEARED_COUNT progress as the current value and 80 as the target.
/// </summary>
public class UnlockDataPlayerPumpkin : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_PUMPKIN;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_pumpkinman;
	}


	protected override int _targetProgressValue ()
	{
		return 80;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ENEMIES_FEARED_COUNT );
	}
}
