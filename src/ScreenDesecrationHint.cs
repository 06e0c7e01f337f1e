/*
 * Shows a hint about the desecration altar, made of a tray with localized text, an animated statue
 * and one "understand" button. Confirming or denying both record QUEST_DESECRATION_HINT as 1 in
 * the slot's progress and dispatch DESECRATION_HINT_CLOSE. Input counts only while the screen is
 * on top and OPEN.
 */
using UnityEngine;

public class ScreenDesecrationHint : ScreenBase {
	private NineSliceBase _tray;

	public ScreenDesecrationHint(SCREEN pId) : base(pId) {}

	override public void dispose() {
		_tray = null;
		base.dispose();
	}

	override protected void _buildScreen() {
		_tray = addElement(new NineSliceLarge(250, 200, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 8));
		_tray.addElement(new TextLocalized("des_hint_text", TextAnchor.UpperCenter, 0, 0, 0, 0, 30, -1));
		AnimatedElement animStatue = _tray.addElement(new AnimatedElement(ASSET.Fixtures, string.Empty, 0, 20, 0, 0, 0, 0, 2));
		animStatue.animate(ANIM.Fixtures_hardmode_altar_idle);
		// Unscaled time keeps the statue moving even when the game's time scale is changed, for
		// example set to 0 while paused.
		animStatue.animator.updateMode = AnimatorUpdateMode.UnscaledTime;

		_addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "des_hint_understand", _onButtonDoneClick, 0, 0, "CustomButton", 90), false, -65);

		for (int ii = 0; ii < _cursorButtons.Count; ++ii) {
			// Stacks buttons down from near the tray's top. With a tray height of 200, the first
			// button sits at y = 100 - 10 = 90, and each further button would sit 33 lower.
			_cursorButtons[ii].pos.y = _tray.height * 0.5f - 10 - (33 * ii);
		}
	}

	override protected void _openScreen() {
		WMTweenUtils.easeBounceIn(_tray, _tween).onComplete (_onOpenComplete);
	}

	override protected void _closeScreen() {
		WMTweenUtils.easeBounceOut(_tray, _tween).onComplete (_onCloseComplete);
	}

	protected void _onButtonDoneClick(WMEvent pEvent) {
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) {
			return;
		}
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_DESECRATION_HINT, 1);
		ConstantsApp.dispatchFlowEvent(FLOW.DESECRATION_HINT_CLOSE);
	}

	override protected void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) {
			return;
		}
		switch (pPhase) {
			case (INPUT_PHASE.UP):
				switch (pInput) {
					case (INPUT_TYPE.PLAYER_UI_CONFIRM):
						_clickCurrentCursorButton();
						break;
					case (INPUT_TYPE.PLAYER_UI_DENY):
						// Deny takes the same path as the button, so backing out also marks the
						// hint as seen.
						_onButtonDoneClick(null);
						break;
				}
				break;
		}
	}
}
