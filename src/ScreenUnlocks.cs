/*
 * Shows a list screen of unlock entries taken from the player's slot data, with localized names,
 * descriptions and hints, falling back to marker text when a key is missing. For the whole life of
 * the screen it holds an overlay zone, which is opened with default params and one added param set
 * in the constructor and released in dispose. Locked entries show their sprite tinted black. Hints
 * appear only after FIRST_DEATH is unlocked, and entries with tracking data wrap their hint in a
 * progress line.
 */
using UnityEngine;

public class ScreenUnlocks : ScreenList<UnlockData>
{
	#region Attributes

	private const	string	_ZONE = "unlock_zone";

	private bool	_debugShowHints;
	private bool	_debugShowAll;

	#endregion

	#region Public Interface

	public ScreenUnlocks(SCREEN pId) : base(pId)
	{
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.LIBRARY_ITEM_LAUNCH, ANALYTICS_ACTION.UnlockScreen, string.Empty);

		OverlayManager.instance.startZone(_ZONE, OverlayManager.instance.getDefaultParams());
		OverlayManager.instance.addParams(new OverlayParams(-999, 2, 5, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999,
			TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.2f, -999,
			string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999,
			PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), _ZONE, true);
	}
	public override void dispose()
	{
		OverlayManager.instance.releaseZone(_ZONE);
		_doPulse(0.5f);
		base.dispose();
	}

	#region ScreenList Overrides

	protected override void _buildScreen()
	{
		// Both debug flags are reset on every build. With both false, an entry counts as unlocked
		// only when testUnlocked passes.
		_debugShowAll = false;
		_debugShowHints = false;
		_buildList("unlocks_title", ConstantsPlayer.instance.slotData.getUnlockList());
	}
	protected override FLOW _closeFlowEvent()
	{
		return FLOW.UNLOCKS_CLOSE;
	}
	#region LIST OVERRIDES

	protected override ASSET _detailIconAsset()
	{
		return ASSET.BasicSprite;
	}

	protected override int _detailTitleWrapWidth()
	{
		return 150;
	}

	protected override bool _testItemUnlocked(UnlockData pItem)
	{
		// When hints are being shown, every entry reads as locked. Otherwise show-all forces every
		// entry to read as unlocked.
		return !_debugShowHints && (pItem.testUnlocked(ConstantsPlayer.instance.slotData) || _debugShowAll);
	}
	protected override string _titlePreLocalized(UnlockData pItem)
	{
		string key = "unlock_name_" + pItem.unlockType();
		if (SolterexCloud.instance.localization.hasLocalizationData(key))
		{
			return SolterexCloud.instance.localization.getLocalizationString(key);
		}
		// With no localized name, the raw unlock type is shown behind a "** " marker.
		return "** " + pItem.unlockType();
	}
	protected override string _descTextPreLocalized(UnlockData pItem)
	{
		string	output = "*** NO UNLOCK DATA IN LOCALIZAION ***";

		string key = "unlock_desc_" + pItem.unlockType();
		if (SolterexCloud.instance.localization.hasLocalizationData(key))
		{
			output = SolterexCloud.instance.localization.getLocalizationString(key);
			// The hint is appended after a blank line. Before the first death the hint is empty,
			// so only the prefix is added.
			output += "\n\n^C666666FF" + _descUnknownPreLocalized(pItem);
		}
		return output;
	}
	protected override string _descUnknownPreLocalized(UnlockData pItem)
	{
		if (!ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.FIRST_DEATH))
		{
			return string.Empty;
		}
		string key = "unlock_hint_" + pItem.unlockType();
		if (SolterexCloud.instance.localization.hasLocalizationData(key))
		{
			object[] args = pItem.localizedData(ConstantsPlayer.instance.slotData);
			string output = SolterexCloud.instance.localization.getLocalizationString(key);
			// When the first argument is above 1, the hint is formatted with the args and stored
			// in slot 2, and then the tracking template is formatted with the same array. This
			// relies on args[0] being a boxed int and on the array having at least three slots.
			if (args != null && (int)args[0] > 1)
			{
				args[2] = string.Format(output, args);
				output = string.Format(SolterexCloud.instance.localization.getLocalizationString("unlock_hint_tracking"), args);
				args = null;
			}
			return output;
		}
		Debug.Log("Missing data for: " + key);
		return "*** NO UNLOCK HINT DATA IN LOCALIZAION ***";
	}
	protected override bool _isNew(UnlockData pItem)
	{
		return pItem.flagNew;
	}
	protected override void _setIsNew(UnlockData pItem, bool pNew)
	{
		pItem.flagNew = pNew;
	}
	protected override void _showIcon(UnlockData pItem)
	{
		_detailIcon.setSprite(pItem.itemSprite());
		_detailIcon.scale = 2;
		_detailIcon.setColor(1, 1, 1, 1);
	}
	protected override void _hideIcon(UnlockData pItem)
	{
		// This uses the same sprite and scale as _showIcon but a black tint, so locked items
		// appear as silhouettes.
		_detailIcon.setSprite(pItem.itemSprite());
		_detailIcon.scale = 2;
		_detailIcon.setColor(0, 0, 0, 1);
	}

	#endregion

	#endregion

	#endregion
}
