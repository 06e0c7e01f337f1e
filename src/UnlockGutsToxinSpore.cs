/// <summary>
/// Defines the ORGAN_GUTS_TOXIN_SPORE unlock, drawn with the toxin-spore organ sprite, with W2
/// myconid kills as progress and 50 as the target.
/// </summary>
public class UnlockGutsToxinSpore : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_GUTS_TOXIN_SPORE;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_toxinspore;
	}


	protected override int _targetProgressValue ()
	{
		return 50;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W2_MYCONID );
	}
}
