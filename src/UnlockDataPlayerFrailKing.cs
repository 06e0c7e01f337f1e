/// <summary>
/// Defines the PLAYER_SKELETON_KING unlock, drawn with the frail-king aspect-stone sprite, with the
/// slot's DESECRATION_WIN_MAX progress as the current value and 3 as the target.
/// </summary>
public class UnlockDataPlayerFrailKing : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_SKELETON_KING;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_king_frail;
	}


	protected override int _targetProgressValue ()
	{
		return 3;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX );
	}
}
