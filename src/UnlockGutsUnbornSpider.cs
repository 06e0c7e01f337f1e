/// <summary>
/// Defines the ORGAN_GUTS_UNBORN_SPIDER unlock, drawn with the unborn-spider organ sprite, with W3
/// drider kills as progress and 50 as the target.
/// </summary>
public class UnlockGutsUnbornSpider : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_GUTS_UNBORN_SPIDER;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_unbornspider;
	}


	protected override int _targetProgressValue ()
	{
		return 50;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W3_DRIDER );
	}
}
