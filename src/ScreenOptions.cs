/*
 * Builds and runs the options menu: a tray of cursor buttons for music and sound volume, several
 * on/off preferences, cloud and privacy entries, and links to the controls screen and back.
 * _buildScreen adds the buttons in a fixed order and keeps a parallel _texts list, so index i in
 * _texts belongs to cursor button i; the volume code relies on music sitting at index 0 and sound
 * at index 1. Clicks toggle or step a value, then rewrite the value text found through the
 * button's "text" dispatch data. Each frame, update turns held left/right input into repeated
 * volume steps for whichever volume row the cursor is on.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Options screen: volume, gameplay toggles and links to other option screens
 */
public class ScreenOptions : ScreenBase
{
	private const float _BUTTON_INIT = 0.3f;
	private const float _BUTTON_NEXT = 0.1f;
	
	/// <summary>
	/// Width passed to every button built by both add helpers.
	/// </summary>
	protected const int _BUTTON_WIDTH = 130;
	
	/// <summary>
	/// One entry per cursor button, in the same order; null where the row shows no value text.
	/// </summary>
	private List<TextLocalized> _texts;
	private NineSliceBase _tray;
	/// <summary>
	/// Seconds left until the next repeated step while left or right is held.
	/// </summary>
	private float _buttonTimer;
	/// <summary>
	/// True until a held direction has fired its first step; reset whenever no direction is held.
	/// </summary>
	private bool _buttonFresh;

	//========================================================================================================
	// SETUP
	//--------------------------------------------------------

	/**
	 * Constructor
	 */
	public ScreenOptions(SCREEN pId) : base(pId)
	{
		// Starts true so the first left/right press acts on its first frame.
		_buttonFresh = true;
	}

	/**
	 * Delete
	 */
	public override void dispose()
	{
		// References are dropped before base.dispose runs.
		_texts = null;
		_tray = null;

		base.dispose();
	}

	//========================================================================================================
	// CONSTRUCT SCREEN
	//--------------------------------------------------------

	/**
	 * Build screen
	 */
	protected override void _buildScreen()
	{
		_tray = addElement<NineSliceLarge>(new NineSliceLarge(170f, 0f,0f,0f, 0f,0f,0f,0f, 1f,0f,0f,0f, 8));

		_texts = new List<TextLocalized>();
		// Music and sound must stay the first two rows: the click handlers and _pressButton reach
		// their value text through _texts[0] and _texts[1].
		_addPercentButton("options_music", _onButtonMusicClick, true, SolterexCloud.instance.sound.musicVolume);
		_addPercentButton("options_sound", _onButtonSoundClick, true, SolterexCloud.instance.sound.soundVolume);
		_addOptionsButton("options_auto_item", _onButtonAutoPickupClick, true, ConstantsApp.prefs.autoPickup);
		_addOptionsButton("options_mouse_control", _onButtonMouseControl, true, ConstantsApp.prefs.mouseControl);
		_addOptionsButton("options_hitbox_visible", _onButtonHitboxVisible, true, ConstantsApp.prefs.displayHitBox);
		_addOptionsButton("options_accessibility", _onAccessibilityClick, true, ConstantsApp.prefs.accessibility);
		
		// cloud and privacy options are only offered while no game is active
		if(SolterexCloud.instance.getBool(CLOUD.BOOL_GAME_ACTIVE) == false)
		{
			_addOptionsButton("options_steam_cloud", _onButtonSteamCloud, true, WMUtils.steamCloud);
			_addOptionsButton("options_privacy", _onPrivacyButtonClick, false, false);
		}
		
		_addOptionsButton("options_controls", _onControlsClick, false, false);
		_addOptionsButton("misc_done", _onButtonDoneClick, false, false);

		//--------------------------------------------------------
		// position menu
		_tray.height = 33 * _cursorButtons.Count;
		// The title panel sits 25 units above the tray's top edge, at -height/2 - 25.
		ConstantsUI.addGameText(_tray.addElement<NineSliceSmall>(new NineSliceSmall(137f, 0f,0f,-_tray.height*0.5f - 25f, -3f, 0f,0f,0f, 1f,0f,0f,0f, 8)), "options_title", TextAnchor.MiddleCenter);

		//--------------------------------------------------------
		// cursor positions
		int i;
		// Each _texts[i] is paired with _cursorButtons[i]; this holds only while every add helper
		// appends exactly one text entry for each cursor button it creates.
		for(i=0; i<_cursorButtons.Count; i++)
		{
			// Rows start 20 below the top and are 33 apart; with eight rows (height 264) the first
			// lands at y = -112 and the last at 119.
			_cursorButtons[i].pos.to(-15f, -_tray.height*0.5f + 20f + 33 * i, -4f);
			// Rows without value text hold null in _texts, so they get no value label to move.
			if(_texts[i] != null)
				_texts[i].pos.to(75f, _cursorButtons[i].pos.y, -3f);
		}
	}

