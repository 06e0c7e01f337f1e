/*
 * Builds and runs the game's splash/title screen: a spinning skull, space backdrops, a version
 * label and a column of menu buttons (quit, credits, graphics, options, play) plus a separate
 * what's-new button. The constructor logs the screen and opens an overlay zone whose light starts
 * at intensity 15 and tweens to 1; dispose releases that zone. _buildScreen creates the elements
 * and stacks the buttons, then _onViewportResize places them against the stage edges. Input is
 * ignored for a short delay after creation, then the keyboard/pad cursor moves through the column,
 * with left/right jumping to and from the what's-new button. Play dispatches the close-splash flow
 * event only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenSplash : ScreenBase
{
    private const string _ZONE = "screen_splash";

    private Element _tray;
    private Element _skull;
    private TextLocalized _version;
    private Element _leftSpace;
    private Element _rightSpace;
    private Element _whatsnewButton;
    /// <summary>
    /// Set by _doSplashClose so a repeated Play click or confirm cannot dispatch the close-splash
    /// event a second time.
    /// </summary>
    private bool _closing;
    /// <summary>
    /// Seconds of input lock-out after creation; update counts it down and _onEventInput ignores
    /// input while it is above zero.
    /// </summary>
    private float _initTime;
    /// <summary>
    /// Column index remembered when UI_LEFT jumps to the what's-new button, so UI_RIGHT can return
    /// to it.
    /// </summary>
    private int _lastCursorIndex;


    public ScreenSplash(SCREEN pId) : base(pId)
    {
        _closing = false;
        _initTime = 0.2f;

        Analytics.instance.logScreen(pId);
        OverlayManager.instance.startZone(_ZONE);

        OverlayParams light_params = new OverlayParams(15f/*intensity*/, -999f, -999f, -999f, -999f, -999f, -999f
            , -999f, -999f, -999f, -999f, -999f, -999f, -999f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f
            , PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, string.Empty, PARAM_BOOL.IGNORE
            , PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f
            , -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f);

        // Fades the light from the starting intensity of 15 down to 1 over 5 seconds, linear, and
        // flags the params for deletion once the tween ends.
        _tween.tween(light_params, 5f, new Dictionary<string, float>() { { "intensity", 1f } }, true, EASE.LINEAR, 0f).onComplete(() => { light_params.doDelete = true; });
        OverlayManager.instance.addParams(light_params, _ZONE);
        OverlayManager.instance.addParams(new OverlayParams(-999f/*intensity*/, 2f, 5f, -999f, -999f, -999f, -999f
            , -999f, -999f, -999f, -999f, -999f, -999f, -999f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f
            , PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, 0.2f, -999f, string.Empty, PARAM_BOOL.IGNORE
            , PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f
            , -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f), _ZONE, true);
    }


    public override void dispose()
    {
        // Releases the overlay zone opened in the constructor before the element references are
        // cleared and the base screen is disposed.
        OverlayManager.instance.releaseZone(_ZONE);
        _tray = null;
        _skull = null;
        _version = null;
        _leftSpace = null;
        _rightSpace = null;
        _whatsnewButton = null;
        base.dispose();
    }


    protected override void _buildScreen()
    {
        _tray = addElement(new Element(ASSET.NONE, SPRITE.NONE, "SplashTray", -100f));

        Element title = _tray.addElement(new Element(ASSET.NONE, SPRITE.deathstate_title, string.Empty, 0f, ConstantsApp.STAGE_CENTER_Y - 75f));
        _tray.addElement(new Element(ASSET.NONE, SPRITE.skull_triangle, string.Empty, 0f, 85f, 1500f));
        _skull = _tray.addElement(new Element(ASSET.skull_with_gaps, SPRITE.NONE, string.Empty, 0f, 100f, 1000f));
        _tray.addElement(new Element(ASSET.FillLight));

        _rightSpace = _tray.addElement(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, ConstantsApp.STAGE_CENTER_X, 0f, 1200f));
        _leftSpace = _tray.addElement(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, -ConstantsApp.STAGE_CENTER_X, 0f, 1200f));

        _version = ConstantsUI.addGameText(this, "splash_version", TextAnchor.UpperLeft, "2.0.5");


        // Buttons get cursor indices in the order they are added, so quit is index 0 and play,
        // added last in the column, is index 4.
        _addCursorButton(ConstantsUI.buildNineSliceButton(this, _tween, "splash_quit_game",
            new WMEventDispatcher.EventDelegate(_onButtonQuitClick)));

        _addCursorButton(ConstantsUI.buildNineSliceButton(this, _tween, "splash_credits",
            new WMEventDispatcher.EventDelegate(_onButtonCreditsClick)));

        _addCursorButton(ConstantsUI.buildNineSliceButton(this, _tween, "options_graphics",
            new WMEventDispatcher.EventDelegate(_onButtonGraphicsClick)));

        _addCursorButton(ConstantsUI.buildNineSliceButton(this, _tween, "splash_options",
            new WMEventDispatcher.EventDelegate(_onButtonOptionsClick)));

        _addCursorButton(ConstantsUI.buildNineSliceButton(this, _tween, "splash_play",
            new WMEventDispatcher.EventDelegate(_onButtonPlayClick)), true);


        float offset_y = 35f;

        // Stacks the five column buttons 35 units apart from STAGE_CENTER_Y - 40, so index 0 sits
        // at STAGE_CENTER_Y - 40 and index 4 at STAGE_CENTER_Y - 180.
        for (int i = 0; i < _cursorButtons.Count; i++)
        {
            _cursorButtons[i].pos.y = ConstantsApp.STAGE_CENTER_Y - 40f - (offset_y * i);
        }


        // Added after the stacking loop so it keeps its own position; the input handler treats
        // _cursorMaxIndex as this button's slot.
        _whatsnewButton = _addCursorButton(ConstantsUI.buildNineSliceButton(this, _tween, "splash_whatsnew",
            new WMEventDispatcher.EventDelegate(_onButtonWhatsNewClick)));


        // Hides the title, the version and every button in _cursorButtons at this point; the
        // decorative elements stay visible.
        if (ConstantsApp.OPTION_NO_UI)
        {
            _version.visible = false;
            title.visible = false;
            foreach (ButtonBase button in _cursorButtons)
            {
                button.visible = false;
            }
        }


        _tray.addElement(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0f, 0f, 1560f, 0f, 0f, 0f, 1f, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f));

        title = null;

        // Called once here so the first layout matches the current stage size without waiting for
        // a resize event.
        _onViewportResize();
    }


    protected void _onButtonWhatsNewClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }

        ConstantsApp.dispatchFlowEvent(FLOW.WHATSNEW_OPEN);
    }


    protected void _onButtonGraphicsClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }

        ConstantsApp.dispatchFlowEvent(FLOW.OPTIONS_GRAPHICS_OPEN);
    }


    protected override void _onViewportResize()
    {
        foreach (ButtonBase button in _cursorButtons)
        {
            // Every button gets the same x: with STAGE_CENTER_X = 960 this gives 960 - 910 * 0.4 =
            // 596.
            button.pos.x = ConstantsApp.STAGE_CENTER_X - ((ConstantsApp.STAGE_CENTER_X - 50f) * 0.4f);
        }

        _version.pos.x = -ConstantsApp.STAGE_CENTER_X + 65f;
        _version.setAnchor(TextAnchor.LowerLeft);
        _version.pos.y = ConstantsApp.STAGE_CENTER_Y - 25f;

        // The what's-new button goes near the left edge at -STAGE_CENTER_X + 110, on the y side
        // opposite the version label's default place.
        if (_whatsnewButton != null)
        {
            _whatsnewButton.pos.y = ConstantsApp.STAGE_CENTER_Y - 70f;
            _whatsnewButton.pos.x = -ConstantsApp.STAGE_CENTER_X + 110f;

            // On a narrow stage the button would overlap the column, so it and the version label
            // swap vertical sides: with STAGE_CENTER_X = 300 the x is -190, which is greater than
            // -250, so the button moves to -STAGE_CENTER_Y + 70 and the label is re-anchored
            // UpperLeft at -STAGE_CENTER_Y + 25.
            if (_whatsnewButton.pos.x > -250f)
            {
                _whatsnewButton.pos.y = -ConstantsApp.STAGE_CENTER_Y + 70f;
                _version.setAnchor(TextAnchor.UpperLeft);
                _version.pos.y = -ConstantsApp.STAGE_CENTER_Y + 25f;
            }
        }

        // The two backdrops are re-pinned to the stage edges because their x was set from the
        // stage size at build time.
        _rightSpace.x = ConstantsApp.STAGE_CENTER_X;
        _leftSpace.x = -ConstantsApp.STAGE_CENTER_X;
    }


    protected override void _addEventListeners()
    {
        base._addEventListeners();
    }


    protected override void _removeEventListeners()
    {
        base._removeEventListeners();
    }


    protected override void _openScreen()
    {
        // There is no open animation: the screen reports open-complete at once, and the close path
        // does the same.
        _onOpenComplete();
    }


    protected override void _closeScreen()
    {
        _onCloseComplete();
    }


    protected override void _onOpenComplete()
    {
        base._onOpenComplete();
    }


    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        // Input counts only when this screen is on top and the 0.2 s delay has run out, so a
        // confirm held over from the previous screen does not press a button.
        if (!_isOnTop || _initTime > 0f)
        {
            return;
        }

        switch (_state)
        {
            case SCREEN_STATE.OPEN:
            {
                switch (pPhase)
                {
                    case INPUT_PHASE.DOWN:
                    {
                        switch (pInput)
                        {
                            case INPUT_TYPE.PLAYER_UI_CONFIRM:
                            {
                                _clickCurrentCursorButton();
                                break;
                            }

                            case INPUT_TYPE.UI_UP:
                            {
                                // With the what's-new button present, up does nothing while it is
                                // selected, wraps from the top column index (_cursorMaxIndex - 1)
                                // to 0, and otherwise steps up the column; this keeps the vertical
                                // cursor off the what's-new slot.
                                if (_whatsnewButton != null)
                                {
                                    if (_currentCursorIndex == _cursorMaxIndex){ }
                                    else if (_currentCursorIndex == (_cursorMaxIndex - 1)) { _currentCursorIndex = 0; }
                                    else { _cursorInc(true); }
                                }
                                else
                                {
                                    _cursorInc(true);
                                }
                                break;
                            }

                            case INPUT_TYPE.UI_DOWN:
                            {
                                // Mirror of UI_UP: down does nothing on the what's-new button,
                                // wraps from index 0 to _cursorMaxIndex - 1, and otherwise steps
                                // down the column.
                                if (_whatsnewButton != null)
                                {
                                    if (_currentCursorIndex == _cursorMaxIndex) { }
                                    else if (_currentCursorIndex == 0) { _currentCursorIndex = _cursorMaxIndex - 1; }
                                    else { _cursorDec(true); }
                                }
                                else
                                {
                                    _cursorDec(true);
                                }
                                break;
                            }

                            case INPUT_TYPE.UI_LEFT:
                            {
                                if (_whatsnewButton != null)
                                {
                                    // The index is stored only when coming from the column, so
                                    // pressing left twice does not overwrite it with the
                                    // what's-new slot.
                                    if (_currentCursorIndex != _cursorMaxIndex)
                                    {
                                        _lastCursorIndex =  _currentCursorIndex;
                                    }

                                    _currentCursorIndex = _cursorMaxIndex;
                                }
                                break;
                            }

                            case INPUT_TYPE.UI_RIGHT:
                            {
                                if (_whatsnewButton != null)
                                {
                                    // Right returns from the what's-new button to the stored
                                    // column index, for example back to 4 if left was pressed
                                    // while Play was selected.
                                    if (_currentCursorIndex == _cursorMaxIndex)
                                    {
                                        _currentCursorIndex = _lastCursorIndex;
                                    }
                                }
                                break;
                            }
                        }

                        break;
                    }
                }

                break;
            }
        }
    }


    protected void _onButtonQuitClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }

        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                {
                    // The quit event is logged before Application.Quit, because the quit ends the
                    // application.
                    Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.GameQuit);
                    Application.Quit();

                    break;
                }
        }
    }


    protected void _onButtonCreditsClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }

        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                {
                    ConstantsApp.dispatchFlowEvent(FLOW.CREDITS_OPEN);

                    break;
                }
        }
    }


    protected void _onButtonPlayClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }

        switch (_state)
        {
            case SCREEN_STATE.OPEN:
                {
                    // Closing goes through _doSplashClose so the _closing guard applies to both
                    // clicks and confirm presses.
                    _doSplashClose();
                    
                    break;
                }
        }
    }


    protected void _onButtonOptionsClick(WMEvent pEvent)
    {
        if (!_isOnTop || _state != SCREEN_STATE.OPEN)
        {
            return;
        }

        ConstantsApp.dispatchFlowEvent(FLOW.OPEN_OPTIONS);
    }


    private void _doSplashClose()
    {
        if (_closing)
        {
            return;
        }

        _closing = true;
        ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_SPLASH);
    }


    public override void update(float dt)
    {
        base.update(dt);

        // Spins the skull at 20 degrees per second around Y, scaled by frame time.
        _skull.rotationY += (20f * dt);

        // Counting stops once the value drops below zero; at 60 fps the 0.2 s lock-out ends after
        // about 12 frames, leaving a small negative value.
        if (_initTime >= 0f)
        {
            _initTime -= dt;
        }
    }
}
