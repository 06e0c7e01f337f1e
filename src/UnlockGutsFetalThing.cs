/*
 * Defines an unlock entry whose progress is the saved GUT_EQUIP progress value, compared with a
 * fixed target of 20.
 */
using UnityEngine;

public class UnlockGutsFetalThing : UnlockData
{
  public UnlockGutsFetalThing()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.ORGAN_GUTS_FETAL_THING;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_organ_37;
  }

  protected override int _targetProgressValue()
  {
    return 20;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getProgress( SAVE_PROGRESS.GUT_EQUIP );
  }
}
