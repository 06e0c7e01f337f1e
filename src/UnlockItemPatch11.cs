/// <summary>
/// Defines the ITEMS_PATCH_1_1 unlock, drawn with the brain-from-afar organ sprite, with the slot's
/// WORLD3 visit count as the current value and 1 as the target.
/// </summary>
public class UnlockItemPatch11 : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ITEMS_PATCH_1_1;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_brainfromafar;
	}


	protected override int _targetProgressValue ()
	{
		return 1;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getWorldVisits(WORLD_DEF.WORLD3);
	}
}
