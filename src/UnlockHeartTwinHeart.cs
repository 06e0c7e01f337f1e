/// <summary>
/// Defines the ORGAN_HEART_TWIN_HEART unlock with the twin-heart sprite, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartTwinHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_TWIN_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_twinheart;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_TWIN_HEART);
	}
}
