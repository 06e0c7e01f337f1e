/*
 * Defines an unlock entry whose progress combines insanity-visit counts for two boss worlds,
 * compared with a target of 1.
 */
using UnityEngine;

public class UnlockGutsInsanityReward2 : UnlockData
{
  public UnlockGutsInsanityReward2()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_INSANITY_REWARD_2;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_biomechgut;
  }

  protected override int _targetProgressValue()
  {
    return 1;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    // Visits to both worlds are summed, so a single visit to either one gives 0 + 1 = 1, which
    // equals the target.
    return pData.getInsanityVisits( WORLD_DEF.WORLD2_BOSS_INSANITY ) + pData.getInsanityVisits( WORLD_DEF.WORLD7_BOSS_INSANITY );
  }
}
