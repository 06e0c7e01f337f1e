/*
 * Asks the player to confirm forfeiting the current run. "Yes" logs the run depth to analytics,
 * closes this prompt and the gameplay menu, clears screenshot permission and sets the shared
 * player HP to 0. "No" and the deny input only close the prompt. Buttons respond only while the
 * state is OPEN, and input only while the screen is also on top.
 */
using UnityEngine;

public class ScreenForfeitConfirm : ScreenBase {
	private Element _tray;

	public ScreenForfeitConfirm(SCREEN pId) : base(pId) {}

	override public void dispose() {
		_tray = null;
		base.dispose();
	}

	override protected void _buildScreen() {
		_tray = addElement(new NineSliceLarge(240, 50, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 8));
		ConstantsUI.addGameText(_tray.addElement(new NineSliceSmall(137, 0, 0, -47, -3f)), "forfeit_confirm_title");
		_tray.addElement(new TextLocalized("forfeit_confirm_copy", TextAnchor.UpperCenter, 0, 0, 0, 0, -27));

		_addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_yes", _onButtonYesClick, -60, 20), false, -45);
		ButtonBase noButton = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_no", _onButtonNoClick, 60, 20), true, -45);
		// "No" plays the cancel sound in place of the usual click sound.
		noButton.clickSoundOverride = SOUND.deathstate_sfx_UI_cancel;
	}

	override protected void _openScreen() {
		WMTweenUtils.easeBounceIn(_tray, _tween).onComplete(_onOpenComplete);
	}

	override protected void _closeScreen() {
		WMTweenUtils.easeBounceOut(_tray, _tween).onComplete(_onCloseComplete);
	}

	protected void _onButtonYesClick(WMEvent pEvent) {
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.RunForfeit, ConstantsPlayer.instance.gameData.depth);
		// Both menus are closed first. The forfeit itself is carried out by writing 0 to the cloud
		// HP value, not by calling into gameplay. Screenshot permission is cleared here, and
		// ScreenEndGame sets it back to true when it builds.
		ConstantsApp.dispatchFlowEvent(FLOW.FORFEIT_CLOSE);
		ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_GAMEPLAY_MENU);
		SolterexCloud.instance.setBool(CLOUD.BOOL_ALLOW_SCREENSHOT, false);
		SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_HP, 0);
	}

	protected void _onButtonNoClick(WMEvent pEvent) {
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		ConstantsApp.dispatchFlowEvent(FLOW.FORFEIT_CLOSE);
	}

	override protected void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) {
			return;
		}
		switch (pPhase) {
			case (INPUT_PHASE.UP):
				switch (pInput) {
					// Left and right step between "yes" and "no" in the order they were added.
					case (INPUT_TYPE.UI_RIGHT):
						_cursorInc();
						break;
					case (INPUT_TYPE.UI_LEFT):
						_cursorDec();
						break;
					case (INPUT_TYPE.PLAYER_UI_CONFIRM):
						_clickCurrentCursorButton();
						break;
					case (INPUT_TYPE.PLAYER_UI_DENY):
						_onButtonNoClick(null);
						break;
				}
				break;
		}
	}
}
