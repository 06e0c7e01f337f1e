/// <summary>
/// Initialization steps with explicit values from zero to ten, listed in ascending order.
/// </summary>
internal enum INIT_STATE
{
    WAIT_TRANSITION = 0,
    ALLOCATE = 1,
    GENERATE_WORLD = 2,
    LAY_TILES = 3,
    EXTRA_INIT = 4,
    ENTITY_INIT = 5,
    BUILD_QUADS = 6,
    PASS_REFERENCES = 7,

    FILL_CACHES = 8,

    FINAL = 9,
    COMPLETE = 10
}
