/*
 * Lists every non-hidden bestiary entry through the ScreenList base and supplies the per-entry
 * hooks it calls: unlock test, title, kill tally, gated description text, new-flag handling and
 * icon display. An entry counts as unlocked once the current slot records at least one kill of its
 * enemy type. Higher kill counts reveal the two description paragraphs in turn. The constructor
 * opens an overlay zone that dispose releases, so the zone lasts as long as the screen. Building
 * the screen also sets a player flag and tests an achievement once the unlocked count reaches the
 * threshold.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ScreenBestiary:ScreenList<BestiaryData>
{
	private const string _ZONE = "bestiary_zone";

	//- debug
	private bool _debugShowAll;
	/// <summary>
	/// The two description switches bypass the kill thresholds for the first and second paragraph
	/// in _descTextPreLocalized; _buildScreen resets them, together with the show-all flag, to
	/// false.
	/// </summary>
	private bool _debugShowDesc1;
	private bool _debugShowDesc2;

	//--------------------------------------------------
	//- CONSTRUCT / DESTROY
	//--------------------------------------------------

	public ScreenBestiary(SCREEN pId) : base(pId)
	{
	//analytics
	Analytics.instance.logEvent(ANALYTICS_CATEGORY.LIBRARY_ITEM_LAUNCH, ANALYTICS_ACTION.BestiaryScreen, String.Empty);

	//overlay manager
	OverlayParams overlayParams = OverlayManager.instance.getDefaultParams();
	// The zone starts from the default overlay parameters, then the screen-specific parameters are
	// added to the same zone by name; dispose must release that same name.
	OverlayManager.instance.startZone(_ZONE, overlayParams, false);
	overlayParams = null;
	OverlayManager.instance.addParams(new OverlayParams( -999, 2, 5, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.2f, -999, String.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), _ZONE, true);

	}//scrren bestiary


	public override void dispose()
	{
	OverlayManager.instance.releaseZone(_ZONE);
	_doPulse(0.5f);
	base.dispose();

	}//--------------------------------------------------

	//--------------------------------------------------
	//- SETUP
	//--------------------------------------------------

	protected override void _buildScreen()
	{
	//debug
	this._debugShowAll = false;
	this._debugShowDesc1 = false;
	this._debugShowDesc2 = false;

	List<BestiaryData> bestiaryData = new List<BestiaryData>();

	Dictionary<ENEMY_TYPE, BestiaryData> bestiary = ConstantsGameplay.instance.bestiary;

	// Hidden entries are skipped here, so they never reach _buildList.
	foreach (BestiaryData data in bestiary.Values)
		{
		if (data.hidden) continue;

		bestiaryData.Add(data);

		}//each data point in bestiary

	_buildList("bestiary_title", bestiaryData);

	bestiaryData = null;
	bestiary = null;



	// Checked only after _buildList has run; it fires on every build that meets the threshold, not
	// just the first, so the flag is set and the achievement re-tested each time.
	if (this._numUnlocked>=70)
		{
		//set flag so the lobby music can kick off
		ConstantsPlayer.instance.gameData.setFlag(FLAG.UNLOCK_ALL_BESTIARY, 1);
		//test for specific achievements
		AchievementManager.instance.testAchievementList(new ACHIEVEMENT[]{ACHIEVEMENT.UNLOCK_ALL_BESTIARY});

		}//got them all

	}//-------------------------------------------------

	protected override FLOW _closeFlowEvent()
	{
	return FLOW.BESTIARY_CLOSE;
	}

	protected override ASSET _detailIconAsset() {return(ASSET.Bestiary);
	}

	protected override int _detailTitleWrapWidth() { return 150; }

	protected override int _detailHeight() { return 220; }

	protected override float _detailY() { return 90f; }

	protected override bool _testItemUnlocked(BestiaryData pItem)
	{
	// Unlock depends only on the current slot's kill count: one kill of the type is enough, and
	// zero keeps it locked unless the debug show-all flag is on.
	bool hasKill = ConstantsPlayer.instance.slotData.getEnemyKillCount(pItem.type)>0;

	return hasKill || _debugShowAll;

	}//-------------------------------------------------

	protected override string _titlePreLocalized(BestiaryData pItem)
	{
	// Names come from the "beast_name_<type>" key; without localization data the raw enum name is
	// shown behind a "** " marker.
	string key = "beast_name_" + pItem.type.ToString();
	if (SolterexCloud.instance.localization.hasLocalizationData(key)) return SolterexCloud.instance.localization.getLocalizationString(key);

	return "** " + pItem.type.ToString();

	}//-------------------------------------------------

	protected override string _descDataPreLocalized(BestiaryData pItem)
	{
	int kills = ConstantsPlayer.instance.slotData.getEnemyKillCount(pItem.type);
	int elites =  ConstantsPlayer.instance.slotData.getEnemyEliteKillCount(pItem.type);

	// The count fills the placeholder in the localized "bestiary_kills" format, which follows a
	// fixed prefix; the elite line is appended on a new line only for types that can be elite.
	string desc = String.Format("^C00CCFFFF"+SolterexCloud.instance.localization.getLocalizationString("bestiary_kills"), kills);
	if (pItem.canBeElite) desc += "\n" + String.Format(SolterexCloud.instance.localization.getLocalizationString("bestiary_elites"), elites);


	return desc;

	}//-------------------------------------------------

	protected override string _descTextPreLocalized(BestiaryData pItem)
	{
	int kills = ConstantsPlayer.instance.slotData.getEnemyKillCount(pItem.type);
	string desc = String.Empty;

	// A first threshold of -1 or less disables gating; otherwise fewer kills replaces the whole
	// text with the redacted string, e.g. threshold 5 with 3 kills shows only "bestiary_redacted".
	if (pItem.killDetailThreshold1>-1 && kills<pItem.killDetailThreshold1 && !this._debugShowDesc1)
		{
		desc += SolterexCloud.instance.localization.getLocalizationString("bestiary_redacted");

		}//not enough kills
	else
		{
		string key = "beast_desc_1_" + pItem.type.ToString();
		if (SolterexCloud.instance.localization.hasLocalizationData(key))
			{
			desc += SolterexCloud.instance.localization.getLocalizationString(key);

			}//ok
		else
			{
			// A missing key yields a visible marker naming the type instead of failing.
			desc+="*** MISSING DESC 1 FOR " + pItem.type.ToString();

			}//missing desc

		// The blank line always separates paragraph one from what follows, either paragraph two or
		// the redacted string.
		desc += "\n\n";

		// Paragraph two shows when its threshold is negative or has been reached; e.g. thresholds
		// 1 and 10 with 4 kills give paragraph one, a blank line, then the redacted string.
		if (pItem.killDetailThreshold2<0 || kills>=pItem.killDetailThreshold2 || this._debugShowDesc2)
			{
			key = "beast_desc_2_" + pItem.type.ToString();
			if (SolterexCloud.instance.localization.hasLocalizationData(key))
				{
				desc += SolterexCloud.instance.localization.getLocalizationString(key);

				}//ok
			else
				{
				desc+="*** MISSING DESC 2 FOR " + pItem.type.ToString();

				}//missing desc

			}//not enough kills
		  else
		  	{
		  	desc += SolterexCloud.instance.localization.getLocalizationString("bestiary_redacted");

		  	}//no desc

		}//have enough kills


	return desc;

	}//-------------------------------------------------

	protected override string _descUnknownPreLocalized(BestiaryData pItem)
	{
	return String.Empty;

	}//-------------------------------------------------

	protected override bool _isNew(BestiaryData pItem)
	{
	return ConstantsPlayer.instance.slotData.getEnemyNew(pItem.type);

	}//-------------------------------------------------

	protected override void _setIsNew(BestiaryData pItem, bool pNew)
	{
	// Only clearing is written to the slot; a call with true leaves the stored flag unchanged.
	if (pNew==false)
		{
		ConstantsPlayer.instance.slotData.setEnemyNew(pItem.type, false);

		}//clear flag

	}//-------------------------------------------------

	protected override void _showIcon(BestiaryData pItem)
	{
	// Entries without an animation hide the icon by zeroing alpha instead of showing a still
	// image.
	if (pItem.anim!=ANIM.NONE)
		{
		this._detailIcon.scale = pItem.scale;
		this._detailIcon.animate(pItem.anim);
		this._detailIcon.alpha = 1;
		this._detailIcon.setColor(1,1,1,1);

		}//only show animated enemies
	  else
		{
		this._detailIcon.alpha = 0;

		}//not an animated icon

	}//--------------------------------------

	protected override void _hideIcon(BestiaryData pItem)
	{
	if (pItem.anim!=ANIM.NONE)
		{
		this._detailIcon.scale = pItem.scale;
		this._detailIcon.animate(pItem.anim);
		this._detailIcon.alpha = 1;
		// Same animation and scale as _showIcon but tinted black, so a locked enemy appears as a
		// silhouette.
		this._detailIcon.setColor(0,0,0,1);

		}//only show animated enemies
	  else
		{
		this._detailIcon.alpha = 0;

		}//not an animated icon

	}//--------------------------------------

}//class ScreenBestiary
