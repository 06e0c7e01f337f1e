/*
 * Defines an unlock entry whose progress is the number of items the save slot reports as
 * identified, compared with a fixed target of 50.
 */
using UnityEngine;

public class UnlockGrimoireWrightsGreaterTomeOfTheEye : UnlockData
{
  public UnlockGrimoireWrightsGreaterTomeOfTheEye()
  {
  }

  public override UNLOCK unlockType()
  {
    return UNLOCK.GRIMOIRE_WRIGHTS_GREATER_TOME_OF_THE_EYE;
  }

  public override SPRITE itemSprite()
  {
    return SPRITE.sprite_pickups_books_big_02;
  }

  protected override int _targetProgressValue()
  {
    return 50;
  }

  protected override int _currentProgressValue( DataSlot pData )
  {
    return pData.getNumberOfIdentifiedItems();
  }
}
