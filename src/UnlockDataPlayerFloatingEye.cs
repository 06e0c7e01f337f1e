/// <summary>
/// Defines the PLAYER_EYE unlock, drawn with the floating-eye aspect-stone sprite, with the slot's
/// WINS progress as the current value and 1 as the target.
/// </summary>
public class UnlockDataPlayerFloatingEye : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_EYE;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_eye_floating;
	}


	protected override int _targetProgressValue ()
	{
		return 1;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.WINS);
	}
}
