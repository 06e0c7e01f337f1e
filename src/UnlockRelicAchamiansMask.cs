/// <summary>
/// Defines the RELIC_ACHAMIANS_MASK unlock with the Achamian mask sprite, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockRelicAchamiansMask : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.RELIC_ACHAMIANS_MASK;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_relic_mask_achamian;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.ITEM_RELIC_ACHAMIANS_MASK );
	}
}
