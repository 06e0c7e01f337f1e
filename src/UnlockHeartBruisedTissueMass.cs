/// <summary>
/// Defines the ORGAN_HEART_BRUISED_TISSUE_MASS unlock with organ sprite 12, reading its own item
/// progress counter and keeping the inherited target.
/// </summary>
public class UnlockHeartBruisedTissueMass : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_BRUISED_TISSUE_MASS;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_12;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.ITEM_HEART_BRUISED_TISSUE_MASS);
	}
}
