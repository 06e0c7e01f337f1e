/// <summary>
/// Shows a yes/no prompt before a save is deleted. Building the tray plays a delete sound and adds
/// two cursor buttons, and opening and closing bounce the tray in and out. Each choice logs an
/// analytics event with the default slot and then dispatches DELETE_CONFIRM_CLOSE. Only "yes" also
/// broadcasts DELETE_CONFIRM_YES through the cloud dispatcher, so the deletion hangs on that event,
/// not on the close. Clicks and input are ignored unless the state is OPEN, so nothing fires during
/// the bounce tweens.
/// </summary>
public class ScreenDeleteConfirm : ScreenBase {
	private Element _tray;

	public ScreenDeleteConfirm(SCREEN pId) : base(pId) {}

	override public void dispose() {
		_tray = null;
		base.dispose();
	}

	override protected void _buildScreen() {
		_tray = addElement(new NineSliceLarge(192, 25, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 8));
		ConstantsUI.addGameText(_tray.addElement(new NineSliceSmall(137, 0, 0, -32, -3f)), "misc_are_you_sure");

		SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_deletesave);
		_addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_yes", _onButtonYesClick, -57, 3), false, -45);
		ButtonBase noButton = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_no", _onButtonNoClick, 57, 3), true, -45);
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
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.SAVE_GAME, ANALYTICS_ACTION.DeleteYes, ConstantsApp.prefs.defaultSlot);
		_onDelete();
	}

	protected void _onButtonNoClick(WMEvent pEvent) {
		if (_state != SCREEN_STATE.OPEN) {
			return;
		}
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.SAVE_GAME, ANALYTICS_ACTION.DeleteNo, ConstantsApp.prefs.defaultSlot);
		_onBackOut();
	}

	private void _onDelete(){
		// The confirmation is broadcast before the close flow event, so it goes out even though
		// the screen starts closing right after.
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.DELETE_CONFIRM_YES));
		ConstantsApp.dispatchFlowEvent(FLOW.DELETE_CONFIRM_CLOSE);
	}

	private void _onBackOut(){
		ConstantsApp.dispatchFlowEvent(FLOW.DELETE_CONFIRM_CLOSE);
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
						// Deny backs out without logging the DeleteNo event that the No button
						// logs.
						_onBackOut();
						break;
					case (INPUT_TYPE.UI_RIGHT):
						// Buttons were added yes then no, so right moves toward "no" and left
						// toward "yes".
						_cursorInc();
						break;
					case (INPUT_TYPE.UI_LEFT):
						_cursorDec();
						break;
				}
				break;
		}
	}
}
