/*
 * Defines an unlock entry whose progress is the saved count of one potion type, compared with a
 * target of 10.
 */
using UnityEngine;

public class UnlockGutsGibberingBladder : UnlockData
{
  public UnlockGutsGibberingBladder()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_GIBBERING_BLADDER;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_gibberingbladder;
  }

  protected override int _targetProgressValue()
  {
    return 10;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    // Only potions of type DIZZY count toward progress.
    return pData.getPotionCount( POTION_TYPE.DIZZY );
  }
}
