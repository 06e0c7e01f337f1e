/*
 * Plays a timed intro sequence driven by a state machine: a short input-blocked wait, a thunder
 * sound alongside a bump video, then a banner image, after which a close flow event is dispatched.
 * update counts the shared _timer down and advances the state on timeout or when the video stops.
 * Releasing confirm, deny or the mouse skips ahead from the thunder state or closes from the
 * banner state. The _closing flag makes the close event go out once and freezes further state
 * changes. An overlay zone opened in the constructor is released in dispose.
 */
using UnityEngine;
using System;

public class ScreenBump:ScreenBase
{
	/// <summary>
	/// The constructor never sets _bumpState, so it starts at its default first member,
	/// WM_PRE_SOUND, with _buildScreen arming the timer to _THUNDER_TIME.
	/// </summary>
	private enum BUMP_STATE
		{
		WM_PRE_SOUND,
		WM,
		UNITY,
		LANMENIX
		}

	//--------------------------------------------------
	//- CONSTANTS
	//--------------------------------------------------

	private const float _THUNDER_TIME = 0.5f;	//thunder for at least half a second before taking input

	private const string _ZONE = "screen_bump";


	//display elements
	private Element _tray;
	private MovieElement _movie;
	private Element _image;
	private bool _closing;

	//timeing controls
	private float _timer;

	//state
	private BUMP_STATE _bumpState;

	//--------------------------------------------------
	//- CONSTRUCT / DESTROY
	//--------------------------------------------------
	public ScreenBump(SCREEN pId) : base(pId)
	{
	//basic setup
	this._closing = false;

	//block inputs
	OverlayManager.instance.startZone(_ZONE, OverlayManager.instance.getDefaultParams(), false);
	// Parameters are added to the zone just started under the same name; dispose releases it by
	// that name.
	OverlayManager.instance.addParams(new OverlayParams( -999, 2, 3, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.25f, -999, String.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), _ZONE, true);

	}

	public override void dispose()
	{
	OverlayManager.instance.releaseZone(_ZONE);
	base.dispose();

	//null vars
	this._tray = null;
	this._movie = null;

	}//---------------------------------------------

	//--------------------------------------------------
	//- SETUP
	//--------------------------------------------------

	protected override void _buildScreen()
	{
	this._tray = this.addElement(new Element(ASSET.NONE, SPRITE.NONE, "BumpTray", 0,0, 0,0,0, 0));
	this._image = this._tray.addElement(new Element(ASSET.BasicSprite, SPRITE.NONE, "Logos", 0,0, 0,0,0, 0));
	// The thunder state polls this movie's isPlaying to end early, and the banner state marks it
	// for deletion.
	this._movie = this._tray.addElement(new MovieElement(ASSET.BumpVideo, true)); //clears alpha after complete
	this._timer = _THUNDER_TIME;
	}//---------------------------------------------

	private void _setBumpState(BUMP_STATE pState)
	{
	this._bumpState = pState;

	// Every state after the first resets _timer to 3 seconds, so each shown stage lasts at most
	// that long unless input skips it.
	switch (this._bumpState)
		{
		case BUMP_STATE.WM_PRE_SOUND:
			break;

		case BUMP_STATE.WM:
			//audio
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_thunder1,0.25f, true, false, false);
			this._timer = 3f;
 			break;

		case BUMP_STATE.UNITY:
			this._timer = 3f;
			this._doPulse(0.2f);
			this._image.setSprite(SPRITE.madewithunity_logo_white_rgb);
			break;

		case BUMP_STATE.LANMENIX:
			// Entering the banner state flags the movie for deletion and swaps the logo sprite, so
			// the image takes over from the video.
			this._movie.doDelete = true;
			this._timer = 3f;
			this._doPulse(0.2f);
			this._image.setSprite(SPRITE.CALBELOR_banner_border);
			break;
		}//switch

	}//---------------------------------------------

	//====================================================
	//  EVENTS
	//====================================================
	protected override void _addEventListeners()
	{
	//base
	base._addEventListeners();

	}//----------------------------------------------

	protected override void _removeEventListeners()
	{
	base._removeEventListeners();

	}//----------------------------------------------

	protected override void _onViewportResize()
	{
	}//------------------------------------------

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
	// Input counts only once the screen is open and only on release, so holding a button does
	// nothing until it is let go.
	if (this._state!=SCREEN_STATE.OPEN) return;

	switch (pPhase)
		{
		case INPUT_PHASE.UP:
			switch(pInput)
				{
				case INPUT_TYPE.PLAYER_UI_CONFIRM:
				case INPUT_TYPE.PLAYER_UI_DENY:
				case INPUT_TYPE.MOUSE:
					this._onInput();
					break;

				}//switch input

			break;

		}//switch phase

	}//------------------------------------------

	private void _onInput()
	{
	// WM_PRE_SOUND has no case here, which is what holds off input for the first _THUNDER_TIME
	// seconds.
	switch(this._bumpState)
		{
		case BUMP_STATE.WM:
			this._onThunderComplete();
			break;

		case BUMP_STATE.UNITY:
			this._onCloseScreen();
			break;

		case BUMP_STATE.LANMENIX:
			this._onCloseScreen();
			break;

		}//switch

	}//-------------------------------------------

	public override void update(float dt)
	{
	base.update(dt);

	// Once closing, no state advances, so the banner stays while the flow event is handled.
	if (this._closing) return;

	switch(this._bumpState)
		{
		case BUMP_STATE.WM_PRE_SOUND:
			this._timer-=dt;
			if (this._timer<0)
				{
				this._setBumpState(BUMP_STATE.WM);
				
				}//time out
			break;

		case BUMP_STATE.WM:
			// Both checks can fire in one frame: after the movie-end call switches to the banner
			// state, the decrement below runs against the fresh 3-second timer, e.g. 3 minus a
			// 0.016 frame leaves 2.984, so no second transition happens.
			if (this._movie.isPlaying==false)
				{
				this._onThunderComplete();

				}//movie is over

			this._timer-=dt;
			if (this._timer<0)
				{
				this._onThunderComplete();

				}//time out

			break;

		case BUMP_STATE.UNITY:
			this._timer-=dt;
			if (this._timer<0)
				{
				this._onCloseScreen();

				}//time out
			break;

		case BUMP_STATE.LANMENIX:
			this._timer-=dt;
			if (this._timer<0)
				{
				this._onCloseScreen();

				}//time out
			break;

		}//switch state

	}//------------------------------------------------

	private void _onThunderComplete()
	{
	this._setBumpState(BUMP_STATE.LANMENIX);

	}//-------------------------------------------

	private void _onCloseScreen()
	{
	// Input and timeout can both reach this, and the flow event must be dispatched only once.
	if (this._closing) return;
	this._closing = true;

	//close done as modal flip
	ConstantsApp.dispatchFlowEvent(FLOW.BUMP_CLOSE);

	}//---------------------------------------------

}//class ScreenBump
