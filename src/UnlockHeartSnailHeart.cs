/// <summary>
/// Defines the ORGAN_HEART_SNAIL_HEART unlock, drawn with organ sprite 07, with the slot's count of
/// SLOW potions as the current value and 10 as the target.
/// </summary>
public class UnlockHeartSnailHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_SNAIL_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_07;
	}


	protected override int _targetProgressValue ()
	{
		return 10;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getPotionCount( POTION_TYPE.SLOW );
	}
}
