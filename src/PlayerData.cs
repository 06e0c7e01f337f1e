/// <summary>
/// Holds a player type, its base item and its end cutscene, set once in the constructor and exposed
/// only through getters.
/// </summary>
public class PlayerData
{
    private PLAYER_TYPE _type;
    private ITEM _baseItem;
    private CUTSCENE_ID _endCutscene;

    public PlayerData(PLAYER_TYPE pType, ITEM pBaseItem, CUTSCENE_ID pEndCutscene)
    {
        _type = pType;
        _baseItem = pBaseItem;
        _endCutscene = pEndCutscene;
    }

    public PLAYER_TYPE type
    {
        get
        {
            return _type;
        }
    }

    public ITEM baseItem
    {
        get
        {
            return _baseItem;
        }
    }

    public CUTSCENE_ID endCutscene
    {
        get
        {
            return _endCutscene;
        }
    }
}