	/**
	 * Set up options buttons for map
	 */
	private void _addOptionsButton(string pLoc, WMEventDispatcher.EventDelegate pDelegate, bool pToggleText, bool pInitTextValue)
	{
		// Buttons are parented to the tray and offset 10 units right after creation.
		ButtonBase button = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, pLoc, pDelegate, 0f,0f,"CustomButton",_BUTTON_WIDTH), false, -90f, 0f, 0f);
		button.pos.x += 10f;
		
		TextLocalized text = null;
		if(pToggleText)
			text = ConstantsUI.addGameText(_tray, pInitTextValue ? "options_on" : "options_off", TextAnchor.MiddleLeft);
		
		_texts.Add(text);
		// The handler reads this back with pEvent.data.getObject to know which label to rewrite,
		// so toggles need no index lookup.
		button.addDispatchData("text", text);
	}

	/**
	 * Set up percent count buttons for map
	 */
	private void _addPercentButton(string pLoc, WMEventDispatcher.EventDelegate pDelegate, bool pToggleText, float pInitValue)
	{
		ButtonBase button = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, pLoc, pDelegate, 0f,0f,"CustomButton",_BUTTON_WIDTH), false, -90f, 0f, 0f);
		button.pos.x += 10f;
		
		TextLocalized text = null;
		if(pToggleText)
			text = ConstantsUI.addGameText(_tray, "options_percent", TextAnchor.MiddleLeft, _cleanNumber(pInitValue));
		
		_texts.Add(text);
		button.addDispatchData("text", text);
	}

	//========================================================================================================
	// OPEN & CLOSE SCREEN
	//--------------------------------------------------------

	/**
	 * Start open animation
	 */
	protected override void _openScreen()
	{
		// The bounce tween runs on the tray and its completion callback finishes the open.
		WMTweenUtils.easeBounceIn(_tray, _tween, true).onComplete(_onOpenComplete);
	}

	/**
	 * Start close animation
	 */
	protected override void _closeScreen()
	{
		WMTweenUtils.easeBounceOut(_tray, _tween, false).onComplete(_onCloseComplete);
	}

	//========================================================================================================
	// EVENTS
	//--------------------------------------------------------

	/**
	 * Controls
	 */
	protected void _onControlsClick(WMEvent pEvent)
	{
		// Clicks are ignored unless this screen is on top and fully open, for example during the
		// open or close tween; every handler starts with this guard.
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.dispatchFlowEvent(FLOW.CONTROLS_OPEN);
	}

	/**
	 * Graphics
	 */
	protected void _onGraphicsButtonClick(WMEvent pEvent)
	{
		// Dispatches the graphics options flow event.
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.dispatchFlowEvent(FLOW.OPTIONS_GRAPHICS_OPEN);
	}

	/**
	 * PRIVACY
	 */
	private void _onPrivacyButtonClick(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;
		
		ConstantsApp.dispatchFlowEvent(FLOW.PRIVACY_OPEN);
	}

	/**
	 * Click music volume up, adds .1 until filled, then set to zero
	 */
	protected void _onButtonMusicClick(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		// Clicking steps upward by 0.1 and goes back to 0 once the volume is at or above 1.
		if(SolterexCloud.instance.sound.musicVolume >= 1f)
			SolterexCloud.instance.sound.musicVolume = 0f;
		else
			SolterexCloud.instance.sound.musicVolume += 0.1f;
		
		// Index 0 is the music row because it is added first in _buildScreen.
		_texts[0].setText("options_percent", _cleanNumber(SolterexCloud.instance.sound.musicVolume));
	}

	/**
	 * Click sound volume up, adds .1 until filled, then set to zero
	 */
	protected void _onButtonSoundClick(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		if(SolterexCloud.instance.sound.soundVolume >= 1f)
			SolterexCloud.instance.sound.soundVolume = 0f;
		else
			SolterexCloud.instance.sound.soundVolume += 0.1f;

		_texts[1].setText("options_percent", _cleanNumber(SolterexCloud.instance.sound.soundVolume));
	}

	/**
	 * Auto Pickup
	 */
	private void _onButtonAutoPickupClick(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		// Each toggle flips the preference, saves it straight away, then updates its own label.
		ConstantsApp.prefs.autoPickup = ! ConstantsApp.prefs.autoPickup;
		ConstantsApp.savePreferences();

		_setText(pEvent.data.getObject<TextLocalized>("text"), ConstantsApp.prefs.autoPickup);
	}

	/**
	 * Mouse control
	 */
	private void _onButtonMouseControl(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;
		
		ConstantsApp.prefs.mouseControl = ! ConstantsApp.prefs.mouseControl;
		ConstantsApp.savePreferences();
		
		_setText(pEvent.data.getObject<TextLocalized>("text"), ConstantsApp.prefs.mouseControl);
	}

	/**
	 * Steam Cloud
	 */
	private void _onButtonSteamCloud(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		// This flag is held on WMUtils rather than in ConstantsApp.prefs.
		WMUtils.steamCloud = ! WMUtils.steamCloud;

		_setText(pEvent.data.getObject<TextLocalized>("text"), WMUtils.steamCloud);
	}

	/**
	 * Accessibility Mode
	 */
	private void _onAccessibilityClick(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.prefs.accessibility = ! ConstantsApp.prefs.accessibility;
		ConstantsApp.savePreferences();

		_setText(pEvent.data.getObject<TextLocalized>("text"), ConstantsApp.prefs.accessibility);
	}

	/**
	 * Hitbox visible
	 */
	private void _onButtonHitboxVisible(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		ConstantsApp.prefs.displayHitBox = ! ConstantsApp.prefs.displayHitBox;
		ConstantsApp.savePreferences();

		_setText(pEvent.data.getObject<TextLocalized>("text"), ConstantsApp.prefs.displayHitBox);
	}

	/**
	 * Sets text on and off
	 */
	private void _setText(TextLocalized pText, bool pValue)
	{
		// Rows built with pToggleText false carry null dispatch data, so null is skipped here.
		if(pText == null)
			return;
		
		pText.setText(pValue ? "options_on" : "options_off");
	}

	/**
	 * Click done, close this menu
	 */
	private void _onButtonDoneClick(WMEvent pEvent)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		// Preferences are saved once more before the close flow event is dispatched.
		ConstantsApp.savePreferences();
		ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_OPTIONS);
	}

	//========================================================================================================
	// KEYBOARD VOLUME UPDATES
	//--------------------------------------------------------

	/**
	 * update
	 */
	public override void update(float dt)
	{
		base.update(dt);

		// Holding left and right together gives dir 0 but still counts as input, so steps fire
		// with no change in value.
		int dir = 0;
		bool input = false;

		if(SolterexCloud.instance.input.getInput(INPUT_TYPE.UI_LEFT))
		{
			dir--;
			input = true;
		}

		if(SolterexCloud.instance.input.getInput(INPUT_TYPE.UI_RIGHT))
		{
			dir++;
			input = true;
		}

		if(input == false)
		{
			_buttonTimer = _BUTTON_INIT;
			_buttonFresh = true;
		}
		else
		{
			// On the first held frame the step fires at once and the timer is set to _BUTTON_INIT.
			if(_buttonFresh)
			{
				_buttonTimer = _BUTTON_INIT;
				_buttonFresh = false;
				_pressButton(dir);
			}

			// Holding a direction acts once at once, then again after 0.3 s, then every 0.1 s.
			// _BUTTON_NEXT sets this repeat interval.
			_buttonTimer -= dt;
			// With dt 0.016, the second step comes about 19 frames after the first, and after that
			// one about every 7 frames.
			if(_buttonTimer < 0f)
			{
				_pressButton(dir);
				_buttonTimer = _BUTTON_NEXT;
			}
		}
	}

	/**
	 * Inc or dec button
	 */
	private void _pressButton(int pDir)
	{
		// Only the music row (0) and sound row (1) react to left/right; on any other row the call
		// does nothing.
		switch(_currentCursorIndex)
		{
			case 0:
				// Unlike the click handler, this steps in either direction by 0.1 * pDir and does
				// not wrap to 0.
				SolterexCloud.instance.sound.musicVolume += 0.1f * pDir;
				_texts[0].setText("options_percent", _cleanNumber(SolterexCloud.instance.sound.musicVolume));
				break;

			case 1:
				SolterexCloud.instance.sound.soundVolume += 0.1f * pDir;
				_texts[1].setText("options_percent", _cleanNumber(SolterexCloud.instance.sound.soundVolume));
				break;
		}
	}

	/**
	 * Make numbers look nice
	 */
	private int _cleanNumber(float pVal) { return Mathf.RoundToInt(pVal * 10f) * 10; }

	//========================================================================================================
	// ON INPUT
	//--------------------------------------------------------

	/**
	 * A better input control because we need all kinds of input presses / releases, up, down, left, right
	 */
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if(_isOnTop == false || _state != SCREEN_STATE.OPEN)
			return;

		// Only press-down phases are handled, so a held key fires confirm or navigation once per
		// press.
		switch(pPhase)
		{
			case INPUT_PHASE.DOWN:
				switch(pInput)
				{
					case INPUT_TYPE.PLAYER_UI_CONFIRM:
						// Confirm clicks the highlighted row, which reaches the same handlers as a
						// pointer click.
						_clickCurrentCursorButton();
						break;

					case INPUT_TYPE.PLAYER_UI_DENY:
						// Deny acts as Done, and passes a null event because that handler never
						// reads it.
						_onButtonDoneClick(null);
						break;

					case INPUT_TYPE.UI_DOWN:
						// Down moves the cursor to the next row and up to the previous one.
						_cursorInc(false);
						break;

					case INPUT_TYPE.UI_UP:
						_cursorDec(false);
						break;
				}
				break;
		}
	}
}
