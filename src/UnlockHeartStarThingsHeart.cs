/// <summary>
/// Defines the ORGAN_HEART_STAR_THINGS_HEART unlock, drawn with organ sprite 32, with W1
/// mind-flayer kills as the current value and 50 as the target.
/// </summary>
public class UnlockHeartStarThingsHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_STAR_THINGS_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_32;
	}


	protected override int _targetProgressValue ()
	{
		return 50;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getEnemyKillCount(ENEMY_TYPE.ENEMY_W1_MIND_FLAYER);
	}
}
