/*
 * Defines an unlock entry whose progress is the saved kill count for one enemy type, compared with
 * a target of 20.
 */
using UnityEngine;

public class UnlockGutsAmphibianEggCluster : UnlockData
{
  public UnlockGutsAmphibianEggCluster()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_AMPHIBIAN_EGG_CLUSTER;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_amphibianeggcluster;
  }

  protected override int _targetProgressValue()
  {
    return 20;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    // Only ENEMY_W2_DEEP_ONE kills count; kills of any other enemy type add nothing.
    return pData.getEnemyKillCount( ENEMY_TYPE.ENEMY_W2_DEEP_ONE );
  }
}
