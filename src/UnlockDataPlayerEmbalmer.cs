/// <summary>
/// Defines the PLAYER_EMBALMER unlock, drawn with the embalmer aspect-stone sprite, with the slot's
/// ORGAN_COUNT progress as the current value and 250 as the target.
/// </summary>
public class UnlockDataPlayerEmbalmer : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_EMBALMER;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_embalmer;
	}


	protected override int _targetProgressValue ()
	{
		return 250;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ORGAN_COUNT );
	}
}
