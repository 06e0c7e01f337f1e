/// <summary>
/// Passes only when the player's slotData reports UNLOCK.BRANCH_DUNGEONS as unlocked.
/// </summary>
public class CriteriaBranchDungeon : CriteriaBase 
{
    public CriteriaBranchDungeon()
	{
		// EMPTY
	}

	public override bool criteriaPassed()
	{
        return ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.BRANCH_DUNGEONS) == true;
	}
}
