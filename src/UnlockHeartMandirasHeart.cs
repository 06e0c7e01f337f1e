/// <summary>
/// Defines the ORGAN_HEART_MANDIRAS_HEART unlock with organ sprite 44, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartMandirasHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_MANDIRAS_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_44;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_MANDIRAS_HEART);
	}
}
