/*
 * Defines an unlock entry whose progress is the saved number of visits to WORLD3, compared with a
 * fixed target of 12.
 */
using UnityEngine;

public class UnlockGutsStarThingEggCluster : UnlockData
{
  public UnlockGutsStarThingEggCluster()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_STAR_THING_EGG_CLUSTER;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_33;
  }

  protected override int _targetProgressValue()
  {
    return 12;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getWorldVisits( WORLD_DEF.WORLD3 );
  }
}
