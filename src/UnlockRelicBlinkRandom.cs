/// <summary>
/// Keeps UnlockData's inherited unlock type, shows the Vembrax idol sprite, and measures boss kills
/// against a target of 50.
/// </summary>
public class UnlockRelicBlinkRandom : UnlockData
{
	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_relic_idol_vembrax;
	}


	protected override int _targetProgressValue ()
	{
		return 50;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.KILL_COUNT_BOSS );
	}
}
