/*
 * Shows a modal stats panel for the player type stored in a cloud int, reading that type's
 * end-game stats from the current slot. It builds two parallel lists, localization keys for labels
 * and formatted values, and renders each as one multi-line text block side by side inside a
 * nine-slice tray sized by the label count. A dimming backdrop and the tray tween in on open and
 * out on close. The done button or deny input dispatches the close flow event, but only while the
 * screen is open and on top.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScreenCharInfo:ScreenBase
{
	//- tween overlay
	private Element _back;
	private NineSliceBase _tray;

	//--------------------------------------------------
	//- CONSTRUCT / DESTROY
	//--------------------------------------------------
	public ScreenCharInfo(SCREEN pId) : base(pId)
	{
	}

	public override void dispose()
	{
	this._tray = null;
	_back = null;
	base.dispose();

	}//---------------------------------------------

	//--------------------------------------------------
	//- SETUP
	//--------------------------------------------------
	protected override void _buildScreen()
	{
	//add back
	this._back = this.addElement(new Element(ASSET.NONE, SPRITE.black_square, String.Empty, 0,0, 5,0,0,0, 1, ConstantsApp.STAGE_CENTER_X*2.5f,ConstantsApp.STAGE_CENTER_Y*2.5f,0));
	this._back.alpha = 0;
	this._back.render();

	//get player data
	PLAYER_TYPE type = (PLAYER_TYPE)SolterexCloud.instance.getInt(CLOUD.INT_PLAYER_INFO_TYPE);
	DataPlayer playerData = ConstantsPlayer.instance.slotData.getPlayerEndGameStats(type);

	// Labels and values must keep the same length and order, since the two text blocks line up
	// only by line position.
	List<string> labels = new List<string>();
	labels.Add("char_info_time_played");
	labels.Add("char_info_max_score");
	labels.Add("char_info_max_floor");
	labels.Add("char_info_total_floors");
	labels.Add("char_info_d0_win");
	labels.Add("char_info_max_desecration");
	labels.Add("char_info_d1_win");
	labels.Add("char_info_d2_win");
	labels.Add("char_info_d3_win");
	labels.Add("char_info_max_insanity");

	//get time played
	List<string> values;
	// Without recorded stats every value is zero; the maximum-desecration entry is still a ratio
	// over 3, matching the played branch.
	if (playerData==null)
		{
		values = new List<string>();
		values.Add(WMUtils.timeString(0));
		values.Add(WMUtils.cultureString(0));
		values.Add(WMUtils.cultureString(0));
		values.Add(WMUtils.cultureString(0));
		values.Add(WMUtils.ratioToValue(0,0));
		values.Add(WMUtils.ratioToValue(0,3));
		values.Add(WMUtils.ratioToValue(0,0));
		values.Add(WMUtils.ratioToValue(0,0));
		values.Add(WMUtils.ratioToValue(0,0));
		values.Add(WMUtils.cultureString(0));

		}//un-played
	  else
	  	{
		values = new List<string>();
		values.Add(WMUtils.timeString(playerData.timePlayed));
		values.Add(WMUtils.cultureString(playerData.maxScore));
		values.Add(WMUtils.cultureString(playerData.maxFloor));
		values.Add(WMUtils.cultureString(playerData.totalFloorsPassed));
		values.Add(WMUtils.ratioToValue(playerData.getWinsAtDesecration(0), playerData.getRunsAtDesecration(0)));
		values.Add(WMUtils.ratioToValue(playerData.maxDesecration,3));
		values.Add(WMUtils.ratioToValue(playerData.getWinsAtDesecration(1), playerData.getRunsAtDesecration(1)));
		values.Add(WMUtils.ratioToValue(playerData.getWinsAtDesecration(2), playerData.getRunsAtDesecration(2)));
		values.Add(WMUtils.ratioToValue(playerData.getWinsAtDesecration(3), playerData.getRunsAtDesecration(3)));
		values.Add(WMUtils.cultureString(playerData.maxInsanityFloor));

		}//have played

	//build tray
	this._tray = this.addElement(new NineSliceLarge(200,labels.Count*10+70) );

	//add header
	NineSliceSmall header = this._tray.addElement(new NineSliceSmall(150, 0,0, -this._tray.height*0.5f-25, -3));

	//add name
	ConstantsUI.addGameText(header, "player_name_" + type.ToString(), TextAnchor.MiddleCenter);

	//done button
	ButtonPrimitive button = ConstantsUI.buildNineSliceButton(this._tray, this._tween, "misc_done", this._onButtonDoneClick, 0,this._tray.height*0.5f-10);
	// Registering the done button as a cursor button lets confirm input click it through
	// _clickCurrentCursorButton.
	this._addCursorButton(button, false, -65,0,0);


	//declare positioning
	float yOff; float xPos;

	//pad left
	yOff = 45;
	// Both columns share the second offset derived from tray height (-75 for ten labels); the
	// right column's first offset is 3 more than the left's, 48 against 45.
	xPos = -this._tray.height*0.5f+10;
	this._tray.addElement(new TextLocalized("misc_long", TextAnchor.UpperRight, 0, 0, 0, yOff, xPos, -5, 0,0,0, 0.25f, 0,0,0, this._buildStringLoc(labels)));

	//pad right
	yOff = 45 + 3;
	xPos = -this._tray.height*0.5f+10;
	this._tray.addElement(new TextLocalized("misc_long", TextAnchor.UpperLeft, 0, 0, 0, yOff, xPos, -5, 0,0,0, 0.25f, 0,0,0, this._buildString(values)));

	//clean up
	labels = null;
	values = null;
	playerData = null;

	}//---------------------------------------------

	private string _buildStringLoc(List<string> pString)
	{
	string s = String.Empty;

	// Each key is localized and followed by a newline, so the result ends with a trailing newline
	// and an empty list gives an empty string.
	for (int i=0; i<pString.Count; i++) {s += SolterexCloud.instance.localization.getLocalizationString(pString[i]) + "\n";}

	return s;

	}//-------------------------------------------

	private string _buildString(List<string> pString)
	{
	string s = String.Empty;

	for (int i=0; i<pString.Count; i++) s += pString[i] + "\n";

	return s;

	}//-------------------------------------------

	//--------------------------------------------------
	//- STATE FUNCTIONS
	//--------------------------------------------------

	protected override void _openScreen()
	{
	//back
	this._tween.tween(this._back, 0.2f, new Dictionary<string, float>{{"alpha", 0.5f}});

	//do entrance tween
	WMTweenUtils.easeBounceIn(this._tray, this._tween, true).onComplete( this._onOpenComplete );

	}//---------------------------------------------

	protected override void _closeScreen()
	{
	//back
	this._tween.tween(this._back, 0.3f, new Dictionary<string, float>{{"alpha", 0f}});

	//do exit tween
	WMTweenUtils.easeBounceOut(this._tray, this._tween, false).onComplete( this._onCloseComplete );


	}//---------------------------------------------

	//====================================================
	//  EVENTS
	//====================================================
	protected void _onButtonDoneClick(WMEvent pEvent)
	{
	// Clicks are dropped unless this screen is on top and open.
	if (this._isOnTop==false || this._state!=SCREEN_STATE.OPEN) return;

	//test screen state
	switch (this._state)
		{
		case SCREEN_STATE.OPEN:
			ConstantsApp.dispatchFlowEvent(FLOW.CHAR_INFO_CLOSE);

			break;

		}//switch

	}//------------------------------------------

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
	// Confirm goes through the cursor button, which is the done button, while deny dispatches the
	// same close event directly.
	if (this._isOnTop==false || this._state!=SCREEN_STATE.OPEN)	return;

	switch (pPhase)
		{
		case INPUT_PHASE.UP:
			switch(pInput)
				{
				case INPUT_TYPE.PLAYER_UI_CONFIRM:
					this._clickCurrentCursorButton();
					break;

				case INPUT_TYPE.PLAYER_UI_DENY:
					ConstantsApp.dispatchFlowEvent(FLOW.CHAR_INFO_CLOSE);
					break;

				}//switch input

			break;

		}//switch phase

	}//------------------------------------------

}//class ScreenCharInfo
