/*
 * Lists three save slots over a full-stage black backing and a slowly circling space texture, each
 * slot with a delete button beside it, plus a back button. The constructor opens an overlay zone
 * and subscribes to the delete-confirm event; dispose releases the zone, unsubscribes and disposes
 * every SaveDisplayData. Picking a slot makes it the default slot, loads and saves it, then either
 * plays the intro cutscene for a new save or continues the flow. Deleting hands the slot to a
 * separate confirm screen through prefs.defaultSlot, and a Yes from that screen deletes the slot
 * and refreshes all three displays.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenSaveSelect : ScreenBase
{
    //****************************************
    // CONST
    //****************************************
    private const string _ZONE = "screen_save_select";
    /// <summary>
    /// Radians per second of the background drift; at 0.5 one full circle takes 4π, about 12.6
    /// seconds.
    /// </summary>
    private const float _SIN_RATE = .5f;
    /// <summary>
    /// Radius, in stage units, of the circle the space texture drifts around.
    /// </summary>
    private const float _SIN_AMP = 10;

    //****************************************
    // VARS
    //****************************************
    private Element _tray;
    private Element _title;
    private ButtonBase _exitButton;
    /// <summary>
    /// One entry per slot, filled by _buildSlotButton; it must exist before _refreshSaveDisplay or
    /// dispose loop over it.
    /// </summary>
    private List<SaveDisplayData> _data;
    private Element _space;
    /// <summary>
    /// Phase of the background drift, kept in the range from 0 to 2π.
    /// </summary>
    private float _sin;

    //****************************************
    // INIT/DISPOSE
    //****************************************
    public ScreenSaveSelect(SCREEN pId) : base(pId)
    {
        var defaultParams = OverlayManager.instance.getDefaultParams();
        // The zone is opened with the default overlay parameters before this screen's own
        // parameters are added under the same name, and it stays open until dispose releases it.
        OverlayManager.instance.startZone(_ZONE, defaultParams);

        OverlayManager.instance.addParams(new OverlayParams(-999,2f,5f), _ZONE, true);

        // Registered here rather than in _buildScreen, and removed in dispose, so the listener
        // spans the screen's whole lifetime.
        SolterexCloud.instance.dispatcher.addEventListener(EVENT.DELETE_CONFIRM_YES, _onEventDeleteConfirmYes);
    }
    public override void dispose()
    {
        OverlayManager.instance.releaseZone(_ZONE);
        SolterexCloud.instance.dispatcher.removeEventListener(EVENT.DELETE_CONFIRM_YES, _onEventDeleteConfirmYes);

        _tray = null;
        _title = null;

        _exitButton = null;

        var i = 0;
        for(; i < _data.Count; i++)
        {
            _data[i].dispose();
        }
        _data = null;

        _space = null;

        base.dispose();
    }

    //****************************************
    // PROTECTED
    //****************************************
    protected override void _buildScreen()
    {
        _data = new List<SaveDisplayData>();

        _tray = this.addElement<Element>
        (
            new Element(ASSET.NONE, SPRITE.NONE, "Tray")
        );

        // Sized to twice the stage centre in each axis, so it covers the whole stage.
        _tray.addElement<Element>
        (
            new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, 0, 6, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2, ConstantsApp.STAGE_CENTER_Y * 2)
        );
        _space = _tray.addElement<Element>
        (
            new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0, 0, 5, 0, 0, 0, 1, -1.5f, 1.5f)
        );

        _title = _tray.addElement<NineSliceLarge>
        (
            new NineSliceLarge(275, 0, 0, -ConstantsApp.STAGE_CENTER_Y + 40)
        );
        ConstantsUI.addGameText
        (
            _title,
            "save_title"
        );

        // The exit button is registered before any slot button; its real position is set in
        // _onViewportResize.
        _exitButton = _addCursorButton
        (
            ConstantsUI.buildNineSliceButton
            (
                _tray,_tween,"misc_back", _onButtonExitClicked, 0, 0,"CustomButton",50
            ),false,-45
        );

        _sin = 0;

        // Slots share x = -20, and with a spacing of 130 their y values come out as -100, 30 and
        // 160.
        float slotOffsetX = 20;
        float middleSlotY = 30;
        float offset = 130;

        _buildSlotButton(-slotOffsetX, middleSlotY - offset, "slot1");
        _buildSlotButton(-slotOffsetX, middleSlotY, "slot2");
        _buildSlotButton(-slotOffsetX, middleSlotY + offset, "slot3");

        // Runs only after all three slots exist, so every display is filled in on first build.
        _refreshSaveDisplay();
    }
    protected override void _onViewportResize()
    {
        // Pinned 57 units in from the right edge and 30 from the top edge of the stage, so it
        // follows the stage size on resize.
        _exitButton.pos.to(ConstantsApp.STAGE_CENTER_X - 57, -ConstantsApp.STAGE_CENTER_Y + 30);
        render();
    }
    //****************************************
    // OTHER
    //****************************************
    private void _buildSlotButton(float pX, float pY, string pId)
    {
        // The flag is true only for the slot whose id matches the saved default slot.
        var button = _addCursorButton(_tray.addElement<ButtonBase>(new ButtonBase(_tween, ASSET.NONE, SPRITE.NONE, "Button" + pId, pX, pY, -1)),pId == ConstantsApp.prefs.defaultSlot,pX - 220, -20,-10);
        var bg = button.addElement<NineSliceLarge>(new NineSliceLarge(440,70));

        button.dispatcher.addEventListener(EVENT.CLICK, _onSlotButtonClicked);
        // The hit box is 480 by 150, larger than the 440 by 70 background.
        button.customHitBox(480, 150);
        button.addDispatchData("slot", pId );
        _data.Add(new SaveDisplayData(pId, button));

        // The delete button is added straight after its slot button, so slot and delete buttons
        // alternate in the cursor order. It is placed 280 units right of the slot and level with
        // the background's upper edge, and carries the same slot id.
        button = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "save_delete", _onButtonDeleteClicked, pX + 280, pY - bg.height * 0.5f,"CustomButton",15),false,-30);
        button.addDispatchData("slot", pId);
    }
    private void _refreshSaveDisplay()
    {
        var i = 0;
        for (; i < _data.Count; i++)
        {
            _data[i].refreshDisplay();
        }
    }

    //****************************************
    // EVENT HANDLERS
    //****************************************
    private void _onSlotButtonClicked(WMEvent pEvent)
    {
        if (!_isOnTop)
        {
            return;
        }

        // The chosen slot is saved as the default before loading, so loadSlot and the next visit
        // to this screen both use it.
        ConstantsApp.prefs.defaultSlot = pEvent.data.getString("slot");
        ConstantsApp.savePreferences();

        bool isNew;

        ConstantsPlayer.instance.loadSlot(out isNew);
        // Saved immediately after loading, whether the slot was new or existing.
        ConstantsPlayer.instance.saveSlot();

        if (isNew)
        {
            Analytics.instance.logEvent(ANALYTICS_CATEGORY.SAVE_GAME, ANALYTICS_ACTION.NewGame, pEvent.data.getString("slot"));
            ConstantsApp.gotoCutscene(CUTSCENE_ID.CUTSCENE_INTRO, FLOW.SAVE_SELECT);
        }
        else
        {
            Analytics.instance.logEvent(ANALYTICS_CATEGORY.SAVE_GAME, ANALYTICS_ACTION.ContinueGame, pEvent.data.getString("slot"));
            ConstantsApp.dispatchFlowEvent(FLOW.SAVE_SELECT);
        }
    }
    private void _onButtonDeleteClicked(WMEvent pEvent)
    {
        if (!_isOnTop)
        {
            return;
        }

        Analytics.instance.logEvent(ANALYTICS_CATEGORY.SAVE_GAME, ANALYTICS_ACTION.DeleteClicked, pEvent.data.getString("slot"));

        // The slot id is parked in defaultSlot, without saving prefs, for _onEventDeleteConfirmYes
        // to read once the confirm screen answers.
        ConstantsApp.prefs.defaultSlot = pEvent.data.getString("slot");
        ConstantsApp.dispatchFlowEvent(FLOW.DELETE_CONFIRM_OPEN);
    }
    private void _onEventDeleteConfirmYes(WMEvent pEvent)
    {
        // This handler has no _isOnTop check; it runs whenever the confirm event is dispatched,
        // while the confirm screen is on top.
        ConstantsPlayer.instance.deleteSlot(ConstantsApp.prefs.defaultSlot);
        _refreshSaveDisplay();
    }
    private void _onButtonExitClicked(WMEvent pEvent)
    {
        if (!_isOnTop)
        {
            return;
        }

        ConstantsApp.dispatchFlowEvent(FLOW.SAVE_CLOSE);
    }

    //****************************************
    // PUBLIC
    //****************************************
    public override void update(float dt)
    {
        base.update(dt);

        // For example, with dt = 1 the phase goes from 0 to 0.5, putting the texture at about
        // (8.78, 4.79).
        _sin = (_sin + _SIN_RATE * dt) % (Mathf.PI * 2);

        _space.pos.x = Mathf.Cos(_sin) * _SIN_AMP;
        _space.pos.y = Mathf.Sin(_sin) * _SIN_AMP;

    }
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
                    case INPUT_TYPE.PLAYER_UI_CONFIRM:
                        _clickCurrentCursorButton();
                        break;
                    case INPUT_TYPE.UI_UP:
                        // Odd indices move in steps of two, so up from index 3 lands on 1,
                        // skipping the even index between. From 1, or from any even index, up
                        // falls back to a single step back.
                        if (_currentCursorIndex > 1 && _currentCursorIndex % 2 == 1)
                        {
                            _currentCursorIndex -= 2;
                        }
                        else
                        {
                            _cursorDec();
                        }
                        break;
                    case INPUT_TYPE.UI_DOWN:
                        // Down from an odd index jumps two only while below _cursorMaxIndex - 1;
                        // otherwise it steps one only under that same bound, and at or above it
                        // nothing moves.
                        if (_currentCursorIndex < _cursorMaxIndex - 1 && _currentCursorIndex % 2 == 1)
                        {
                            _currentCursorIndex += 2;
                        }
                        else if(_currentCursorIndex < _cursorMaxIndex -1)
                        {
                            _cursorInc();
                        }
                        break;
                    case INPUT_TYPE.UI_RIGHT:
                        // Right only moves from an odd index, one step forward; left only from an
                        // even index, one step back.
                        if (_currentCursorIndex % 2 == 1)
                        {
                            _cursorInc();
                        }
                        break;
                    case INPUT_TYPE.UI_LEFT:
                        if (_currentCursorIndex % 2 == 0)
                        {
                            _cursorDec();
                        }
                        break;
                    case INPUT_TYPE.PLAYER_UI_DENY:
                        // Deny leaves the screen directly, as the back button does, but without
                        // the _isOnTop check being repeated.
                        ConstantsApp.dispatchFlowEvent(FLOW.SAVE_CLOSE);
                        break;
                }
                break;
        }
    }
}
