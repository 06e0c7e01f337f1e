/// <summary>
/// Passes only when the player's slotData reports UNLOCK.WORLD_5 as unlocked.
/// </summary>
public class CriteriaWorld5 : CriteriaBase 
{
    public CriteriaWorld5()
	{
		// EMPTY
	}

	public override bool criteriaPassed()
	{
        return ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.WORLD_5) == true;
	}
}
