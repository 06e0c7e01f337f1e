/*
 * Builds a three-column tray: general cutscenes, per-character ending cutscenes and character info
 * pages, plus a done button, and drives pad and keyboard navigation across it. _buildScreen adds
 * every button through _addCursorButton in a fixed order: three cutscenes, ten endings, ten
 * characters, then done. It saves the cursor index after each of the first two columns in
 * _cutoffCutscene1 and _cutoffCutscene2. _onEventInput moves between columns by index arithmetic
 * that depends on that order and those cutoffs. Locked entries still get a button, showing the
 * shared locked text, but carry no "data", so their click handlers return early.
 */
using UnityEngine;

public class ScreenSelectCharInfo : ScreenBase
{
    private const float _SPREAD = 170f;
    private const float _CUTSCENE_OFFSET = -10f;
    private const int _WIDTH = 135;
    private const float _OFFSETX = -80f;
    private NineSliceBase _tray;
    /// <summary>
    /// Cursor index read right after the three cutscene buttons are added; navigation treats it as
    /// the bottom of the first column.
    /// </summary>
    private int _cutoffCutscene1;
    /// <summary>
    /// Cursor index read right after the ten ending buttons; navigation treats it as the bottom of
    /// the middle column.
    /// </summary>
    private int _cutoffCutscene2;

