/// <summary>
/// Follow modes; NONE comes first, so it is the enum's default zero.
/// </summary>
public enum FOLLOW_TYPE
{
    NONE,
    ORBIT,
    TRAIL,
    HOVER
}
