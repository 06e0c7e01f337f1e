/// <summary>
/// Defines the ORGAN_HEART_CAUSTIC_HEART unlock with a target of 200. Progress adds up the kills of
/// large, medium and small W3 green slimes, so 80 + 70 + 50 gives 200.
/// </summary>
public class UnlockHeartCausticHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_CAUSTIC_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_50;
	}


	protected override int _targetProgressValue ()
	{
		return 200;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W3_GREEN_SLIME_LRG )
		+		pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W3_GREEN_SLIME_MED )
		+		pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W3_GREEN_SLIME_SML );
	}
}
