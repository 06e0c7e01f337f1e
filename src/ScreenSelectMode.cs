/*
 * Shows a small tray for choosing the game mode: normal, plus endless and insanity when unlocked,
 * with the active mode flagged on its button. On build, _calculateMode reads the active mode from
 * save progress. A press rewrites the save flags and desecration level in _calculateNewGameMode,
 * then closes the screen through a flow event. Insanity needs two presses when the slot has fewer
 * than two insanity visits; the first press only shows a confirmation message. Tray height and
 * button rows are set after the buttons are added, because the count depends on unlocks.
 */
using UnityEngine;

public class ScreenSelectMode : ScreenBase
{
    private NineSliceBase _tray;
    private ScreenSelectMode.MODE _mode;
    /// <summary>
    /// True while the next insanity press should only show the confirmation message instead of
    /// switching mode.
    /// </summary>
    private bool _notifyInsanity;

    public ScreenSelectMode(SCREEN pId)
      : base(pId)
    {
    }

    public override void dispose()
    {
        this._tray = null;
        base.dispose();
    }

    protected override void _buildScreen()
    {
        this._calculateMode();
        this._notifyInsanity = ConstantsPlayer.instance.slotData.getNumInsanityVisits() < 2;
        // A slot already in insanity mode never gets the confirmation step.
        if (this._mode == ScreenSelectMode.MODE.INSANITY)
            this._notifyInsanity = false;
        this._tray = this.addElement<NineSliceLarge>(new NineSliceLarge(170f, 33f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8));
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 0.5f, true);
        int buttonSize = 85;
        int buttonSpreadX = -70;
        // The bool is true only for the button matching the mode found by _calculateMode.
        this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "game_mode_normal", new WMEventDispatcher.EventDelegate(this._onButtonNormal), size: buttonSize), this._mode == ScreenSelectMode.MODE.NORMAL, buttonSpreadX);
        if (ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.ENDLESS_MODE))
            this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "game_mode_endless", new WMEventDispatcher.EventDelegate(this._onButtonEndless), size: buttonSize), this._mode == ScreenSelectMode.MODE.ENDLESS, buttonSpreadX);
        if (ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.FIRST_DEATH))
            this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "game_mode_insanity", new WMEventDispatcher.EventDelegate(this._onButtonInsanity), size: buttonSize), this._mode == ScreenSelectMode.MODE.INSANITY, buttonSpreadX);
        // Height is 33 per button: 33 with normal only, 99 with all three.
        this._tray.height = 33 * this._cursorButtons.Count;
        // The title sits 25 above the tray's top edge, so it must follow the height update.
        ConstantsUI.addGameText(this._tray.addElement<NineSliceSmall>(new NineSliceSmall(150f, 20f, 0.0f, (float)(-(double)this._tray.height * 0.5 - 25.0), -3f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8)), "game_mode_title", TextAnchor.MiddleCenter).setWordWrapWidth(150);
        // Rows start 25 below the tray top and are 32 apart. With three buttons (height 99), y is
        // -24.5, 7.5 and 39.5.
        for (int index = 0; index < this._cursorButtons.Count; ++index)
            this._cursorButtons[index].pos.y = (float)(-(double)this._tray.height * 0.5) + 25f + 32 * index;
    }

    /// <summary>
    /// The hardmode flag wins over the endless flag. With neither set, the mode stays NORMAL.
    /// </summary>
    private void _calculateMode()
    {
        this._mode = ScreenSelectMode.MODE.NORMAL;
        if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) > 0)
        {
            this._mode = ScreenSelectMode.MODE.INSANITY;
        }
        else
        {
            if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) <= 0)
                return;
            this._mode = ScreenSelectMode.MODE.ENDLESS;
        }
    }

    protected override void _openScreen() => WMTweenUtils.easeBounceIn(this._tray, this._tween, true, 0.0f).onComplete(new System.Action(this._onOpenComplete));

    protected override void _closeScreen()
    {
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_pausemenu_close, 0.5f, true);
        WMTweenUtils.easeBounceOut(this._tray, this._tween, false, 0.0f).onComplete(new System.Action(this._onCloseComplete));
    }

    protected void _onButtonNormal(WMEvent pEvent)
    {
        if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
            return;
        this._calculateNewGameMode(ScreenSelectMode.MODE.NORMAL);
        this._doClose();
    }

    protected void _onButtonEndless(WMEvent pEvent)
    {
        if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
            return;
        this._calculateNewGameMode(ScreenSelectMode.MODE.ENDLESS);
        this._doClose();
    }

    private void _onButtonInsanity(WMEvent pEvent)
    {
        // Presses are also ignored while a message is open, which includes the confirmation shown
        // below.
        if (!this._isOnTop || this._state != SCREEN_STATE.OPEN || SolterexCloud.instance.getBool(CLOUD.BOOL_MESSAGE_OPEN))
            return;
        // The first press shows the confirmation and clears the flag. The next press commits the
        // mode.
        if (this._notifyInsanity)
        {
            this._notifyInsanity = false;
            ConstantsUI.instance.showHudMessage("gameplay_message_hardmode_perma_confirm");
        }
        else
        {
            this._calculateNewGameMode(ScreenSelectMode.MODE.INSANITY);
            this._doClose();
        }
    }

    /// <summary>
    /// Clears desecration and both mode flags first, so afterwards at most the chosen mode's flag
    /// is set. Normal leaves all three at 0. Insanity also sets desecration to 3.
    /// </summary>
    private void _calculateNewGameMode(ScreenSelectMode.MODE pMode)
    {
        ConstantsPlayer.instance.gameData.desecration = 0;
        ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.HARDMODE_ACTIVE, 0);
        ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ENDLESS_ACTIVE, 0);
        string pMessageId = string.Empty;
        switch (pMode)
        {
            case ScreenSelectMode.MODE.NORMAL:
                break;
            case ScreenSelectMode.MODE.ENDLESS:
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ENDLESS_ACTIVE, 1);
                break;
            case ScreenSelectMode.MODE.INSANITY:
                ConstantsPlayer.instance.gameData.desecration = 3;
                ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.HARDMODE_ACTIVE, 1);
                break;
        }
        // The sound, a 5-second event wave overlay on "world_zone" and the portal colour update
        // run for every mode, including normal.
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_specialevent_begin);
        ConstantsUI.instance.showHudMessage(pMessageId);
        OverlayManager.instance.addParams(new OverlayParams(eventWaveDuration: 5f), "world_zone");
        ConstantsEvent.instance.setPortalColor();
    }

    /// <summary>
    /// Closing goes through the flow event rather than closing the screen directly.
    /// </summary>
    private void _doClose() => ConstantsApp.dispatchFlowEvent(FLOW.GAMEMODE_CLOSE);

    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        if (!this._isOnTop || this._state != SCREEN_STATE.OPEN || pPhase != INPUT_PHASE.DOWN)
            return;
        switch (pInput)
        {
            case INPUT_TYPE.UI_DOWN:
                this._cursorInc();
                break;
            case INPUT_TYPE.UI_UP:
                this._cursorDec();
                break;
            case INPUT_TYPE.PLAYER_UI_CONFIRM:
                this._clickCurrentCursorButton();
                break;
            // Deny and menu close the screen without touching the mode or the save flags.
            case INPUT_TYPE.PLAYER_UI_DENY:
            case INPUT_TYPE.PLAYER_UI_MENU:
                this._doClose();
                break;
        }
    }

    /// <summary>
    /// NORMAL, INSANITY, ENDLESS: the values _calculateMode picks from and _calculateNewGameMode
    /// applies.
    /// </summary>
    private enum MODE
    {
        NORMAL,
        INSANITY,
        ENDLESS,
    }
}
