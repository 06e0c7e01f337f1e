/*
 * Shows the item catalogue as a ScreenList of ITEM. It supplies which items appear, reads each
 * one's unlock and "new" state from the save slot, and provides the detail panel's text and icon.
 * Construction opens an overlay zone that dispose releases, and building the list also checks for
 * the all-items unlock.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenItems : ScreenList<ITEM>
{
  private const string _ZONE = "items_zone";
  private bool _debugShowAll;

  public ScreenItems(SCREEN pId) : base(pId)
  {
    Analytics.instance.logEvent(ANALYTICS_CATEGORY.LIBRARY_ITEM_LAUNCH, ANALYTICS_ACTION.ItemScreen, string.Empty);
    OverlayParams defaultParams = OverlayManager.instance.getDefaultParams();
    // The zone is started from the default overlay params before the extra param set is layered on
    // it. dispose releases the same zone name.
    OverlayManager.instance.startZone(ScreenItems._ZONE, defaultParams, false);
    OverlayManager.instance.addParams(new OverlayParams(-999f, 2f, 5f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, 0.2f, -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f), ScreenItems._ZONE, true);
  }

  public override void dispose()
  {
    OverlayManager.instance.releaseZone(ScreenItems._ZONE);
    this._doPulse(0.5f);
    base.dispose();
  }

  protected override void _buildScreen()
  {
    this._debugShowAll = false;
    // Every ITEM value except those in NON_TRACKED_ITEMS becomes a list row, in enum order. Each
    // value is checked against the whole exclusion array.
    ITEM[] enumList = WMUtils.getEnumList<ITEM>();
    ITEM[] nonTrackedItems = ConstantsItems.instance.NON_TRACKED_ITEMS;
    List<ITEM> trackedItems = new List<ITEM>();
    bool isNonTracked = false;
    for (int index1 = 0; index1 < enumList.Length; ++index1)
    {
      isNonTracked = false;
      for (int index2 = 0; index2 < nonTrackedItems.Length; ++index2)
      {
        if (enumList[index1] == nonTrackedItems[index2])
        {
          isNonTracked = true;
          break;
        }
      }
      if (!isNonTracked)
        trackedItems.Add(enumList[index1]);
    }
    this._buildList("items_title", trackedItems);
    // The base counts _numUnlocked while building the rows, so this check must follow _buildList.
    // With 140 or more unlocked items, each build sets the flag and tests the achievement.
    if (this._numUnlocked < 140)
      return;
    ConstantsPlayer.instance.gameData.setFlag(FLAG.UNLOCK_ALL_ITEMS, 1);
    AchievementManager.instance.testAchievementList(new ACHIEVEMENT[1]
    {
      ACHIEVEMENT.UNLOCK_ALL_ITEMS
    });
  }

  protected override FLOW _closeFlowEvent()
  {
    return FLOW.ITEMS_CLOSE;
  }

  protected override ASSET _detailIconAsset()
  {
    return ASSET.Items;
  }

  protected override int _detailTitleWrapWidth()
  {
    return 150;
  }

  protected override int _detailHeight()
  {
    return 280;
  }

  protected override float _detailY()
  {
    return 40f;
  }

  protected override bool _testItemUnlocked(ITEM pItem)
  {
    // An item counts as unlocked only when it is identified (or _debugShowAll is set) and the slot
    // has UNLOCK.FIRST_DEATH. Without that unlock, every row shows as locked.
    if (ConstantsPlayer.instance.slotData.getItemIdentified(pItem) || this._debugShowAll)
      return ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.FIRST_DEATH);
    return false;
  }

  protected override string _titlePreLocalized(ITEM pItem)
  {
    return SolterexCloud.instance.localization.getLocalizationString(ConstantsItems.instance.getItemDef(pItem).name());
  }

  protected override string _descDataPreLocalized(ITEM pItem)
  {
    return ConstantsItems.instance.getItemEffects(pItem, true);
  }

  protected override string _descTextPreLocalized(ITEM pItem)
  {
    return ConstantsItems.instance.getItemDescriptionText(pItem);
  }

  protected override string _descUnknownPreLocalized(ITEM pItem)
  {
    // Locked items get an empty description in the detail panel.
    return string.Empty;
  }

  protected override bool _isNew(ITEM pItem)
  {
    return ConstantsPlayer.instance.slotData.getItemIdentifiedNew(pItem);
  }

  protected override void _setIsNew(ITEM pItem, bool pNew)
  {
    // Only clearing is saved; a request to mark an item new is ignored.
    if (pNew)
      return;
    ConstantsPlayer.instance.slotData.setItemIdentifiedNew(pItem, false);
  }

  protected override void _showIcon(ITEM pItem)
  {
    ConstantsItems.instance.setItemIcon(pItem, this._detailIcon, 2f);
  }

  protected override void _hideIcon(ITEM pItem)
  {
    // Locked items show the ITEM.NONE icon instead of keeping the previous item's icon.
    ConstantsItems.instance.setItemIcon(ITEM.NONE, this._detailIcon, 2f);
  }
}
