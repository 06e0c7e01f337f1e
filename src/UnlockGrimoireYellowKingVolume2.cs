/*
 * Defines an unlock entry whose progress is a stored progress value for this item; no target is
 * overridden, so the base class's target applies.
 */
using UnityEngine;

public class UnlockGrimoireYellowKingVolume2 : UnlockData
{
  public UnlockGrimoireYellowKingVolume2()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.GRIMIORE_YELLOW_KING_VOLUME_2;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_books_big_14;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getProgress( SAVE_PROGRESS.YELLOW_KING_UNLOCKED );
  }
}
