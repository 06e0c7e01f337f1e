/// <summary>
/// Defines the ORGAN_GUTS_VIRULENT_PLAGUE unlock, drawn with the toxic-gut organ sprite, with the
/// slot's DESECRATION_WIN_MAX progress as the current value and 1 as the target.
/// </summary>
public class UnlockGutsVirulentPlague : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.ORGAN_GUTS_VIRULENT_PLAGUE;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_pickups_organ_toxicgut;
	}


	protected override int _targetProgressValue ()
	{
		return 1;
	}


	protected override int _currentProgressValue (DataSlot pData)
	{
		return pData.getProgress( SAVE_PROGRESS.DESECRATION_WIN_MAX );
	}
}
