/// <summary>
/// Defines the ORGAN_HEART_BLUE_BLOOD_HUNGRY_HEART unlock, drawn with organ sprite 48, with the
/// slot's MONEY_TOTAL progress as the current value and 1000 as the target.
/// </summary>
public class UnlockHeartBlueBloodHungryHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_BLUE_BLOOD_HUNGRY_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_48;
	}


	protected override int _targetProgressValue ()
	{
		return 1000;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.MONEY_TOTAL );
	}
}
