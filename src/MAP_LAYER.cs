/// <summary>
/// Map layers in declaration order, from SUB_FLOOR at zero to NONE last.
/// </summary>
public enum MAP_LAYER
{
    SUB_FLOOR, BACKGROUND, MIDGROUND, DECAL, FOREGROUND, COLLISION, CUSTOMZ, NONE
}
