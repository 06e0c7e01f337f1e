/// <summary>
/// Defines the ITEMS_STARCHILD_EYES unlock, drawn with organ sprite 28, with the slot's WORLD6
/// visit count as the current value and 3 as the target.
/// </summary>
public class UnlockItemStarChildEyes : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ITEMS_STARCHILD_EYES;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_28;
	}

	protected override int _targetProgressValue ()
	{
		return 3;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getWorldVisits( WORLD_DEF.WORLD6 );
	}
}
