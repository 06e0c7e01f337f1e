/*
 * Defines an unlock entry whose progress is the total of kills across three slime enemy types,
 * compared with a target of 200.
 */
using UnityEngine;

public class UnlockGutsSlimySkull : UnlockData
{
  public UnlockGutsSlimySkull()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_SLIMY_SKULL;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_slimyskull;
  }

  protected override int _targetProgressValue()
  {
    return 200;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    // Each size counts equally, e.g. 100 large + 50 medium + 50 small kills sum to 200.
    return pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W2_SLIME_LRG ) + pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W2_SLIME_MED ) + pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W2_SLIME_SML );
  }
}
