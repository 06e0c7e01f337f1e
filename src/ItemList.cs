/// <summary>
/// A named pool of items that drop tables draw from (TABLE_WEIGHT_TYPE.ITEM_LIST). By default a
/// locked item in the list does not drop.
/// </summary>
public class ItemList
{
	private ITEM[] _items;

	public ItemList( params ITEM[] pItems )
	{
		_items = pItems;
	}

	public ITEM[] items { get { return _items; } }

	public virtual ITEM_LIST id()
	{
		return ITEM_LIST.NONE;
	}

	/// <summary>
	/// True lets the list's items drop even while their unlock is not met.
	/// </summary>
	public virtual bool forceDropLockedItems()
	{
		return false;
	}
}
