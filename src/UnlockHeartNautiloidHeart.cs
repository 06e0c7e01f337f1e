/// <summary>
/// Defines the ORGAN_HEART_NAUTILOID_HEART unlock with organ sprite 49, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartNautiloidHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_NAUTILOID_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_49;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_NAUTILOID_HEART);
	}
}
