/// <summary>
/// Defines the ORGAN_HEART_SPICE_FED_HEART unlock with organ sprite 46, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartSpiceFedHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_SPICE_FED_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_46;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_SPICE_FED_HEART);
	}
}
