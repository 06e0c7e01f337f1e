/*
 * Holds the items in one equipment slot. A single slot keeps at most one item: adding removes the
 * current one first and, if asked, passes it to spawnItem.
 */
using System.Collections.Generic;

public class EquipSlot
{
    private List<ITEM> _list;
    private bool _single;

    public EquipSlot(bool pSingle)
    {
        _list = new List<ITEM>();
        _single = pSingle;
    }

    public void dispose()
    {
        _list = null;
    }

    public List<ITEM> list
    {
        get
        {
            return _list;
        }
    }

    public void addItem(ITEM pItem, bool pSpawnExtra)
    {
        if (_single && _list.Count > 0)
        {
            if (pSpawnExtra)
            {
                // A NONE entry is removed without being spawned.
                if (_list[0] != ITEM.NONE)
                {
                    ConstantsEvent.instance.spawnItem(_list[0], 0f, 0f);
                }
            }

            _list.RemoveAt(0);
        }

        _list.Add(pItem);
    }

    public void clear()
    {
        _list.Clear();
    }
}
