/*
 * Defines an unlock entry whose progress is read from the saved elite kill count and compared with
 * a fixed target of 150.
 */
using UnityEngine;

public class UnlockGrimoireOctillion2 : UnlockData
{
  public UnlockGrimoireOctillion2()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.GRIMOIRE_OCTILLION_2;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_books_big_08;
  }

  protected override int _targetProgressValue()
  {
    return 150;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getProgress( SAVE_PROGRESS.KILL_COUNT_ELITE );
  }
}
