/// <summary>
/// Defines the PLAYER_SLIME unlock with a target of 250, counting large W2 slime kills plus large
/// W3 green slime kills; for example, 100 + 150 gives 250.
/// </summary>
public class UnlockDataPlayerSlime : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_SLIME;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_slime;
	}


	protected override int _targetProgressValue ()
	{
		return 250;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W2_SLIME_LRG ) + pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W3_GREEN_SLIME_LRG );
	}

}
