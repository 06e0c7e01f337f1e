/// <summary>
/// Defines the ORGAN_HEART_VEMBRAXS_LUNGS unlock with organ sprite 36, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartVembraxsLungs : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_VEMBRAXS_LUNGS;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_36;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_VEMBRAXS_LUNGS);
	}
}
