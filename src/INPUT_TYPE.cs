/// <summary>
/// Input actions; NONE comes first, so it is the default zero. The other members are grouped as
/// mouse, debug and scroll inputs, then UI navigation and tabs, then player movement, aiming,
/// items, interaction, firing, ability and dodge actions.
/// </summary>
public enum INPUT_TYPE
{
    NONE,

    MOUSE,
    MOUSER,
    DEBUG_TOGGLE,
    MOUSE_SCROLL_UP,
    MOUSE_SCROLL_DOWN,

    UI_LEFT,
    UI_RIGHT,
    UI_UP,
    UI_DOWN,
    PLAYER_UI_TAB,
    PLAYER_UI_CONFIRM,
    PLAYER_UI_DENY,
    PLAYER_UI_MENU,
    PLAYER_UP,
    PLAYER_DOWN,
    PLAYER_LEFT,
    PLAYER_RIGHT,
    PLAYER_AIM_UP,
    PLAYER_AIM_DOWN,
    PLAYER_AIM_RIGHT,
    PLAYER_AIM_LEFT,
    PLAYER_RELIC,
    PLAYER_POTION,
    PLAYER_INVENTORY,
    PLAYER_INTERACT,
    PLAYER_HOLD_FIRE,
    PLAYER_ABILITY,
    PLAYER_STOP_MOVING,
    PLAYER_ACTIVE_DODGE,
    PLAYER_ACTIVE_DODGE_MOUSE
}
