/*
 * Runs the in-game HUD: health pips, magic meter, boss health, an inventory button labeled with
 * its current key, a level and status line, four ability slots, a potion slot, messages and money.
 * Building places these on one tray and rings the screen with fog when the world definition asks
 * for it. It then sets the x positions of edge-anchored pieces through _onViewportResize, the
 * override that handles viewport resizes. The level line is refreshed on build and whenever
 * RECALC_LEVEL_DISPLAY is dispatched; the constructor adds that listener and dispose removes it.
 * While on top, input opens menus or triggers ability slots 0 and 1 and the potion, except in
 * VELVET_ROOM.
 */
using UnityEngine;

public class ScreenGameplay : ScreenBase {
	private Element _tray;
	private DisplayMagic _mpMeter;
	private Element _hpMeter;
	private AbilityDisplay[] _abilities;
	private PotionDisplay _potion;
	private TextLocalized _levelDisplay;
	private DisplayMoney _money;
	private TextLocalized _charKey;
	private ButtonBase _characterButton;
	private GameBinding _charInput;
	/// <summary>
	/// Caches the last key name shown, so update rewrites the label only when the binding's name
	/// changes.
	/// </summary>
	private string _lastCharText;

	public ScreenGameplay(SCREEN pId) : base(pId) {
		Analytics.instance.logScreen(pId);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.RECALC_LEVEL_DISPLAY, _refreshLevelDisplay);
	}
	override public void dispose() {
		_tray = null;
		_abilities = null;
		_mpMeter = null;
		_hpMeter = null;
		_charKey = null;
		_lastCharText = null;
		_charInput = null;
		_characterButton = null;
		_potion = null;
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.RECALC_LEVEL_DISPLAY, _refreshLevelDisplay);
		base.dispose();
	}

	override protected void _buildScreen() {
		_tray = addElement(new Element(ASSET.NONE, SPRITE.NONE, "TrayContainer", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
		_hpMeter = _tray.addElement(new DisplayHealthPip(0, -ConstantsApp.STAGE_CENTER_Y + 30, _tween));
		_mpMeter = _tray.addElement(new DisplayMagic(0, ConstantsApp.STAGE_CENTER_Y - 67, _tween));
		_tray.addElement(new DisplayBossHealth(_tween));
		_characterButton = _tray.addElement(new ButtonBase(_tween, ASSET.NONE, SPRITE.hud_button_inventory, string.Empty, 0, ConstantsApp.STAGE_CENTER_Y - 30, -2));
		_characterButton.dispatcher.addEventListener(EVENT.CLICK, _onClickCharacter);

		// Starting empty makes the first update write the key name, unless that name is also
		// empty.
		_lastCharText = string.Empty;
		_charInput = SolterexCloud.instance.input.getGameBinding(INPUT_TYPE.PLAYER_INVENTORY);
		_charKey = ConstantsUI.addGameText(_characterButton, "gameplay_input");
		_charKey.pos.y = 21;

		_levelDisplay = _tray.addElement(new TextLocalized("gameplay_level_info", TextAnchor.UpperRight, 0, 0, 0, 0, -ConstantsApp.STAGE_CENTER_Y + 20));
		_levelDisplay.setColorInt(47, 214, 250, 255);
		WORLD_DEF currentWorldDef = ConstantsPlayer.instance.gameData.currentWorld;

		// Runs only after _levelDisplay exists, because the refresh writes into it.
		_refreshLevelDisplay();

		WorldDefinition curDef = ConstantsLevel.instance.getWorldDef(currentWorldDef);
		if (curDef.doFogLayer()) {
			_fillFogLayer();
		}

		_abilities = new AbilityDisplay[4];
		// Runs one past the array on purpose: indices 0–3 fill the four ability slots, and index 4
		// creates the potion display instead.
		for (int ii = 0; ii <= _abilities.Length; ++ii) {
			if (ii == _abilities.Length) {
				_potion = _tray.addElement(new PotionDisplay(_tween, 0, ConstantsApp.STAGE_CENTER_Y - 5, World.player));
			} else {
				_abilities[ii] = _tray.addElement(new AbilityDisplay(_tween, 0, ConstantsApp.STAGE_CENTER_Y - 5, ii, World.player));
			}
		}

		_tray.addElement(new DisplayMessage(_tween, ConstantsApp.STAGE_CENTER_Y - 45));
		_money = _tray.addElement(new DisplayMoney(0, ConstantsApp.STAGE_CENTER_Y - 7, _tween));

		// The tray is hidden but everything is still built, so later code that positions or clicks
		// these elements still finds them.
		if (ConstantsApp.OPTION_NO_UI) {
			_tray.visible = false;
		}

		// The elements above were placed only on y (x mostly 0); this call sets their x from the
		// stage width.
		_onViewportResize();
	}

	private void _fillFogLayer() {
		float yOff = 0;
		float scale = 0.5f;
		Vector2 ss = new Vector2(ConstantsApp.STAGE_WIDTH, ConstantsApp.STAGE_HEIGHT);

		// This comes to 100 × scale = 50, so fog tiles are spaced 50 apart whatever the stage
		// size.
		int fogBaseSizeX = Mathf.FloorToInt(ss.x / (ss.x / (100 * scale)));
		int fogBaseSizeY = Mathf.FloorToInt(ss.y / (ss.y / (100 * scale)));
		// Columns round up and rows round down. For a 640×360 stage, fogw = ceil(12.8) = 13 and
		// fogh = floor(7.2) = 7.
		int fogw = Mathf.CeilToInt(ss.x / fogBaseSizeX);
		int fogh = Mathf.FloorToInt(ss.y / fogBaseSizeY);

		// With scale 0.5, sineOff is -25 and each tile is pushed 10 past the edge.
		float sineOff = (-50f * scale);
		float fogEdgeShift = 5f * (1f / scale);

		FogLayer fl;
		// The top and bottom rows run from 0 to fogw inclusive, which is 14 tiles each for fogw =
		// 13. Each tile is offset by a sine that is 0 at the corners and 25 at the middle of the
		// edge, mirrored between top and bottom.
		for (int ii = 0; ii <= fogw; ++ii) {
			yOff = (Mathf.Sin((float)ii / fogw * Mathf.PI)) * sineOff;
			fl = _tray.addElement(new FogLayer(_tween, -ss.x * 0.5f + ii * fogBaseSizeX, -ss.y * 0.5f + yOff - fogEdgeShift, scale));
			fl.root.layer = 8;
			fl.render();
			fl = _tray.addElement(new FogLayer(_tween, -ss.x * 0.5f + ii * fogBaseSizeX, ss.y * 0.5f - yOff + fogEdgeShift, scale));
			fl.root.layer = 8;
			fl.render();
		}

		// The side columns skip ii = 0 and ii = fogh; those corner positions are already covered
		// by the rows.
		for (int ii = 1; ii < fogh; ++ii) {
			yOff = (Mathf.Sin((float)ii / fogh * Mathf.PI)) * sineOff;
			fl = _tray.addElement(new FogLayer(_tween, -ss.x * 0.5f + yOff - fogEdgeShift, -ss.y * 0.5f + ii * fogBaseSizeY, scale));
			fl.root.layer = 8;
			fl.render();
			fl = _tray.addElement(new FogLayer(_tween, ss.x * 0.5f - yOff + fogEdgeShift, -ss.y * 0.5f + ii * fogBaseSizeY, scale));
			fl.root.layer = 8;
			fl.render();
		}
	}

	private void _refreshLevelDisplay(WMEvent pEvent = null){
		WORLD_DEF currentWorldDef = ConstantsPlayer.instance.gameData.currentWorld;
		// No level info in VELVET_ROOM or MAIN_MENU, nor past the playlist's end (NONE, while an
		// endless run queues its next stretch); the text is cleared there.
		if (currentWorldDef != WORLD_DEF.VELVET_ROOM && currentWorldDef != WORLD_DEF.MAIN_MENU && currentWorldDef != WORLD_DEF.NONE) {
			string worldName = SolterexCloud.instance.localization.getLocalizationString(ConstantsLevel.instance.getWorldDef(currentWorldDef).mapName);
			int numOfCurrentWorlds = ConstantsPlayer.instance.gameData.getNumWorldsOfType(currentWorldDef);
			// A number is added only when more than one world of this type exists; depth 0 shows
			// as "Name 1".
			if (numOfCurrentWorlds > 1) {
				worldName = worldName + " " + (ConstantsPlayer.instance.gameData.getWorldDepth(currentWorldDef) + 1);
			}
			string desecrationInfo = string.Empty;
			string desecrationText = string.Empty;
			// Endless takes precedence over hard mode. Desecration levels 1–3 show only when
			// neither is active, and any other level adds no line.
			if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) > 0) {
				desecrationInfo = SolterexCloud.instance.localization.getLocalizationString("gameplay_endless_info") + "\n";
			} else if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) == 1) {
				desecrationInfo = SolterexCloud.instance.localization.getLocalizationString("gameplay_insanity_info") + "\n";
			} else {
				switch (ConstantsPlayer.instance.gameData.desecration) {
					case 1:
						desecrationText = SolterexCloud.instance.localization.getLocalizationString("gameplay_desecration_1");
						break;
					case 2:
						desecrationText = SolterexCloud.instance.localization.getLocalizationString("gameplay_desecration_2");
						break;
					case 3:
						desecrationText = SolterexCloud.instance.localization.getLocalizationString("gameplay_desecration_3");
						break;
				}
				if (desecrationText.Length > 0) {
					desecrationInfo = string.Format(SolterexCloud.instance.localization.getLocalizationString("gameplay_desecration_info"), desecrationText) + "\n";
				}
			}
			// Sacred lines are added only with the see-shadow-beings passive, left then right,
			// with a newline after the left one only.
			if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveSeeShadowBeings>()) {
				SACRED_TYPE sac1 = (SACRED_TYPE)(SolterexCloud.instance.getInt(CLOUD.INT_SACRED_L));
				SACRED_TYPE sac2 = (SACRED_TYPE)(SolterexCloud.instance.getInt(CLOUD.INT_SACRED_R));
				if (sac1 != SACRED_TYPE.NONE) {
					desecrationInfo += SolterexCloud.instance.localization.getLocalizationString("gameplay_sacred_" + sac1.ToString()) + "\n";
				}
				if (sac2 != SACRED_TYPE.NONE) {
					desecrationInfo += SolterexCloud.instance.localization.getLocalizationString("gameplay_sacred_" + sac2.ToString());
				}
			}
			// The depth flag is shown 1-based.
			_levelDisplay.setText("gameplay_level_info", worldName, ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DEPTH) + 1, desecrationInfo);
		} else {
			_levelDisplay.setText(string.Empty);
		}
	}

	override protected void _onViewportResize() {
		float left = 0;
		_characterButton.pos.x = -ConstantsApp.STAGE_CENTER_X + 25;
		_hpMeter.pos.x = -ConstantsApp.STAGE_CENTER_X + 30;
		_levelDisplay.pos.x = ConstantsApp.STAGE_CENTER_X - 30;
		_mpMeter.pos.x = left - ConstantsApp.STAGE_CENTER_X + 50;
		for (int ii = 0; ii < _abilities.Length; ++ii) {
			// Ability slots are 46 apart starting 90 from the left edge, so slot 3 sits at the
			// left edge + 228.
			_abilities[ii].pos.x = left - ConstantsApp.STAGE_CENTER_X + 90 + 46 * ii;
		}
		// The potion and money are anchored to the right edge.
		_potion.pos.x = ConstantsApp.STAGE_CENTER_X - 10;
		_money.pos.x = ConstantsApp.STAGE_CENTER_X - 60;
	}

	protected void _onClickCharacter(WMEvent pEvent) {
		if (_isOnTop) {
			ConstantsApp.dispatchFlowEvent(FLOW.OPEN_CHARACTER);
		}
	}

	override protected void _openScreen() {
		_onOpenComplete();
	}

	override protected void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		if (!_isOnTop) {
			return;
		}
		switch (pPhase) {
			case (INPUT_PHASE.UP):
				switch (pInput) {
					case (INPUT_TYPE.PLAYER_UI_MENU):
						ConstantsApp.dispatchFlowEvent(FLOW.OPEN_GAMEPLAY_MENU);
						break;
					case (INPUT_TYPE.PLAYER_ABILITY):
						// In VELVET_ROOM the ability, relic and potion keys do nothing, while the
						// menu and inventory keys still work.
						if (ConstantsPlayer.instance.gameData.currentWorld != WORLD_DEF.VELVET_ROOM) {
							// The ability key fires slot 0 and the relic key slot 1; slots 2 and 3
							// have no key here.
							_abilities[0].doClick();
						}
						break;
					case (INPUT_TYPE.PLAYER_RELIC):
						if (ConstantsPlayer.instance.gameData.currentWorld != WORLD_DEF.VELVET_ROOM) {
							_abilities[1].doClick();
						}
						break;
					case (INPUT_TYPE.PLAYER_POTION):
						if (ConstantsPlayer.instance.gameData.currentWorld != WORLD_DEF.VELVET_ROOM) {
							_potion.doClick();
						}
						break;
					case (INPUT_TYPE.PLAYER_INVENTORY):
						ConstantsApp.dispatchFlowEvent(FLOW.OPEN_CHARACTER);
						break;
				}
				break;
		}
	}

	override public void update(float dt) {
		base.update(dt);
		// Polled every frame, so a rebind shows on the button without needing an event.
		string charText = _charInput.localizedNameShort;
		if (charText != _lastCharText) {
			_lastCharText = charText;
			_charKey.setText("gameplay_input", _lastCharText);
		}
	}
}
