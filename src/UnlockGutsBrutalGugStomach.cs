/*
 * Defines an unlock entry whose progress is a saved progress value specific to this item; no
 * target is overridden, so the base class's target applies.
 */
using UnityEngine;

public class UnlockGutsBrutalGugStomach : UnlockData
{
  public UnlockGutsBrutalGugStomach()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_BRUTAL_GUG_STOMACH;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_brutalgugstomach;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getProgress( SAVE_PROGRESS.ITEM_GUT_BRUTAL_GUG_STOMACH );
  }
}
