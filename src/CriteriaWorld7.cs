/// <summary>
/// Passes only when the player's slotData reports UNLOCK.WORLD_7 as unlocked.
/// </summary>
public class CriteriaWorld7 : CriteriaBase 
{
    public CriteriaWorld7()
	{
		// EMPTY
	}

	public override bool criteriaPassed()
	{
        return ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.WORLD_7) == true;
	}
}
