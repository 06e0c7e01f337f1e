/// <summary>
/// One HUD message waiting in ConstantsUI's queue: a localization id with its values, and the
/// item or sprite shown beside it (NONE for none).
/// </summary>
public class HudMessage
{
	private string _id;
	private ITEM _item;
	private SPRITE _sprite;
	private object[] _values;

	public HudMessage(string pId, ITEM pItem, SPRITE pSprite, object[] pValues)
	{
		_id = pId;
		_item = pItem;
		_sprite = pSprite;
		_values = pValues;
	}

	public string id { get { return _id; } }
	public ITEM item { get { return _item; } }
	public SPRITE sprite { get { return _sprite; } }
	public object[] values { get { return _values; } }
}
