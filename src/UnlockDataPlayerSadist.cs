/// <summary>
/// Keeps UnlockData's inherited unlock type and target, shows the scar sprite, and always reports
/// zero progress.
/// </summary>
public class UnlockDataPlayerSadist : UnlockData
{
	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_scar;
	}

	protected override int _currentProgressValue (DataSlot pData)
	{
		return 0;
	}
}
