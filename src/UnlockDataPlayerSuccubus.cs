using UnityEngine;
/// <summary>
/// Defines the PLAYER_SUCCUBUS unlock with a target of 10000. Progress is the slot's float
/// damageTaken floored to an int, so 9999.7 reads as 9999.
/// </summary>
public class UnlockDataPlayerSuccubus : UnlockData
{
	public override UNLOCK unlockType ()	
	{
		return UNLOCK.PLAYER_SUCCUBUS;
	}


	public override SPRITE itemSprite ()
	{
		return SPRITE.sprite_item_aspectstone_succubus;
	}


	protected override int _targetProgressValue ()
	{
		return 10000;
	}

	protected override int _currentProgressValue (DataSlot pData)
	{
		return Mathf.FloorToInt(pData.damageTaken);
	}
}
