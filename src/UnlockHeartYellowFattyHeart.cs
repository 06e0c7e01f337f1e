/// <summary>
/// Defines the ORGAN_HEART_YELLOW_FATTY_HEART unlock with organ sprite 11, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartYellowFattyHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_YELLOW_FATTY_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_11;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_YELLOW_FATTY_HEART);
	}
}
