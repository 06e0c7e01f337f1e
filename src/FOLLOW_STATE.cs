/// <summary>
/// Two follow states: HIDDEN is zero, so it is the default, and IDLE is one.
/// </summary>
public enum FOLLOW_STATE
{
    HIDDEN,
    IDLE
}
