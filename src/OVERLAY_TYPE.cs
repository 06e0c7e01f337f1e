/// <summary>
/// Overlay kinds: NONE at zero, then six named styles including RANDOM.
/// </summary>
public enum OVERLAY_TYPE
{
    NONE, RANDOM, RAY, SACRED_SYMBOLS, FRACTAL, SMOKE, METEOR
}
