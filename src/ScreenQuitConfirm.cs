/*
 * Shows a small confirmation tray for quitting the current run, offering Yes and No as cursor
 * buttons. Yes, when the screen is OPEN, logs a RunQuit analytics event carrying the player's
 * current depth and dispatches QUIT_GAME. No dispatches CLOSE_QUIT_CONFIRM, so the flow closes
 * this screen and leaves the run going. Controller input can move between the buttons, confirm the
 * highlighted one, or cancel straight to No.
 */
using UnityEngine;

public class ScreenQuitConfirm : ScreenBase
{
    //****************************************
    // VARS
    //****************************************
    private Element _tray;

    //****************************************
    // INIT/DISPOSE
    //****************************************
    public ScreenQuitConfirm(SCREEN pId) : base(pId)
    {

    }
    public override void dispose()
    {
        _tray = null;

        base.dispose();
    }

    //****************************************
    // PROTECTED
    //****************************************
    protected override void _buildScreen()
    {
        // The tray size and all child offsets here are fixed numbers rather than derived from the
        // tray height.
        _tray = this.addElement<NineSliceLarge>
        (
            new NineSliceLarge(240, 50)
        );

        ConstantsUI.addGameText
        (
            _tray.addElement<NineSliceSmall>
            (
                new NineSliceSmall(137, 0, 0, -47)
            ),
            "quit_confirm_title"
        );

        _tray.addElement<TextLocalized>
        (new TextLocalized("quit_confirm_copy", TextAnchor.UpperCenter, 0, 0, 0, 0, -27));

        // Yes is registered with the flag set to false.
        _addCursorButton
        (
            ConstantsUI.buildNineSliceButton
            (
                _tray, _tween, "misc_yes", _onButtonYesClick, -60, 20, "CustomButton", 37), false, -45
        );

        // No is registered with the flag set to true, the reverse of the privacy screen.
        var no = _addCursorButton
        (
            ConstantsUI.buildNineSliceButton
            (
                _tray, _tween, "misc_no", _onButtonNoClick, 60, 20, "CustomButton", 37), true, -45
        );
        // Only No gets the cancel click sound; Yes keeps the button's default.
        no.clickSoundOverride = SOUND.deathstate_sfx_UI_cancel;
    }
    protected override void _openScreen()
    {
        WMTweenUtils.easeBounceIn(_tray, _tween).onComplete(_onOpenComplete);
    }
    protected override void _closeScreen()
    {
        WMTweenUtils.easeBounceOut(_tray, _tween).onComplete(_onCloseComplete);
    }

    //****************************************
    // EVENT HANDLERS
    //****************************************
    protected void _onButtonYesClick(WMEvent pEvent)
    {
        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                // Depth is read from the current game data at click time, so it records how far
                // the run had reached when quitting.
                Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.RunQuit, ConstantsPlayer.instance.gameData.depth, string.Empty);
                ConstantsApp.dispatchFlowEvent(FLOW.QUIT_GAME);
                break;
        }
    }
    protected void _onButtonNoClick(WMEvent pEvent)
    {
        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_QUIT_CONFIRM);
                break;
        }
    }
    /// <summary>
    /// Handled only when topmost, OPEN and on the DOWN phase.
    /// </summary>
    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }
        switch (pPhase)
        {
            case INPUT_PHASE.DOWN:
                switch (pInput)
                {
                    case INPUT_TYPE.UI_RIGHT:
                        _cursorInc();
                        break;
                    case INPUT_TYPE.UI_LEFT:
                        _cursorDec();
                        break;
                    case INPUT_TYPE.PLAYER_UI_CONFIRM:
                        _clickCurrentCursorButton();
                        break;
                    case INPUT_TYPE.PLAYER_UI_DENY:
                        // The handler never reads its event, so passing null is enough to reuse
                        // the No path for the deny input.
                        _onButtonNoClick(null);
                        break;
                }
                break;
        }
    }
}
