/// <summary>
/// Defines the ORGAN_HEART_HUNGRY_HEART unlock, drawn with organ sprite 47, with the slot's
/// HEALTH_PIP_TOTAL progress as the current value and 100 as the target.
/// </summary>
public class UnlockHeartHungryHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_HUNGRY_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_47;
	}

	protected override int _targetProgressValue ()
	{
		return 100;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.HEALTH_PIP_TOTAL );
	}
}
