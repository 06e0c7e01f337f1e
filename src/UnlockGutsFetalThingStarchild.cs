/*
 * Defines an unlock entry whose progress is a saved progress value specific to this item; with no
 * target override, the base class's target applies.
 */
using UnityEngine;

public class UnlockGutsFetalThingStarchild : UnlockData
{
  public UnlockGutsFetalThingStarchild()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_FETAL_THING_STARCHILD;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_fetalthingstarchild;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getProgress( SAVE_PROGRESS.ITEM_GUT_FETAL_THING_STARCHILD );
  }
}