    public ScreenSelectCharInfo(SCREEN pId)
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
        // Every later position is computed from this tray's height. Rows run from -height/2 at the
        // top toward +height/2 at the bottom.
        NineSliceBase tray = this._tray = this.addElement<NineSliceLarge>(new NineSliceLarge(500f, 363f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8));
        ConstantsUI.addGameText(tray.addElement<NineSliceSmall>(new NineSliceSmall(150f, 0.0f, 0.0f, (float)(-(double)tray.height * 0.5 - 23.0), -3f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8)), "char_info_select_title", TextAnchor.MiddleCenter);
        // First row's y: -363/2 + 25 = -156.5. Row n sits at -156.5 + 32n, so row 9 is at 131.5.
        float pOrigin = (float)(-(double)tray.height * 0.5) + 25f;
        ConstantsUI.addGameText(tray, "char_info_select_cutscene_title", TextAnchor.MiddleCenter).pos.to(-95f, -tray.height * 0.5f, 0.0f);
        int cutsceneRow = 0;
        // The intro is always available. Each column gets its own row counter, passed by ref, so
        // every column starts at row 0.
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_INTRO, true, ref cutsceneRow, -170f, pOrigin);
        // The outro needs at least one win. The next entry needs a win at desecration 3.
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_OUTRO, ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.WINS) > 0, ref cutsceneRow, -170f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_END_DESECRATION_3, ConstantsPlayer.instance.slotData.getWinsAtDesecration(3) > 0, ref cutsceneRow, -170f, pOrigin);
        // Must be read after the third cutscene button and before any ending button is added.
        this._cutoffCutscene1 = this._cursorMaxIndex;
        int endingRow = 0;
        // The ending column sits at x 0. Each ending opens only when _playerEnd holds for that
        // character.
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_SEEKER, this._playerEnd(PLAYER_TYPE.SEEKER), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_SCAR, this._playerEnd(PLAYER_TYPE.SCAR), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_SCIENTIST, this._playerEnd(PLAYER_TYPE.SCIENTIST), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_BRAWLER, this._playerEnd(PLAYER_TYPE.BRAWLER), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_STARCREEP, this._playerEnd(PLAYER_TYPE.STARCREEP), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_PRIEST, this._playerEnd(PLAYER_TYPE.PRIEST), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_EMBALMER, this._playerEnd(PLAYER_TYPE.EMBALMER), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_EYE, this._playerEnd(PLAYER_TYPE.EYE), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_PUMPKIN, this._playerEnd(PLAYER_TYPE.PUMPKIN), ref endingRow, 0.0f, pOrigin);
        this._addCutsceneButton(CUTSCENE_ID.CUTSCENE_PLAYER_END_SKELETON_KING, this._playerEnd(PLAYER_TYPE.SKELETON_KING), ref endingRow, 0.0f, pOrigin);
        // Must be read after the last ending button and before the first character button.
        this._cutoffCutscene2 = this._cursorMaxIndex;
        ConstantsUI.addGameText(tray, "char_info_select_char_title", TextAnchor.MiddleCenter).pos.to(180f, -tray.height * 0.5f, 0.0f);
        int playerRow = 0;
        // SEEKER passes UNLOCK.NONE, so it is always shown unlocked.
        this._addPlayerButton(PLAYER_TYPE.SEEKER, UNLOCK.NONE, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.SCAR, UNLOCK.PLAYER_SCAR, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.SCIENTIST, UNLOCK.PLAYER_SCIENTIST, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.BRAWLER, UNLOCK.PLAYER_BRAWLER, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.STARCREEP, UNLOCK.PLAYER_STARCREEP, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.PRIEST, UNLOCK.PLAYER_PRIEST, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.EMBALMER, UNLOCK.PLAYER_EMBALMER, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.EYE, UNLOCK.PLAYER_EYE, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.PUMPKIN, UNLOCK.PLAYER_PUMPKIN, ref playerRow, 170f, pOrigin);
        this._addPlayerButton(PLAYER_TYPE.SKELETON_KING, UNLOCK.PLAYER_SKELETON_KING, ref playerRow, 170f, pOrigin);
        // Added last, so it holds the highest cursor index, which navigation uses as the done
        // target. It sits at y = 181.5 - 5 = 176.5.
        this._addCursorButton(ConstantsUI.buildNineSliceButton(tray, this._tween, "misc_done", new WMEventDispatcher.EventDelegate(this._onButtonResumeClick), -10f, tray.height * 0.5f - 5f, "CustomButton", 135), false, -80f);
    }

    /// <summary>
    /// Returns true only when the slot has at least 2 total wins and the character's end-game stats
    /// exist with totalWins above zero. With 0 or 1 total wins, every ending stays locked whatever
    /// the per-character stats say.
    /// </summary>
    private bool _playerEnd(PLAYER_TYPE pPlayer)
    {
        if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.WINS) < 2)
            return false;
        DataPlayer playerEndGameStat = ConstantsPlayer.instance.slotData.getPlayerEndGameStats(pPlayer);
        if (playerEndGameStat == null)
            return false;
        int totalWins = playerEndGameStat.totalWins;
        playerEndGameStat = null;
        return totalWins > 0;
    }

    /// <summary>
    /// The text id comes from the enum name, e.g. "player_name_SCAR", or becomes the shared locked
    /// text. pIndex is post-incremented, so calls sharing one counter stack 32 units apart. x is
    /// shifted 10 right of pX.
    /// </summary>
    private void _addPlayerButton(PLAYER_TYPE pType, UNLOCK pUnlock, ref int pIndex, float pX, float pOrigin)
    {
        bool isUnlocked = pUnlock == UNLOCK.NONE || ConstantsPlayer.instance.slotData.getUnlockStatus(pUnlock);
        string pTextId = "player_name_" + pType.ToString();
        if (!isUnlocked)
            pTextId = "char_info_select_locked";
        ButtonBase button = this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, pTextId, new WMEventDispatcher.EventDelegate(this._onPlayerButton), pX + 10f, pOrigin + 32 * pIndex++, "CustomButton", 135), false, -80f, spreadZ: -5f);
        // Only unlocked buttons carry "data", which is the key _onPlayerButton checks before
        // acting.
        if (isUnlocked)
            button.addDispatchData("data", pType);
    }

    /// <summary>
    /// Stores the chosen character in the cloud int before dispatching CHAR_INFO_OPEN, so the value
    /// is already set when that flow event is handled.
    /// </summary>
    private void _onPlayerButton(WMEvent pEvent)
    {
        if (!pEvent.data.ContainsKey("data"))
            return;
        SolterexCloud.instance.setInt(CLOUD.INT_PLAYER_INFO_TYPE, (int)pEvent.data.getValue<PLAYER_TYPE>("data"));
        ConstantsApp.dispatchFlowEvent(FLOW.CHAR_INFO_OPEN);
    }

    /// <summary>
    /// Mirrors _addPlayerButton, but shifts x 10 left of pX. Text ids look like
    /// "char_info_select_CUTSCENE_INTRO". Buttons that aren't available get no "data".
    /// </summary>
    private void _addCutsceneButton(CUTSCENE_ID pId, bool pAvail, ref int pIndex, float pX, float pOrigin)
    {
        string pTextId = "char_info_select_" + pId.ToString();
        if (!pAvail)
            pTextId = "char_info_select_locked";
        ButtonBase button = this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, pTextId, new WMEventDispatcher.EventDelegate(this._onCutsceneButton), pX - 10f, pOrigin + 32 * pIndex++, "CustomButton", 135), false, -80f, spreadZ: -5f);
        if (pAvail)
            button.addDispatchData("data", pId);
    }

    private void _onCutsceneButton(WMEvent pEvent)
    {
        if (!pEvent.data.ContainsKey("data"))
            return;
        // Plays the stored cutscene, passing FLOW.NONE as the flow argument.
        ConstantsApp.gotoCutscene(pEvent.data.getValue<CUTSCENE_ID>("data"), FLOW.NONE);
    }

    protected override void _openScreen() => WMTweenUtils.easeBounceIn(this._tray, this._tween, true, 0.0f).onComplete(new System.Action(this._onOpenComplete));

    protected override void _closeScreen() => WMTweenUtils.easeBounceOut(this._tray, this._tween, false, 0.0f).onComplete(new System.Action(this._onCloseComplete));

    /// <summary>
    /// Shared by the done button and the deny/menu inputs, which pass null. Ignored unless this
    /// screen is on top and open.
    /// </summary>
    protected void _onButtonResumeClick(WMEvent pEvent)
    {
        if (!this._isOnTop || this._state != SCREEN_STATE.OPEN || this._state != SCREEN_STATE.OPEN)
            return;
        ConstantsApp.dispatchFlowEvent(FLOW.CHAR_INFO_SELECT_CLOSE);
    }

    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        // Only the press-down phase is handled, so a held or released input moves the cursor once.
        if (!this._isOnTop || this._state != SCREEN_STATE.OPEN || pPhase != INPUT_PHASE.DOWN)
            return;
        // With all 24 buttons, indices are 0-2 cutscenes, 3-12 endings, 13-22 characters and 23
        // done. If _cursorMaxIndex is the last index added, the cutoffs are 2 and 12.
        switch (pInput)
        {
            case INPUT_TYPE.UI_DOWN:
                // Down from the bottom of the cutscene or ending column jumps straight to done.
                // Anywhere else it steps to the next index.
                if (this._currentCursorIndex == this._cutoffCutscene1 || this._currentCursorIndex == this._cutoffCutscene2)
                {
                    this._currentCursorIndex = this._cursorMaxIndex;
                    break;
                }
                this._cursorInc();
                break;
            case INPUT_TYPE.UI_UP:
                // Up from done lands on the last ending, not on the last character.
                if (this._currentCursorIndex == this._cursorMaxIndex)
                {
                    this._currentCursorIndex = this._cutoffCutscene2;
                    break;
                }
                // Up is blocked at the top of the ending and character columns, so the cursor
                // can't run into the bottom of the previous column.
                if (this._currentCursorIndex == this._cutoffCutscene2 + 1 || this._currentCursorIndex == this._cutoffCutscene1 + 1)
                    break;
                this._cursorDec();
                break;
            case INPUT_TYPE.UI_RIGHT:
                if (this._currentCursorIndex == this._cursorMaxIndex)
                    break;
                // From the cutscene column, adding cutoff1 + 1 (3) keeps the row: 1 becomes 4.
                if (this._currentCursorIndex <= this._cutoffCutscene1)
                {
                    this._currentCursorIndex += this._cutoffCutscene1 + 1;
                    break;
                }
                // Characters are the rightmost column, so Right does nothing there.
                if (this._currentCursorIndex > this._cutoffCutscene2)
                    break;
                // An ending moves to the character on the same row: 5 becomes 15.
                this._currentCursorIndex += 10;
                break;
            case INPUT_TYPE.UI_LEFT:
                if (this._currentCursorIndex == this._cursorMaxIndex)
                    break;
                if (this._currentCursorIndex <= this._cutoffCutscene2)
                {
                    // Endings on rows 3 and below have no cutscene beside them, so they go to the
                    // last cutscene (9 becomes 2). Rows 0-2 step back 3 (4 becomes 1). Cutscenes
                    // ignore Left.
                    if (this._currentCursorIndex > this._cutoffCutscene1 + 3)
                    {
                        this._currentCursorIndex = this._cutoffCutscene1;
                        break;
                    }
                    if (this._currentCursorIndex <= this._cutoffCutscene1)
                        break;
                    this._currentCursorIndex -= 3;
                    break;
                }
                // A character moves to the ending on the same row: 17 becomes 7.
                this._currentCursorIndex -= 10;
                break;
            case INPUT_TYPE.PLAYER_UI_CONFIRM:
                this._clickCurrentCursorButton();
                break;
            case INPUT_TYPE.PLAYER_UI_DENY:
            case INPUT_TYPE.PLAYER_UI_MENU:
                this._onButtonResumeClick(null);
                break;
        }
    }
}
