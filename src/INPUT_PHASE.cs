/// <summary>
/// Input phases; DOWN comes first, so it is the default zero value.
/// </summary>
public enum INPUT_PHASE
{
    DOWN,
    UP,
    MOVE
}
