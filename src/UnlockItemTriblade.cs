/// <summary>
/// Defines the ITEMS_TRIBLADE unlock with the triblade weapon sprite, reading UNLOCK_TRIBLADE_FORGE
/// progress and keeping the inherited target.
/// </summary>
public class UnlockItemTriblade : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ITEMS_TRIBLADE;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_relics_weapon_triblade_06;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.UNLOCK_TRIBLADE_FORGE );
	}
}
