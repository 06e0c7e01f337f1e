/*
 * Defines an unlock entry whose progress is a saved progress value specific to this item, using
 * the base class's target.
 */
using UnityEngine;

public class UnlockGutsOpticGut : UnlockData
{
  public UnlockGutsOpticGut()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_OPTIC_GUT;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_opticgut;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getProgress( SAVE_PROGRESS.ITEM_GUT_OPTIC_GUT );
  }
}
