/// <summary>
/// Without an override, a criteria passes, so ungated content stays available.
/// </summary>
public class CriteriaBase 
{
    public CriteriaBase()
	{
		// EMPTY
	}

	// Returns true only if specified criteria conditions are met
	public virtual bool criteriaPassed()
	{ 
		return true; // override in child classes
	}
}
