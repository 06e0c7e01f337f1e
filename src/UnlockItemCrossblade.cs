/// <summary>
/// Defines the ITEMS_CROSSBLADE unlock with the crossblade weapon sprite, reading
/// UNLOCK_CROSSBLADE_FORGE progress and keeping UnlockData's inherited target.
/// </summary>
public class UnlockItemCrossblade : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ITEMS_CROSSBLADE;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_relics_weapon_crossblade_01;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.UNLOCK_CROSSBLADE_FORGE );
	}
}
