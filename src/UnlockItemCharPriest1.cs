/// <summary>
/// Defines the ITEMS_CHAR_PRIEST_1 unlock, drawn with the sulphur alchemy-stone sprite, with its
/// ITEM_GUT_CHAR_PRIEST_1 progress as the current value and 1 as the target.
/// </summary>
public class UnlockItemCharPriest1 : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ITEMS_CHAR_PRIEST_1;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_relic_alchemystone_sulphur;
	}


	protected override int _targetProgressValue ()
	{
		return 1;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.ITEM_GUT_CHAR_PRIEST_1 );
	}
}
