/*
 * Builds and runs a character screen: a stat list, a silhouette with equipment sockets that each
 * open an InventoryNode, and an info panel that describes the item a node reports. Nodes report
 * through _onInventoryNodeDisplay. It uses _fastRefreshString to skip repeats, and _focusState to
 * choose between sliding the panel in, or sliding it out, refilling it and sliding it back. Each
 * update sways the background and moves a joystick-driven cursor. The cursor's screen position
 * goes to the input system as fake mouse events, so a gamepad works the sockets and buttons like a
 * mouse.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenCharacter : ScreenBase {

	// |v| > 0
	private const float _MILK_RATE = 0.35f;
	private const float _MILK_FADE_RATE = 0.1f;

	private const float _MILK_AMP = 40f;
	private const float _MILK_FADE_AMP = 0.1f;
	private const float _STAR_AMP = 20f;

	private const int _SUB_PANEL_WIDTH = 150;
	private const int _SUB_PANEL_HEIGHT = 160;

	private const int _MAIN_PANEL_WIDTH = 400;
	private const int _MAIN_PANEL_HEIGHT = 150;

	private const int _PAGE_TURN_WIDTH = 62;
	private const int _BUTTON_SIZE = 50;

	private const int _INV_W = 4;
	private const int _INV_H = 5;

	private const float _PULSE_RESET = 1f;

	private const int _STAT_ROWS_TO_SHOW = 4;

	private const float _FAKE_LONG_PRESS = 0.18f;

	/// <summary>
	/// MAIN keeps the info panel parked off-stage and TEXT brings it on-stage; _currentFocusTween
	/// turns the state into a target y.
	/// </summary>
	private enum _FOCUS_STATE {
		MAIN,
		TEXT
	}


	// ELEMENTS
	private Element _tray;

	private Element _milk;
	private Element _star;

	private Element _character;

	private TextLocalized[] _statText;

	private List<InventoryNode> _equipmentNodes;

	private AnimatedElement _infoIcon;

	private Element _infoPanelTray;
	private TextLocalized _infoTextTitle;
	private TextLocalized _infoTextData;
	private TextLocalized _infoTextDesc;
	private NineSliceBase _infoPanel;

	private NineSliceBase _title;
	private NineSliceBase _statPanel;

	private AnimatedElement _fakeCursor;
	/// <summary>
	/// Reused every frame to hold the left-stick vector, which update then scales in place into
	/// that frame's cursor step.
	/// </summary>
	private WMPoint _cursorInput;

	private Camera _uiCamera;

	private ButtonBase _exitButton;
	
	/// <summary>
	/// Drops by one on each deny press and is reset to 0 by confirm, so from 0 the first deny takes
	/// it to -1 and closes the screen.
	/// </summary>
	private int _safeBackoutCount;
	
	// VARIABLES
	private float _milkSin;
	private float _milkFadeSin;
	private _FOCUS_STATE _focusState;

	private float _lastDistortion;
	private float _lastIntensity;

	/// <summary>
	/// Only a change from false to true starts the speed-up tween, so the cursor accelerates afresh
	/// each time the stick is pushed after being idle.
	/// </summary>
	private bool _joystickNew;

	private bool _fakeButtonDown;

	/// <summary>
	/// Last item sent to the info panel; repeats of it are ignored, and it is reset to ITEM.NONE
	/// when nodes close so the same item can be shown again.
	/// </summary>
	private ITEM _fastRefreshString;

	/// <summary>
	/// Cursor speed per second at a stick length of 1; update drops it to 100 while the stick is
	/// idle and tweens it to 400 over 0.45 s once pushed.
	/// </summary>
	private float _fakeSpeed;

	/// <summary>
	/// Used mirrored: the stat panel sits at +_LEFT_SPREAD_X, and the silhouette and its sockets
	/// are placed around -_LEFT_SPREAD_X.
	/// </summary>
	private float _LEFT_SPREAD_X;

	/// <summary>
	/// Cleared by real mouse input and set by stick movement; while false, update hides the fake
	/// cursor and returns it to the origin.
	/// </summary>
	private bool _showCursor;

	public ScreenCharacter(SCREEN pId):base(pId) {
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.EnterInventory, string.Empty);

		_milkSin = 0f;
		_milkFadeSin = 0f;

		_cursorInput = new WMPoint(0f, 0f, 0f);

		_joystickNew = true;

		_fakeButtonDown = false;

		_showCursor = true;

		// _fakeCursorScreenPos needs this camera to turn cursor world positions into screen
		// pixels.
		_uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();

		_safeBackoutCount = 0;

		OverlayParams overlayParams = OverlayManager.instance.getDefaultParams();
		overlayParams.intensity = 1.25f;
		OverlayManager.instance.startZone("screen_char", overlayParams, false);
	}

	public override void dispose() {
		// Must match the zone name started in the constructor.
		OverlayManager.instance.releaseZone("screen_char");
		
		_milk = null;
		_star = null;
		
		_tray = null;
		_character = null;
		
		_equipmentNodes = null;
		
		_title = null;
		_statPanel = null;
		_infoPanel = null;
		
		_infoPanelTray = null;
		
		_exitButton = null;
		
		_cursorInput = null;
		_fakeCursor = null;
		
		_uiCamera = null;

		_infoTextTitle = null;
		_infoTextDesc = null;
		_infoTextData = null;

		base.dispose();
	}

	/// <summary>
	/// Exposed as a property so the tween in update can animate it under the key "fakeSpeed".
	/// </summary>
	public float fakeSpeed {
		get {
			return _fakeSpeed;
		}
		set {
			_fakeSpeed = value;
		}
	}

	protected override void _buildScreen() {
		_tray = addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "tray"));

		_LEFT_SPREAD_X = ConstantsApp.STAGE_CENTER_X - 137f;

		_fakeCursor = _tray.addElement<AnimatedElement>(new AnimatedElement(ASSET.UIAnim, string.Empty, 0f, 0f, -19f, 0f, 0f, 0f, 2f));
		_fakeCursor.animate("cursoridle");
		_fakeCursor.setSortingLayer("UI Top");

		// Sized at 2.5 times the stage half-extents so the backdrop overhangs the stage on every
		// side.
		_tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0f, 0f, 5f, 0f, 0f, 0f, 1f, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f));
		_milk = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.bg_texture_ink01, string.Empty, 0f, 0f, 3f));
		_star = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0f, 0f, 4f, 0f, 0f, 0f, 1.5f));

		_infoPanel = _tray.addElement<NineSliceLarge>(new NineSliceLarge(_MAIN_PANEL_WIDTH, _MAIN_PANEL_HEIGHT, 0f, 0f, -15f));
		_infoPanel.render();

		_infoPanelTray = _infoPanel.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "InfoTray"));

		_statPanel = _tray.addElement<NineSliceLarge>(new NineSliceLarge(_SUB_PANEL_WIDTH, 96f, _LEFT_SPREAD_X, 10f, -5f));
		
		_character = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.ui_upgrade_silhouette01, string.Empty, -_LEFT_SPREAD_X + 25f, 27f));

		_title = _tray.addElement<NineSliceLarge>(new NineSliceLarge(200f, 0f, 0f, 0f, 0f));
		ConstantsUI.addGameText(_title, "inv_title");

		// Stat text must exist before the panel height is taken from _statText.Length, and
		// _addTitle reads that height; for example, 4 rows give 4*15+5 = 65.
		_buildStatText(_statPanel);
		_statPanel.height = _statText.Length * 15 + 5;

		// Socket positions are derived from _character.pos, so the silhouette must be added first.
		_buildEquipmentIcons();

		_addTitle(_statPanel, "inv_stats", -20);

		_exitButton = ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_back", _onButtonExitClicked, 0f, 0f, "CustomButton", 37);

		_fakeSpeed = 0f;
		// Parks the panel off-stage instantly; _buildCenterPanel then fills _infoPanelTray, and
		// its refresh re-targets the off-stage spot for the new height.
		_setFocusState(_FOCUS_STATE.MAIN, true);

		_buildCenterPanel();
	}


	// PRIVATES
	private void _buildCenterPanel() {
		_infoIcon = _infoPanelTray.addElement<AnimatedElement>(new AnimatedElement(ASSET.Items, string.Empty, -190f, 49f, -0.1f, 0f, 0f, 0f, 2f));

		_infoTextTitle = _infoPanelTray.addElement<TextLocalized>(new TextLocalized("misc_list_heading", TextAnchor.UpperLeft, 0, 0f, 0, -150f, -7f, -0.1f, 0f, 0f, 0f, 0.3f, 0f, 0f, 0f, null));
		const int wrapDist = 330;
		_infoTextTitle.setWordWrapWidth(wrapDist);

		_infoTextData = _infoPanelTray.addElement<TextLocalized>(new TextLocalized("misc_long_georgia", TextAnchor.UpperLeft, 0, 0f, 0, -150f, 5f, -0.1f, 0f, 0f, 0f, 0.25f, 0f, 0f, 0f, null));
		_infoTextData.setWordWrapWidth(wrapDist);

		_infoTextDesc = _infoPanelTray.addElement<TextLocalized>(new TextLocalized("misc_long_georgia_italic", TextAnchor.UpperLeft, 0, 0f, 0, -150f, 5f, -0.1f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, null));
		_infoTextDesc.setWordWrapWidth(wrapDist);

		// Filling with ITEM.NONE gives the texts and the panel height valid values before any node
		// reports an item.
		_refreshInfoPanel(ITEM.NONE);
	}

	/// <summary>
	/// Sets the icon, localized name, effects and description, each text 10 units below the
	/// previous one; each is rendered before the next y is read, so its bounds reflect the new
	/// text.
	/// </summary>
	private void _refreshInfoPanel(ITEM pDrop) {
		ConstantsItems.instance.setItemIcon(pDrop, _infoIcon, 1f);

		_infoTextTitle.setText("misc_list_heading", SolterexCloud.instance.localization.getLocalizationString(ConstantsItems.instance.getItemDef(pDrop).name()));
		_infoTextTitle.render();
		_infoTextData.setText("misc_long_georgia", ConstantsItems.instance.getItemEffects(pDrop, true));
		_infoTextData.y = _infoTextTitle.y + _infoTextTitle.bounds.size.y + 10f;
		_infoTextData.render();
		_infoTextDesc.setText("misc_long_georgia_italic", ConstantsItems.instance.getItemDescriptionText(pDrop));
		_infoTextDesc.y = _infoTextData.y + _infoTextData.bounds.size.y + 10f;
		_infoTextDesc.render();

		// Height is the three text heights plus 20, at least 51; for example, 20+30+40 gives 110
		// and empty texts give 51. The tray is raised by half that, and the focus tween reruns
		// because both targets depend on height.
		_infoPanel.height = Mathf.Max(_infoTextDesc.bounds.size.y + _infoTextData.bounds.size.y + _infoTextTitle.bounds.size.y + 20f, 51f);
		_infoPanelTray.pos.y = -_infoPanel.height * 0.5f;

		_currentFocusTween(false);
	}

	private void _buildEquipmentIcons() {
		_equipmentNodes = new List<InventoryNode>();

		// Upgrade sockets stack 20 left of the silhouette at y -80, -27 and +20 from it; cosmetic
		// lines up with the top one; relic, weapon and grimoire form a row 75 apart, 105 in from
		// the stage edge.
		_addEquipmentSlot(CHARACTER_SLOT.BRAIN, _character.pos.x - 20f, _character.pos.y - 80, SPRITE.ui_upgrade_socket);
		_addEquipmentSlot(CHARACTER_SLOT.HEART, _character.pos.x - 20f, _character.pos.y - 27, SPRITE.ui_upgrade_socket);
		_addEquipmentSlot(CHARACTER_SLOT.STOMACH, _character.pos.x - 20f, _character.pos.y + 20, SPRITE.ui_upgrade_socket);

		_addEquipmentSlot(CHARACTER_SLOT.COSMETIC, -_LEFT_SPREAD_X + 5f - 75f, _character.pos.y - 80f, SPRITE.ui_equip_socket);

		_addEquipmentSlot(CHARACTER_SLOT.EQUIP_RELIC, -_LEFT_SPREAD_X + 5f - 75f, -ConstantsApp.STAGE_CENTER_Y + 105f, SPRITE.ui_equip_socket);
		_addEquipmentSlot(CHARACTER_SLOT.EQUIP_WEAPON, -_LEFT_SPREAD_X + 5f, -ConstantsApp.STAGE_CENTER_Y + 105f, SPRITE.ui_equip_socket);
		_addEquipmentSlot(CHARACTER_SLOT.EQUIP_GRIMOIRE, -_LEFT_SPREAD_X + 5f + 75f, -ConstantsApp.STAGE_CENTER_Y + 105f, SPRITE.ui_equip_socket);
	}

	private void _addEquipmentSlot(CHARACTER_SLOT pSlot, float pX, float pY, SPRITE pAsset) {
		ButtonNoMove button = _tray.addElement<ButtonNoMove>(new ButtonNoMove(_tween, ASSET.NONE, pAsset, string.Empty, pX, pY, -5f, 0f, 0f, 0f));
		
		// Reacts on DOWN, so a fake press from _fakeCursorScreenPos triggers the socket as well.
		button.dispatcher.addEventListener(EVENT.DOWN, _onInventoryButtonClicked);

		button.customHitBox(_BUTTON_SIZE, _BUTTON_SIZE);

		InventoryNode node = _tray.addElement<InventoryNode>(new InventoryNode(_tween, -_LEFT_SPREAD_X + _PAGE_TURN_WIDTH, pX, pY, pSlot, _tray, _onInventoryNodeDisplay));

		// The node travels on the button's dispatch data under "data" so the shared handler knows
		// which socket was pressed.
		button.addDispatchData("data", node);

		_equipmentNodes.Add(node);
	}

	/// <summary>
	/// Toggles the pressed node; opening first closes every node, including this one, then reopens
	/// only it. Closing clears _fastRefreshString so the same item refreshes again later.
	/// </summary>
	private void _onInventoryButtonClicked(WMEvent pEvent) {
		InventoryNode node = pEvent.data.getObject<InventoryNode>("data");
		if(node.isOpen()) {
			node.tweenClosed();
			_fastRefreshString = ITEM.NONE;
		} else {
			foreach(InventoryNode n in _equipmentNodes) {
				n.tweenClosed();
			}
			node.tweenOpen();
		}

		node = null;
	}

	/// <summary>
	/// In MAIN the panel is refilled while off-stage and then slid on. In TEXT it slides off using
	/// its old height, and _finishFastInfoRefresh refills it and slides it back.
	/// </summary>
	private void _onInventoryNodeDisplay(ITEM pString) {
		if(pString == _fastRefreshString) {
			return;
		}
		_fastRefreshString = pString;
		switch(_focusState) {
			case _FOCUS_STATE.MAIN:
				_refreshInfoPanel(pString);
				_setFocusState(_FOCUS_STATE.TEXT, false);
			break;
			case _FOCUS_STATE.TEXT:
				// pInstant is false here, so _doFocusTween returns a tween that onComplete can
				// hang on.
				_doFocusTween(ConstantsApp.STAGE_CENTER_Y + _infoPanel.height + 50f, false).onComplete(_finishFastInfoRefresh);
			break;
			default:
			break;
		}
	}

	/// <summary>
	/// Reads _fastRefreshString when the slide-out ends, so an item reported during the slide is
	/// the one shown.
	/// </summary>
	private void _finishFastInfoRefresh() {
		_refreshInfoPanel(_fastRefreshString);
		_doFocusTween(ConstantsApp.STAGE_CENTER_Y - _infoPanel.height * 0.5f - 35f, false);
	}

	/// <summary>
	/// A half-width small nine-slice placed at the slice's top edge plus pOverrideY, so the slice's
	/// height must already be final.
	/// </summary>
	private void _addTitle(NineSliceBase pSlice, string pTitle, float pOverrideY = -10) {
		NineSliceBase title = pSlice.addElement<NineSliceSmall>(new NineSliceSmall(_SUB_PANEL_WIDTH * 0.5f, 0f, 0f, -pSlice.height * 0.5f + pOverrideY, -0.1f));
		ConstantsUI.addGameText(title, pTitle);
	}

	/// <summary>
	/// One row per sheet entry, 15 apart and centred: yOff = -(n*15/2) + 11 + 15i, so 4 rows sit at
	/// -19, -4, 11, 26. An empty value marks a centred header row with a null _statText slot;
	/// otherwise a right-aligned label meets a left-aligned value at x 10 and 13.
	/// </summary>
	private void _buildStatText(Element pElement) {
		CharacterSheet character = ConstantsPlayer.instance.gameData.getCharacterSheet();
		_statText = new TextLocalized[character.Length];
		float baseX = 10f;
		for(int i = 0; i < character.Length; i++) {
			float yOff = -(_statText.Length * 15 * 0.5f) + 11f + 15 * i;
			if(character.values[i] == string.Empty) {
				pElement.addElement<TextLocalized>(new TextLocalized(character.names[i], TextAnchor.MiddleCenter, 0, 0f, 0, baseX, yOff, -0.1f, 0f, 0f, 0f, 0.25f, 0f, 0f, 0f, null));
				_statText[i] = null;
			} else {
				pElement.addElement<TextLocalized>(new TextLocalized("misc_number", TextAnchor.MiddleRight, 0, 0f, 0, baseX, yOff, -0.1f, 0f, 0f, 0f, 0.25f, 0f, 0f, 0f, string.Format(character.formats[i], SolterexCloud.instance.localization.getLocalizationString(character.names[i]))));
				_statText[i] = pElement.addElement<TextLocalized>(new TextLocalized("misc_number", TextAnchor.MiddleLeft, 0, 0f, 0, baseX + 3, yOff, -0.1f, 0f, 0f, 0f, 0.25f, 0f, 0f, 0f, string.Format(character.values[i])));
			}
		}
		// Released once every row is built; only the text elements are kept.
		character.dispose();
		character = null;
	}

	protected override void _onViewportResize() {
		// Title and exit button are pinned to the stage edges, so they are placed again whenever
		// the stage size changes.
		_title.pos.y = -ConstantsApp.STAGE_CENTER_Y + 40f;
		_exitButton.pos.to(ConstantsApp.STAGE_CENTER_X - 57f, -ConstantsApp.STAGE_CENTER_Y + 30f, 0f);
		render();
	}

	protected override void _openScreen() {
		// Opening only triggers a pulse; both opening and closing complete at once.
		_doPulse(2.5f);

		_onOpenComplete();
	}

	protected override void _closeScreen() {
		_onCloseComplete();
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		// Input is ignored unless this screen is on top and open; real mouse input hides the fake
		// cursor.
		if(!_isOnTop || _state != SCREEN_STATE.OPEN) {
			return;
		}

		if(pInput == INPUT_TYPE.MOUSE && !SolterexCloud.instance.input.fakeMouse) {
			_showCursor = false;
		}

		switch(pPhase) {
			case INPUT_PHASE.DOWN:
				switch(pInput) {
					case INPUT_TYPE.PLAYER_UI_CONFIRM:
						// Confirm presses and releases become fake mouse down and up at the
						// cursor, and a press resets the back-out count.
						_safeBackoutCount = 0;
						if(!_fakeButtonDown) {
							_fakeCursorScreenPos(INPUT_PHASE.DOWN);
						} else {
							_fakeCursorScreenPos(INPUT_PHASE.UP);
							_fakeButtonDown = false;
						}
					break;

					case INPUT_TYPE.PLAYER_UI_DENY:
						if(_fakeButtonDown) {
							_fakeCursorScreenPos(INPUT_PHASE.UP);
							_fakeButtonDown = false;
						} else {
							// From 0 this gives -1 and closes; a positive count would absorb that
							// many deny presses first.
							if((_safeBackoutCount -= 1) < 0) {
								ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_CHARACTER);
							}
						}
					break;

					case INPUT_TYPE.PLAYER_INVENTORY:
						ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_CHARACTER);
					break;

					case INPUT_TYPE.MOUSE:
						switch(_focusState) {
							// MAIN asks every node without stopping and closes all only when none
							// refuse and at least one is open. TEXT stops at the first refusal; if
							// none refuse, returning to MAIN slides the panel off.
							case _FOCUS_STATE.MAIN:
								bool closeAll = true;
								bool srcAnyOpen = false;
								foreach(InventoryNode n in _equipmentNodes) {
									if(!n.tryDisplayAllowClose()) {
										closeAll = false;
									}
									if(n.isOpen()) {
										srcAnyOpen = true;
									}
								}
								if(closeAll && srcAnyOpen) {
									foreach(InventoryNode n in _equipmentNodes) {
										n.tweenClosed();
									}
									_fastRefreshString = ITEM.NONE;
								}
							break;

							case _FOCUS_STATE.TEXT:
								closeAll = true;
								foreach(InventoryNode n in _equipmentNodes) {
									if(!n.tryDisplayAllowClose()) {
										closeAll = false;
										break;
									}
								}
								if(closeAll) {
									_setFocusState(_FOCUS_STATE.MAIN, false);
									_fastRefreshString = ITEM.NONE;
								}
							break;
						}
					break;
				}
			break;
			case INPUT_PHASE.UP:
				switch(pInput) {
					case INPUT_TYPE.PLAYER_UI_CONFIRM:
						// Pairs with the fake down sent on the confirm press.
						_fakeCursorScreenPos(INPUT_PHASE.UP);
					break;
				}
			break;
		}
	}

	public override void update(float dt) {
		base.update(dt);

		// Phases wrap at 2π to keep the floats small; the sway repeats about every 18 s, and the
		// star layer moves half as far as the milk (20 against 40) in step. The milk's scale
		// cycles between 0.9 and 1.1 over about 63 s.
		_milkSin += _MILK_RATE * dt;
		_milkSin %= Mathf.PI * 2f;
		_milk.pos.x = Mathf.Sin(_milkSin) * _MILK_AMP;
		_star.pos.x = Mathf.Sin(_milkSin) * _STAR_AMP;

		_milkFadeSin += _MILK_FADE_RATE * dt;
		_milkFadeSin %= Mathf.PI * 2f;
		_milk.scaleY = _milk.scaleX = 1f + Mathf.Sin(_milkFadeSin) * _MILK_FADE_AMP;

		_cursorInput.toPoint(SolterexCloud.instance.input.joystickVectorLeft());

		if(_cursorInput.length > 0f) {
			_showCursor = true;
			if(!_joystickNew) {
				_tween.tween(this, 0.45f, new Dictionary<string, float>{
				 	{ "fakeSpeed", 400f },
				 }, true, EASE.EASE, 0f, "fake");
				_joystickNew = true;
			}

			// Step is stick × fakeSpeed × dt; for example, length 1 at 400 with dt 0.016 moves 6.4
			// units. The result is clamped to the stage, then sent as a fake MOVE.
			_cursorInput.multiply(_fakeSpeed * dt);
			_fakeCursor.pos.addPoint(_cursorInput);
			_fakeCursor.pos.x = Mathf.Clamp(_fakeCursor.pos.x, -ConstantsApp.STAGE_CENTER_X, ConstantsApp.STAGE_CENTER_X);
			_fakeCursor.pos.y = Mathf.Clamp(_fakeCursor.pos.y, -ConstantsApp.STAGE_CENTER_Y, ConstantsApp.STAGE_CENTER_Y);

			_fakeCursorScreenPos(INPUT_PHASE.MOVE);
		} else {
			// An idle stick cancels the ramp and drops the speed to 100, so the next push starts
			// slow.
			_tween.stop(this, "fake");
			_fakeSpeed = 100f;
			_joystickNew = false;
		}

		if(_showCursor) {
			_fakeCursor.alpha = 1f;
		} else {
			_fakeCursor.alpha = 0f;
			_fakeCursor.pos.to(0f, 0f, 0f);
		}
	}

	private void _setFocusState(_FOCUS_STATE pFocusState, bool pInstant) {
		_focusState = pFocusState;
		_currentFocusTween(pInstant);
	}

	private void _currentFocusTween(bool pInstant = false) {
		// Off-stage target is half-height + panel height + 50; on-stage is half-height - half the
		// panel height - 35. Both use the current height, so rerun this after it changes.
		float infoOffY = ConstantsApp.STAGE_CENTER_Y + _infoPanel.height + 50f;
		switch(_focusState) {
			case _FOCUS_STATE.MAIN:
				_doFocusTween(infoOffY, pInstant);
			break;
			case _FOCUS_STATE.TEXT:
				_doFocusTween(ConstantsApp.STAGE_CENTER_Y - _infoPanel.height * 0.5f - 35f, pInstant);
			break;
		}
	}

	/// <summary>
	/// Instant moves set y and return null; otherwise a 0.23 s tween of the panel's y is returned
	/// for chaining.
	/// </summary>
	private WMTweenDef _doFocusTween(float pInfo, bool pInstant) {
		if(pInstant) {
			_infoPanel.pos.y = pInfo;
		} else {
			return _tween.tween(_infoPanel.pos, 0.23f, new Dictionary<string, float> {
				{ "y", pInfo }
			}, true, EASE.EASE);
		}
		return null;
	}

	private void _onButtonExitClicked(WMEvent pEvent) {
		// Clicks are ignored unless the screen is fully open.
		if(_state == SCREEN_STATE.OPEN) {
			ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_CHARACTER);
		}
	}
	
	private void _fakeCursorScreenPos(INPUT_PHASE pPhase) {
		// Projects the cursor through the UI camera into screen pixels and raises a mouse event of
		// the given phase there.
		Vector2 pos = _uiCamera.WorldToScreenPoint(_fakeCursor.rootTransform.position);
		SolterexCloud.instance.input.fakeMouseEvent(pPhase, pos.x, pos.y);
	}
}
