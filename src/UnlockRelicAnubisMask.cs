/// <summary>
/// Defines the RELIC_ANUBIS_MASK unlock with the Anubis mask sprite, reading its own item progress
/// counter and keeping the inherited target.
/// </summary>
public class UnlockRelicAnubisMask : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.RELIC_ANUBIS_MASK;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_relic_mask_anubis;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.ITEM_RELIC_ANUBIS_MASK );
	}
}
