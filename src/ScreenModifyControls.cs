/*
 * Shows a screen for viewing and remapping input bindings, with three preset buttons, a two-column
 * grid with one button per saved input, and an exit button. Each grid entry has a keyboard field
 * and a controller field that show the current binding, read from a GameBinding cached per input.
 * Clicking an entry enters a keyboard or controller edit state, starts rebinding on that
 * GameBinding, and blinks an underscore from update. The INPUT_BINDING_SEARCH_DONE event then
 * returns to NONE, redraws the fields and saves. Cursor navigation treats indices 0-2 as the
 * preset row, 3 onward as grid buttons in row-major order and _cursorMaxIndex as exit, matching
 * the order _buildScreen adds them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenModifyControls: ScreenBase
{
	/// <summary>
	/// Column count of the key grid, also used by the navigation code to detect row starts and
	/// ends.
	/// </summary>
	private const int _BUTTONS_PER_ROW = 2;
	/// <summary>
	/// Seconds between blink toggles of the underscore shown while a binding is being edited.
	/// </summary>
	private const float _EDIT_TIME_RESET = 0.35f;
	/// <summary>
	/// Key grid layout: a button sits at x = _ORIGIN_X + column * _SPREAD_X, y = _ORIGIN_Y_KEYS +
	/// row * _SPREAD_Y. For example entry 5 is column 1, row 2, so it sits at x = 105, y = 20.
	/// </summary>
	private const float _SPREAD_X = 310;
	private const float _SPREAD_Y = 30;
	private const float _ORIGIN_X = -205;
	private const float _ORIGIN_Y = -120;
	private const float _ORIGIN_Y_KEYS = -40;
    /// <summary>
    /// Horizontal distance from a grid button to its value fields. It is also passed negated to
    /// _addCursorButton.
    /// </summary>
    private const int _KEY_OFFSET = 75;
    private const int _CONTROLLER_OFFSET = 135;

    /// <summary>
    /// Overlay zone started in the constructor and released in dispose.
    /// </summary>
    private const string _ZONE = "screen_modify_controls";

	private Element _rootTray;
	private Element _title;
	private ButtonBase _exitButton;
	
	/// <summary>
	/// Value text fields keyed by input. The keyboard field sits 5 units above the row centre and
	/// the controller field 5 below.
	/// </summary>
	private Dictionary<INPUT_TYPE, TextLocalized> _keyboardValues;
	private Dictionary<INPUT_TYPE, TextLocalized> _controllerValues;
	/// <summary>
	/// GameBinding for each saved input, filled once in _addKeyList and read by refresh, click and
	/// rebind code.
	/// </summary>
	private Dictionary<INPUT_TYPE, GameBinding> _trackers;
	/// <summary>
	/// Order of inputs in the grid; grid index i maps to cursor index i + 3.
	/// </summary>
	private INPUT_TYPE[] _savedKeys;
	/// <summary>
	/// Input being rebound, set when a grid button is clicked in NONE. It keeps its value after the
	/// edit ends.
	/// </summary>
	private INPUT_TYPE _editKey;
	private EDIT_STATE _editState;
	/// <summary>
	/// Countdown to the next blink toggle; _editCursorOn tells whether the underscore is currently
	/// shown.
	/// </summary>
	private float _editTime;
	private bool _editCursorOn;

	public	ScreenModifyControls(SCREEN pId): base(pId)
	{
		//when we create this screen we need to grab an overlay that we can use for re-coloring etc
        OverlayManager.instance.startZone(_ZONE, OverlayManager.instance.getDefaultParams(), false);

		Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.EnterControlOptions, "");

		//Setup our overlay used to blend in the "background"
		OverlayManager.instance.addParams( new OverlayParams(-999, 2f, 5, -999f), _ZONE, true );
		// Starts out not editing. The listener added next is removed again in dispose.
		_editKey = INPUT_TYPE.NONE;
		_editState = EDIT_STATE.NONE;
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.INPUT_BINDING_SEARCH_DONE, _onEventBindingSearchDone);
	}
	
	public override void dispose()
	{ 
		// Releases the overlay zone and event listener before references are cleared, so a late
		// search-done event cannot reach a disposed screen.
		OverlayManager.instance.releaseZone(_ZONE);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.INPUT_BINDING_SEARCH_DONE, _onEventBindingSearchDone);
		
		_doPulse(0.5f);

		_rootTray = null;
		_title = null;
		_exitButton = null;
		
		_keyboardValues = null;
		_controllerValues = null;
		_trackers = null;
		_savedKeys = null;

		// Base disposal runs last, after this screen's own cleanup.
		base.dispose();
	}

	/// <summary>
	/// Build order matters: the three presets, then the key grid, then exit, because the navigation
	/// in _onEventInput relies on that cursor index order.
	/// </summary>
	protected override void _buildScreen()
	{
		//SETUP LAYOUT
		_rootTray = addElement(new Element(ASSET.NONE, SPRITE.NONE, "Tray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));		//we'll keep the Z pos of this to 0 so we can use it as a coord system
		
		Element baseTray = _rootTray;
		
		//black card
		float height = ConstantsApp.STAGE_CENTER_Y * 2.5f;
		baseTray.addElement(new Element(ASSET.NONE, SPRITE.black_square, "", 0, 0, 6f, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f, height, 0 ));
		
		//bkgd
		_rootTray.addElement(new Element(ASSET.NONE, SPRITE.bg_texture_space01, "", 0, 0, 5f, 0, 0, 0, 1, -1.5f, 1.5f, 0));

		//title
		height = -ConstantsApp.STAGE_CENTER_Y + 40f;
		_title = _rootTray.addElement(new NineSliceLarge(275, 0, 0, height, 0, 0, 0, 0, 1, 0, 0, 0));
		ConstantsUI.addGameText(_title, "controls_title_keyboard", TextAnchor.MiddleCenter);
		
		//selectable preset buttons
		_keyboardValues = new Dictionary<INPUT_TYPE, TextLocalized>();
		_controllerValues = new Dictionary<INPUT_TYPE, TextLocalized>();
		_trackers = new Dictionary<INPUT_TYPE, GameBinding>();
		// Must be set before _addKeyList, which iterates it to build the grid and trackers.
		_savedKeys = ConstantsPlayer.instance.savedKeys;
		
		NineSliceSmall b;
		TextLocalized pfield;
		WMEventDispatcher.EventDelegate d;

		b = null;
		pfield = null;
		d = null;

		string localStr = "";
		// Builds the three preset buttons left, right and 360 at x = -205, -50 and 105. They
		// become cursor indices 0, 1 and 2.
		for (int i = 0; i < 3; i++)
		{
			switch (i)
			{
				case 0:
				{
					localStr = "controls_def_left";
					d = _onDefaultLeftButtonClick;
					break;
				}
				case 1:
				{
					localStr = "controls_def_right";
					d = _onDefaultRightButtonClick;
					break;
				}
				case 2:
				{
					localStr = "controls_def_360";
					d = _onDefault360ButtonClick;
					break;
				}
			}
			b = null;
			// The out parameter hands back the nine-slice, which then gets the label text and a
			// height of 25.
			_addCursorButton( ConstantsUI.buildNineSliceButtonOutSlice(_rootTray, _tween, string.Empty, d, out b,
				_ORIGIN_X + i * 155, _ORIGIN_Y), false, -_KEY_OFFSET, 0, -10 );
			
			pfield = ConstantsUI.addGameText(b, localStr, TextAnchor.MiddleCenter);
			pfield.setWordWrapWidth(100);
			b.height = 25;
		}

		// Column headers. For column 0 they sit at x = -130 (-205 + 75), aligned with the value
		// fields under them; the keyboard label is at -75 and the controller label below it at
		// -65.
		for (int i = 0; i < _BUTTONS_PER_ROW; i++)
        {
            pfield = ConstantsUI.addGameText(_rootTray, "controls_remap_keyboard", TextAnchor.MiddleLeft);
            pfield.pos.to(_ORIGIN_X + (i * _SPREAD_X) + _KEY_OFFSET, -75, 0f);
            pfield = ConstantsUI.addGameText(_rootTray, "controls_remap_controller", TextAnchor.MiddleLeft);
			pfield.pos.to(_ORIGIN_X + (i * _SPREAD_X) + _KEY_OFFSET, -65, 0f);
		}

		//#########################
		//INPUT KEY LIST
		_addKeyList(_rootTray, _onKeyboardButtonClicked);

		//EXIT
		b = null;
		pfield = null;

		_exitButton = _addCursorButton(
			ConstantsUI.buildNineSliceButton(_rootTray, _tween, "misc_back", _onButtonExitClicked, 0,
				-ConstantsApp.STAGE_CENTER_Y + _SPREAD_Y, "CustomButton", 50), true, -50, 0, 0);

		// Runs only after _addKeyList, because it needs every tracker and value field in place.
		_refreshValueTexts();
	}

	/// <summary>
	/// For each saved input, this computes its grid cell, caches its GameBinding and picks a
	/// localization key. It then builds the button and both value fields and tags the button with
	/// its input. Dictionary.Add throws on a repeated key, so _savedKeys must not contain
	/// duplicates.
	/// </summary>
	private void _addKeyList(Element pTray, WMEventDispatcher.EventDelegate pDelegate)
	{
		string localizedName = "";

		int modX = 0;
		int modY = 0;

		//this is a flow thing that does careful button building
		ButtonBase b = null;
		
		for (int i = 0; i < _savedKeys.Length; i++)
		{
			// Column is i % 2 and row is i / 2 (integer division). Entry 3 therefore lands at
			// column 1, row 1.
			modX = Mathf.FloorToInt(i % _BUTTONS_PER_ROW);
			modY = Mathf.FloorToInt(i / _BUTTONS_PER_ROW);
			
			//INIT GAMEBINDINGS
			if (!_trackers.ContainsKey(_savedKeys[i]))
			{
				_trackers.Add(_savedKeys[i], SolterexCloud.instance.input.getGameBinding(_savedKeys[i]));
			}
			
			switch (_savedKeys[i])
			{
				case INPUT_TYPE.PLAYER_UP:
				{
					localizedName = "controls_input_move_up";
					break;
				}
				case INPUT_TYPE.PLAYER_DOWN:
				{
					localizedName = "controls_input_move_down";
					break;
				}
				case INPUT_TYPE.PLAYER_RIGHT:
				{
					localizedName = "controls_input_move_right";
					break;
				}
				case INPUT_TYPE.PLAYER_LEFT:
				{
					localizedName = "controls_input_move_left";
					break;
				}
				case INPUT_TYPE.PLAYER_AIM_UP:
				{
					localizedName = "controls_input_aim_up";
					break;
				}
				case INPUT_TYPE.PLAYER_AIM_DOWN:
				{
					localizedName = "controls_input_aim_down";
					break;
				}
				case INPUT_TYPE.PLAYER_AIM_RIGHT:
				{
					localizedName = "controls_input_aim_right";
					break;
				}
				case INPUT_TYPE.PLAYER_AIM_LEFT:
				{
					localizedName = "controls_input_aim_left";
					break;
				}
				case INPUT_TYPE.PLAYER_POTION:
				{
					localizedName = "controls_input_potion";
					break;
				}
				case INPUT_TYPE.PLAYER_RELIC:
				{
					localizedName = "controls_input_relic";
					break;
				}
				case INPUT_TYPE.PLAYER_INVENTORY:
				{
					localizedName = "controls_input_inventory";
					break;
				}
				case INPUT_TYPE.PLAYER_INTERACT:
				{
					localizedName = "controls_input_interact";
					break;
				}
				case INPUT_TYPE.PLAYER_HOLD_FIRE:
				{
					localizedName = "controls_input_hold_fire";
					break;
				}
				case INPUT_TYPE.PLAYER_ABILITY:
				{
					localizedName = "controls_input_abil";
					break;
				}
				case INPUT_TYPE.PLAYER_STOP_MOVING:
				{
					localizedName = "controls_input_stop_moving";
					break;
				}
				case INPUT_TYPE.PLAYER_ACTIVE_DODGE:
				{
					localizedName = "controls_input_active_dodge";
					break;
				}
				case INPUT_TYPE.PLAYER_UI_TAB:
				{
					localizedName = "controls_input_next";
					break;
				}
				default:
				{
					// Inputs without a mapped label use the enum name as the text key.
					localizedName = _savedKeys[i].ToString();
					break;
				}
			}
			
			//make button
			b = _addCursorButton(ConstantsUI.buildNineSliceButton(pTray, _tween, localizedName, pDelegate,
				_ORIGIN_X + (modX * _SPREAD_X), _ORIGIN_Y_KEYS + _SPREAD_Y * modY), false, -_KEY_OFFSET, 0, 0);
			
			//top textfield goes keyboard
			_keyboardValues.Add(_savedKeys[i], pTray.addElement(new TextLocalized("misc_number", TextAnchor.MiddleLeft, 0, 0f, 0,
				_ORIGIN_X + (modX * _SPREAD_X) + _KEY_OFFSET, _ORIGIN_Y_KEYS + _SPREAD_Y * modY - 5, -1f, 0, 0, 0, 1, 0, 0, 0, null)));
			
			//bottom textfield goes controller
			_controllerValues.Add(_savedKeys[i], pTray.addElement(new TextLocalized("misc_number", TextAnchor.MiddleLeft, 0, 0f, 0,
				_ORIGIN_X + (modX * _SPREAD_X) + _KEY_OFFSET, _ORIGIN_Y_KEYS + _SPREAD_Y * modY + 5, -1f, 0, 0, 0, 1, 0, 0, 0, null)));
			// Read back by _onKeyboardButtonClicked through getInt("input") to learn which input
			// to rebind.
			b.addDispatchData("input", _savedKeys[i]);
		}
	}

	protected override void _onViewportResize()
	{
		// Keeps the exit button 57 units left of the stage's right edge after a resize, then
		// redraws.
		_exitButton.pos.x = ConstantsApp.STAGE_CENTER_X - 57;

		render();
	}
	
	/// <summary>
	/// Entering an edit state resets the blink timer and shows the underscore at once in the field
	/// being edited. NONE rewrites every field, which removes the underscore. _editKey must be set
	/// before an edit state is chosen.
	/// </summary>
	private void _setEditState(EDIT_STATE pState)
	{
		_editState = pState;
		switch(_editState)
		{
			case EDIT_STATE.EDIT_KEYBOARD:
			{
				_editTime = _EDIT_TIME_RESET;
				_editCursorOn = true;
				_keyboardValues[_editKey].setText("misc_number", "_");
				break;
			}
			case EDIT_STATE.EDIT_CONTROLLER:
			{
				_editTime = _EDIT_TIME_RESET;
				_editCursorOn = true;
				_controllerValues[_editKey].setText("misc_number", "_");
				break;
			}
			case EDIT_STATE.NONE:
			{
				_refreshValueTexts();
				break;
			}
		}
	}
	
	/// <summary>
	/// Writes the current keyboard and controller names for every saved input. Controller names are
	/// grey when the binding reports itself as default and white otherwise.
	/// </summary>
	private void _refreshValueTexts()
	{
		int count = _savedKeys.Length;
		INPUT_TYPE pKey;
		for (int i = 0; i < count; i++)
		{
			pKey = _savedKeys[i];
			if (_keyboardValues.ContainsKey(pKey))
			{
				_keyboardValues[pKey].setText("misc_number", _trackers[pKey].localizedKeyboardName(true));
			}
			if (_controllerValues.ContainsKey(pKey))
			{
				bool isDefault = false;
				_controllerValues[pKey].setText("misc_number", _trackers[pKey].localizedControllerName(true, true, out isDefault));
				if (isDefault == true)
				{
					_controllerValues[pKey].setColor(0.5f, 0.5f, 0.5f);
				}
				else
				{
					_controllerValues[pKey].setColor(1, 1, 1);
				}
			}
		}
	}
	
	//###################################
	//CALLBACKS
	
	void _onDefaultLeftButtonClick(WMEvent pEvent)
	{
		// Ignored while another screen is above this one. After the preset bindings are applied,
		// the fields are redrawn from the trackers and the bindings are saved.
		if (!_isOnTop)
			return;

		SolterexCloud.instance.input.setGameBindingDefaultLeft();
		_refreshValueTexts();
		_applyDataAndSave();
	}

    void _onDefault360ButtonClick(WMEvent pEvent)
    {
        if (!_isOnTop)
            return;

        SolterexCloud.instance.input.setGameBindingDefault360();
		_refreshValueTexts();
		_applyDataAndSave();
	}

    void _onDefaultRightButtonClick(WMEvent pEvent)
	{
		if (!_isOnTop)
			return;

        SolterexCloud.instance.input.setGameBindingDefaultRight();
		_refreshValueTexts();
		_applyDataAndSave();
	}
	
	/// <summary>
	/// In NONE this starts an edit for the clicked input. With a controller active, the edit starts
	/// only if the binding allows controller rebinding; otherwise the click does nothing. A click
	/// while editing cancels back to NONE without saving.
	/// </summary>
	void _onKeyboardButtonClicked(WMEvent pEvent)
	{
		if (!_isOnTop)
			return;

		switch(_editState)
		{
			case EDIT_STATE.NONE:
			{
				_editKey = (INPUT_TYPE)pEvent.data.getInt("input");
				
				if (SolterexCloud.instance.input.controllerActive() == true)
				{
					//CONTROLLER INPUT
	                if (_trackers[_editKey].allowControllerRebind == true)
					{
						_setEditState(EDIT_STATE.EDIT_CONTROLLER);
						_trackers[_editKey].beginRebinding(true);
					}
				}
				else
				{
					//KEYBOARD INPUT
					_setEditState(EDIT_STATE.EDIT_KEYBOARD);
					_trackers[_editKey].beginRebinding(false);
				}
				break;
			}
			case EDIT_STATE.EDIT_KEYBOARD:
			case EDIT_STATE.EDIT_CONTROLLER:
			{
				_setEditState(EDIT_STATE.NONE);
				break;
			}
		}
	}
	
	void _onButtonExitClicked(WMEvent pEvent)
	{
		if (!_isOnTop)
			return;

		ConstantsApp.dispatchFlowEvent(FLOW.CONTROLS_CLOSE);
	}
	
	/// <summary>
	/// Reacts only to DOWN presses while the screen is open and on top. Every move below applies
	/// only in NONE.
	/// </summary>
	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if( !_isOnTop || _state != SCREEN_STATE.OPEN)
			return;

		switch(pPhase)
		{
			case INPUT_PHASE.DOWN:
			{
				switch(pInput)
				{
					case INPUT_TYPE.PLAYER_UI_CONFIRM:
					{
						// Confirm clicks the focused button only when no edit is in progress, so
						// editing cannot trigger another button.
						switch(_editState)
						{
							case EDIT_STATE.NONE:
							{
								_clickCurrentCursorButton();
								break;
							}
						}
						break;
					}
					case INPUT_TYPE.UI_UP:
					{
						switch(_editState)
						{
							case EDIT_STATE.NONE:
							{
								//we're assuming we have at least ONE card
								//from the preset row go to the last item, from the first key go to the first preset
                                //otherwise step up a row, unless we are on the last item
                                if (_currentCursorIndex < 3)
                                {
                                    _currentCursorIndex = _cursorMaxIndex;
                                }
								else if (_currentCursorIndex == 3)
								{
									_currentCursorIndex = 0;
								}
                                else if (_currentCursorIndex != _cursorMaxIndex)
                                {
                                    _currentCursorIndex -= _BUTTONS_PER_ROW;
                                }
                                break;
							}
						}
						break;
					}
					case INPUT_TYPE.UI_RIGHT:
					{
						switch(_editState)
						{
							case EDIT_STATE.NONE:
							{
								//we're assuming we have at least ONE card
								//RIGHT only makes sense if we are not at the end of a row
								//so clamp down to the next item. YOU CAN NEVER CLIMB DOWN A COLUMN
								if (_currentCursorIndex == 2)
								{
									_currentCursorIndex = _cursorMaxIndex;
								}
								else if (_currentCursorIndex < 3 || 
                                    (_currentCursorIndex + 1 < _cursorMaxIndex && (_currentCursorIndex + 1) % _BUTTONS_PER_ROW != (_BUTTONS_PER_ROW - 1)))
								{
									_cursorInc();
								}
								break;
							}
						}
						break;
					}
					case INPUT_TYPE.UI_DOWN:
					{
						switch(_editState)
						{
							case EDIT_STATE.NONE:
							{
								//we're assuming we have at least ONE card
                                //go to the start of the next row, unless we are on the last card in which case we go to the first card
                                if (_currentCursorIndex == _cursorMaxIndex)
								{
									_currentCursorIndex = 0;
								}
								else if (_currentCursorIndex < 3)
                                {
                                    _currentCursorIndex = 3;
                                }
								else if (_currentCursorIndex + _BUTTONS_PER_ROW < _cursorMaxIndex)
								{
									_currentCursorIndex += _BUTTONS_PER_ROW;
								}
								break;
							}
						}
						break;
					}
					case INPUT_TYPE.UI_LEFT:
					{
						switch(_editState)
						{
							case EDIT_STATE.NONE:
							{
								//we're assuming we have at least ONE card
								//LEFT only makes sense if we are not at the start of a row
								//so clamp down to the previous item
								if (_currentCursorIndex == _cursorMaxIndex)
								{
									_currentCursorIndex = 0;
								}
								else if (_currentCursorIndex < 3 ||
                                    (_currentCursorIndex - 1) % _BUTTONS_PER_ROW != 0)
								{
									_cursorDec();
								}
								break;
							}
						}
						break;
					}
					case INPUT_TYPE.PLAYER_UI_DENY:
					{
						// Deny cancels an edit in progress, or closes the screen when not editing.
						switch(_editState)
						{
							case EDIT_STATE.EDIT_KEYBOARD:
							case EDIT_STATE.EDIT_CONTROLLER:
							{
								_setEditState(EDIT_STATE.NONE);
								break;
							}
							case EDIT_STATE.NONE:
							{
								ConstantsApp.dispatchFlowEvent(FLOW.CONTROLS_CLOSE);
								break;
							}
						}
						break;
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// While editing, toggles the underscore in the edited field each time the countdown passes
	/// zero, giving a 0.35 second blink.
	/// </summary>
	public override void update(float dt)
	{
		base.update(dt);
		
		switch(_editState)
		{
			case EDIT_STATE.NONE:
			{
				break;
			}
			case EDIT_STATE.EDIT_CONTROLLER:
			{
				_editTime -= dt;
				if (_editTime < 0)
				{
					_editTime = _EDIT_TIME_RESET;
					_editCursorOn = !_editCursorOn;
					if (_editCursorOn == true)
					{
						_controllerValues[_editKey].setText("misc_number", "_");
					}
					else
					{
						_controllerValues[_editKey].setText("");
					}
				}
				break;
			}
			case EDIT_STATE.EDIT_KEYBOARD:
			{
				_editTime -= dt;
				if (_editTime < 0)
				{
					_editTime = _EDIT_TIME_RESET;
					_editCursorOn = !_editCursorOn;
					if (_editCursorOn == true)
					{
						_keyboardValues[_editKey].setText("misc_number", "_");
					}
					else
					{
						_keyboardValues[_editKey].setText("");
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Ends an edit when the binding search reports completion, then redraws the fields and saves.
	/// The event is ignored when no edit is active.
	/// </summary>
	void _onEventBindingSearchDone(WMEvent pEvent)
	{
		switch(_editState)
		{
			case EDIT_STATE.NONE:
			{
				break;
			}
			case EDIT_STATE.EDIT_KEYBOARD:
			case EDIT_STATE.EDIT_CONTROLLER:
			{
				_setEditState(EDIT_STATE.NONE);
				_refreshValueTexts();
				_applyDataAndSave();
				break;
			}
		}
	}
	
	/// <summary>
	/// Single save point used by the preset buttons and by completed rebinds.
	/// </summary>
	private void _applyDataAndSave()
	{
		SolterexCloud.instance.input.saveInputBindings();
	}
	
	//##################################
	//STATE MACHINE CONTROL
	
	private enum EDIT_STATE
	{
		/// <summary>
		/// NONE means not editing; the other two states say which field of _editKey blinks and is
		/// being rebound.
		/// </summary>
		NONE,
		EDIT_KEYBOARD,
		EDIT_CONTROLLER
	}
}
