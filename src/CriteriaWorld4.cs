/// <summary>
/// Passes only when the player's slotData reports UNLOCK.WORLD_4 as unlocked.
/// </summary>
public class CriteriaWorld4 : CriteriaBase 
{
    public CriteriaWorld4()
	{
		// EMPTY
	}

	public override bool criteriaPassed()
	{
        return ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.WORLD_4) == true;
	}
}
