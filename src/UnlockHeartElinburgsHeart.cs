/// <summary>
/// Defines the ORGAN_HEART_ELINBURGS_HEART unlock, drawn with the Elinburg-heart sprite, with the
/// slot's DESECRATION_WIN_MAX progress as the current value and 3 as the target.
/// </summary>
public class UnlockHeartElinburgsHeart : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_HEART_ELINBURGS_HEART;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_elinbergheart;
	}


	protected override int _targetProgressValue ()
	{
		return 3;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.DESECRATION_WIN_MAX );
	}
}
