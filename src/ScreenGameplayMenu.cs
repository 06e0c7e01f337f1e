/*
 * Runs the in-game pause menu: a bouncing tray with a title tab above it and a column of buttons,
 * each of which dispatches a flow event rather than acting itself. _buildScreen creates the
 * buttons in cursor order and then stacks them vertically. _openScreen and _closeScreen tween the
 * tray and pass on to the base completion callbacks. Every click and key handler first checks that
 * this screen is on top and fully open, so input during a tween or under another screen is
 * dropped.
 */
using System;
using UnityEngine;

public class ScreenGameplayMenu : ScreenBase
{
  private NineSliceBase _tray;

  public ScreenGameplayMenu(SCREEN pId) : base(pId)
  {
  }

  public override void dispose()
  {
    this._tray = null;
    base.dispose();
  }

  protected override void _buildScreen()
  {
    // The forfeit button exists only outside WORLD_DEF.VELVET_ROOM. rowCount sets the tray height
    // at 33 units per row, so 4 rows give 132 and 5 rows give 165.
    int rowCount = 4;
    bool showForfeit = false;
    if (ConstantsPlayer.instance.gameData.currentWorld != WORLD_DEF.VELVET_ROOM)
    {
      rowCount = 5;
      showForfeit = true;
    }
    this._tray = this.addElement<NineSliceLarge>(new NineSliceLarge(110f, 33 * rowCount, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8));
    SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_pausemenu_open, 0.5f, true, false, false, 1f);
    // The title tab sits 25 units above the tray's top edge. That edge comes from the tray height,
    // so the tray must be built first.
    NineSliceSmall titleFrame = this._tray.addElement<NineSliceSmall>(new NineSliceSmall(75f, 0.0f, 0.0f, -this._tray.height * 0.5f - 25f, -3f, 0.0f, 0.0f, 0.0f, 1f, 0.0f, 0.0f, 0.0f, 8));
    ConstantsUI.addGameText(titleFrame, "pause_title", TextAnchor.MiddleCenter);
    int buttonWidth = 85;
    float buttonX = -70f;
    // Buttons join the cursor list in the order they are added, which is both the navigation order
    // and the stacking order below. Only resume is passed true, so it is the first selection.
    this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "pause_resume", new WMEventDispatcher.EventDelegate(this._onButtonResumeClick), 0.0f, 0.0f, "CustomButton", buttonWidth), true, buttonX, 0.0f, 0.0f);
    this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "pause_inventory", new WMEventDispatcher.EventDelegate(this._onButtonInventoryClick), 0.0f, 0.0f, "CustomButton", buttonWidth), false, buttonX, 0.0f, 0.0f);
    this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "pause_options", new WMEventDispatcher.EventDelegate(this._onButtonOptionsClick), 0.0f, 0.0f, "CustomButton", buttonWidth), false, buttonX, 0.0f, 0.0f);
    if (showForfeit)
    {
      this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "pause_forfeit", new WMEventDispatcher.EventDelegate(this._onButtonForfeitClick), 0.0f, 0.0f, "CustomButton", buttonWidth), false, buttonX, 0.0f, 0.0f);
    }
    this._addCursorButton(ConstantsUI.buildNineSliceButton(this._tray, this._tween, "pause_quit_game", new WMEventDispatcher.EventDelegate(this._onButtonQuitClick), 0.0f, 0.0f, "CustomButton", buttonWidth), false, buttonX, 0.0f, 0.0f);
    // Stacks the buttons 32 units apart, starting 20 below the tray's top edge. With 5 rows
    // (height 165) they land at -62.5, -30.5, 1.5, 33.5 and 65.5.
    for (int index = 0; index < this._cursorButtons.Count; ++index)
      this._cursorButtons[index].pos.y = -this._tray.height * 0.5f + 20f + 32f * index;
  }

  protected override void _openScreen()
  {
    // The bounce-in ends in the base _onOpenComplete. Until the state becomes OPEN, every handler
    // below ignores input.
    WMTweenUtils.easeBounceIn(this._tray, this._tween, true, 0.0f).onComplete(new Action(this._onOpenComplete));
  }

  protected override void _closeScreen()
  {
    SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_pausemenu_close, 0.5f, true, false, false, 1f);
    WMTweenUtils.easeBounceOut(this._tray, this._tween, false, 0.0f).onComplete(new Action(this._onCloseComplete));
  }

  protected void _onButtonResumeClick(WMEvent pEvent)
  {
    // The same guard covers mouse clicks and the keyboard calls from _onEventInput that pass a
    // null event. The event argument is never read.
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
      return;
    switch (this._state)
    {
      case SCREEN_STATE.OPEN:
        // Resume goes through the app flow instead of closing this screen directly, so the flow
        // handler decides the transition.
        ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_GAMEPLAY_MENU);
        break;
    }
  }

  protected void _onButtonQuitClick(WMEvent pEvent)
  {
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
      return;
    switch (this._state)
    {
      case SCREEN_STATE.OPEN:
        ConstantsApp.dispatchFlowEvent(FLOW.OPEN_QUIT_CONFIRM);
        break;
    }
  }

  protected void _onButtonForfeitClick(WMEvent pEvent)
  {
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
      return;
    switch (this._state)
    {
      case SCREEN_STATE.OPEN:
        ConstantsApp.dispatchFlowEvent(FLOW.FORFEIT_OPEN);
        break;
    }
  }

  private void _onButtonOptionsClick(WMEvent pEvent)
  {
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
      return;
    ConstantsApp.dispatchFlowEvent(FLOW.OPEN_OPTIONS);
  }

  private void _onButtonInventoryClick(WMEvent pEvent)
  {
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
      return;
    ConstantsApp.dispatchFlowEvent(FLOW.OPEN_CHARACTER);
  }

  protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
  {
    if (!this._isOnTop || this._state != SCREEN_STATE.OPEN)
      return;
    switch (pPhase)
    {
      // Only the DOWN phase acts, so a held key moves the cursor once per press. Menu and deny
      // both resume.
      case INPUT_PHASE.DOWN:
        switch (pInput)
        {
          case INPUT_TYPE.UI_UP:
            this._cursorDec(false);
            break;
          case INPUT_TYPE.UI_DOWN:
            this._cursorInc(false);
            break;
          case INPUT_TYPE.PLAYER_UI_CONFIRM:
            // Confirm fires whichever button the cursor is on, so keyboard and mouse reach the
            // same handlers.
            this._clickCurrentCursorButton();
            break;
          case INPUT_TYPE.PLAYER_UI_MENU:
            this._onButtonResumeClick(null);
            break;
          case INPUT_TYPE.PLAYER_UI_DENY:
            this._onButtonResumeClick(null);
            break;
        }
        break;
    }
  }
}
