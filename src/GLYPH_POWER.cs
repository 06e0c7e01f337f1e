/// <summary>
/// Two glyph power levels: SMALL, the default zero, and EXPLODE.
/// </summary>
public enum GLYPH_POWER
{
    SMALL, EXPLODE
}
