/// <summary>
/// Defines the ORGAN_HEART_INSANITY_REWARD_1 unlock with a target of 1. Progress adds up insanity
/// visits to the WORLD1 and WORLD5 boss-insanity worlds, so one visit to either one reaches 1.
/// </summary>
public class UnlockHeartInsanityReward1 : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_INSANITY_REWARD_1;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_soulreactorheart;
	}


	protected override int _targetProgressValue ()
	{
		return 1;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return 	pData.getInsanityVisits( WORLD_DEF.WORLD1_BOSS_INSANITY ) 	+		pData.getInsanityVisits( WORLD_DEF.WORLD5_BOSS_INSANITY );
	}


}
