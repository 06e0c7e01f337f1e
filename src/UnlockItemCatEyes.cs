/// <summary>
/// Defines the ITEMS_CAT_EYES unlock, drawn with organ sprite 23, with the slot's WORLD1 visit
/// count as the current value and 6 as the target.
/// </summary>
public class UnlockItemCatEyes : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ITEMS_CAT_EYES;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_23;
	}


	protected override int _targetProgressValue ()
	{
		return 6;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getWorldVisits(WORLD_DEF.WORLD1);
	}
}
