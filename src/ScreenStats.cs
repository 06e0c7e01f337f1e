/*
 * Builds a stats screen that logs an analytics event, gets two parallel string lists from the
 * player's slot data, sizes a large tray to their row count, and shows them as right- and
 * left-aligned text columns under a title tab with one done button. Opening and closing run bounce
 * tweens on the tray. The done button and the deny input both dispatch the close-stat flow event,
 * but only while the screen is open and on top.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenStats : ScreenBase
{
    NineSliceBase _tray;

    public ScreenStats(SCREEN pId) : base(pId) { }

    public override void dispose()
    {
        _tray = null;
        base.dispose();
    }

    protected override void _buildScreen()
    {
        Analytics.instance.logEvent(ANALYTICS_CATEGORY.LIBRARY_ITEM_LAUNCH, ANALYTICS_ACTION.StatScreen, string.Empty);

        List<string> list1 = new List<string>(), list2 = new List<string>();
        ConstantsPlayer.instance.slotData.gameplayStatString(ref list1, ref list2);
        // Height grows 10 units per row plus 70 of padding; for example, 5 rows give a 120-high
        // tray.
        _tray = addElement(new NineSliceLarge(200, list1.Count * 10 + 70));
        // Uses the height just computed, so the title sits 25 units beyond the tray's edge.
        NineSliceBase tray = _tray.addElement(new NineSliceSmall(100, 0, 0, -_tray.height * 0.5f - 25, -3f));
        ConstantsUI.addGameText(tray, "stats_title");

        _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_done", _onButtonDoneClick), false, -65f);
        for (int i = 0; i < _cursorButtons.Count; i++)
        {
            // Spaces buttons 33 units apart, starting 10 units in from the edge opposite the
            // title.
            _cursorButtons[i].pos.y = _tray.height * 0.5f - 10 - 33 * i;
        }

        float col2 = 45;
        // Both columns meet at x = 45, with the second column starting 3 units past it, so each
        // entry in list1 ends beside its matching entry in list2.
        _tray.addElement(new TextLocalized("misc_long", TextAnchor.UpperRight, 0, 0f, 0, col2, -_tray.height * 0.5f + 10f, -5f, 0f, 0f, 0f, 0.25f, 0f, 0f, 0f, _buildString(list1)));
        _tray.addElement(new TextLocalized("misc_long", TextAnchor.UpperLeft, 0, 0f, 0, col2 + 3, -_tray.height * 0.5f + 10f, -5f, 0f, 0f, 0f, 0.25f, 0f, 0f, 0f, _buildString(list2)));
        list1 = null;
        list2 = null;
    }

    string _buildString(List<string> pString)
    {
        string text = string.Empty;
        for (int i = 0; i < pString.Count; i++)
        {
            // Every entry, the last included, ends in a newline, and an empty list gives an empty
            // string.
            text += pString[i] + "\n";
        }
        return text;
    }

    protected override void _openScreen() { WMTweenUtils.easeBounceIn(_tray, _tween, true).onComplete(_onOpenComplete); }
    protected override void _closeScreen() { WMTweenUtils.easeBounceOut(_tray, _tween, false).onComplete(_onCloseComplete); }
    protected void _onButtonDoneClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN) { return; }

        switch (_state)
        {
            case SCREEN_STATE.OPEN: ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_STAT_SCREEN); break;
        }
    }

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN) { return; }

        // Only the DOWN phase acts, so a held input closes or confirms once.
        switch (pPhase)
        {
            case INPUT_PHASE.DOWN:
                switch (pInput)
                {
                    case INPUT_TYPE.PLAYER_UI_CONFIRM: _clickCurrentCursorButton(); break;
                    case INPUT_TYPE.PLAYER_UI_DENY: ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_STAT_SCREEN); break;
                }
                break;
        }
    }
}
