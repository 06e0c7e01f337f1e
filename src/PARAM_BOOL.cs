/// <summary>
/// Three-way flag; TRUE is zero, so default(PARAM_BOOL) is TRUE, not IGNORE.
/// </summary>
public enum PARAM_BOOL
{
    TRUE, FALSE, IGNORE
}
