/*
 * Shows a modal tray asking the player to accept or decline analytics, with a title, localized
 * body text and two cursor buttons that can be driven by pointer or by left/right and confirm
 * input. Opening and closing bounce the tray in or out, and the base class is told when each tween
 * completes. Either button, when the screen is OPEN, stores the choice in the app preferences,
 * saves them, turns the analytics singleton on or off to match, and dispatches PRIVACY_CLOSE so
 * the app flow can dismiss the screen.
 */
using UnityEngine;

public class ScreenPrivacy : ScreenBase
{
    //****************************************
    // CONSTS
    //****************************************
    private const int _TRAY_WIDTH = 250;

    //****************************************
    // VARS
    //****************************************
    private NineSliceLarge _tray;

    //****************************************
    // INIT/DISPOSE
    //****************************************
    public ScreenPrivacy(SCREEN pId) : base(pId)
    {

    }
    public override void dispose()
    {
        // Only the reference is dropped here; the tray itself is a child element and is left to
        // the base dispose.
        _tray = null;

        base.dispose();
    }

    //****************************************
    // PROTECTED
    //****************************************
    protected override void _buildScreen()
    {
        // The tray height drives every vertical offset below: the title sits 20 units beyond one
        // edge, the copy 10 units inside that edge, and both buttons 15 units inside the opposite
        // edge.
        _tray = this.addElement<NineSliceLarge>
        (
            new NineSliceLarge(_TRAY_WIDTH, 110, 0, 0, 5)
        );

        ConstantsUI.addGameText
        (
            _tray.addElement<NineSliceSmall>
            (
                new NineSliceSmall(180, 0, 0, -_tray.height * 0.5f - 20)
            ),
            "privacy_title"
        );

        // Wrapping at the tray width keeps the copy inside the tray.
        _tray.addElement<TextLocalized>
        (new TextLocalized("privacy_copy", TextAnchor.UpperCenter, 0, 0, 0, 0, -_tray.height * 0.5f + 10)).setWordWrapWidth(_TRAY_WIDTH);

        // Confirm is registered with the flag set to true and deny with false; both sit 70 units
        // either side of centre.
        _addCursorButton
        (
            ConstantsUI.buildNineSliceButton
            (_tray, _tween, "privacy_confirm", _onButtonYesClick, -70, _tray.height * 0.5f - 15, "CustomButton", 70), true, -55
        );

        _addCursorButton
        (
            ConstantsUI.buildNineSliceButton
            (_tray, _tween, "privacy_deny", _onButtonNoClick, 70, _tray.height * 0.5f - 15, "CustomButton", 70), false, -55
        );
    }
    protected override void _openScreen()
    {
        // _onOpenComplete runs only when the tween ends, so the state reaches OPEN only after the
        // tray has finished bouncing in.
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
        // Clicks in any state other than OPEN are ignored.
        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                _setPrefs(true);
                _onClose();
                break;
        }
    }
    protected void _onButtonNoClick(WMEvent pEvent)
    {
        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                _setPrefs(false);
                _onClose();
                break;
        }
    }

    //****************************************
    // OTHER
    //****************************************
    private void _setPrefs(bool pPrefs)
    {
        // Computed before the preference is overwritten. For example, stored false and accepting
        // gives true and logs once; stored true and accepting again gives false; declining never
        // logs.
        bool firstTimeAccepting = !ConstantsApp.prefs.analytics && pPrefs == true;

        ConstantsApp.prefs.analytics = pPrefs;
        ConstantsApp.savePreferences();

        // Analytics is switched on before the accept event is logged.
        Analytics.instance.enabled = pPrefs;

        if (firstTimeAccepting)
            Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.AcceptPrivacy, string.Empty);
    }
    private void _onClose()
    {
        ConstantsApp.dispatchFlowEvent(FLOW.PRIVACY_CLOSE);
    }
    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        // Input is dropped unless this screen is topmost and fully open, and only the DOWN phase
        // is handled.
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }
        switch (pPhase)
        {
            case INPUT_PHASE.DOWN:
                switch (pInput)
                {
                    case INPUT_TYPE.PLAYER_UI_CONFIRM:
                        _clickCurrentCursorButton();
                        break;
                    case INPUT_TYPE.UI_RIGHT:
                        _cursorInc();
                        break;
                    case INPUT_TYPE.UI_LEFT:
                        _cursorDec();
                        break;
                }
                break;
        }
    }
}
