/*
 * Builds a graphics options screen with a fullscreen toggle, a column of aspect-ratio buttons and,
 * for each aspect that has resolutions, a tray of resolution buttons. _buildScreen groups
 * Screen.resolutions by aspect and registers every button with the cursor system in a fixed order:
 * the option, then the aspects, then each aspect's resolutions, then exit. It records the index
 * ranges so _onEventInput can move the cursor between columns. Aspect clicks swap the visible
 * tray, and resolution clicks call Screen.SetResolution. After each change, _refreshResDisplay
 * rebuilds the status text from the live screen size and the stored fullscreen preference.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenOptionsGraphics : ScreenBase
{
    /// <summary>
    /// The toggle button dispatches FULLSCREEN, and every aspect button dispatches NONE, which
    /// _onOptionsButtonClick treats as "switch tray".
    /// </summary>
    private enum OPTION_TYPE
    {
        NONE,
        FULLSCREEN,
    }

    /// <summary>
    /// NONE is dropped from the aspect lists and marks "nothing selected yet". ASPECT_OTHER
    /// receives any ratio not within tolerance of a listed one.
    /// </summary>
    private enum ASPECT
    {
        NONE,
        ASPECT_5_4,
        ASPECT_4_3,
        ASPECT_3_2,
        ASPECT_16_10,
        ASPECT_16_9,
        ASPECT_OTHER,
    }

    /// <summary>
    /// Resolution buttons fill a column top to bottom before starting the next, so one column left
    /// or right is exactly 8 cursor indices.
    /// </summary>
    private const int _NUM_IN_ROW = 8;
    /// <summary>
    /// Written by the fullscreen toggle and read by _refreshResDisplay. The window mode is not
    /// changed directly here.
    /// </summary>
    private const string _FULLSCREEN_PREF = "Screenmanager Is Fullscreen mode";
    private const string _ZONE = "screen_options_graphics";

    private Element _optionTray;
    private Element _tray;
    private Element _blackSquare;
    private Element _title;
    private ButtonBase _exitButton;
    /// <summary>
    /// Every non-NONE aspect gets a list, possibly empty. Empty ones get neither an aspect button
    /// nor a tray.
    /// </summary>
    private Dictionary<ASPECT, List<Resolution>> _resolutions;
    private TextLocalized _currentResDisplay;

    /// <summary>
    /// Holds only aspects with at least one resolution, so lookups by an aspect with no resolutions
    /// would fail.
    /// </summary>
    private Dictionary<ASPECT, AspectContainer> _buttonTrays;
    private AspectContainer _currentContainer;
    private OverlayParams _params;
    /// <summary>
    /// Once set it stays true for the life of the screen, so the change notice keeps showing even
    /// if the toggle is flipped back.
    /// </summary>
    private bool _fullscreenChanged;
    private ASPECT _selectedAspect;

    /// <summary>
    /// Cursor index of the last aspect button, the bottom of the aspect column for UI_DOWN.
    /// </summary>
    int _lastOption;
    /// <summary>
    /// Cursor index of the first aspect button. Indices below it belong to the option column, with
    /// the fullscreen toggle at 0.
    /// </summary>
    int _aspectStart;

    public ScreenOptionsGraphics(SCREEN pId)
        : base(pId)
    {
        _params = OverlayManager.instance.getDefaultParams();
        OverlayManager.instance.startZone(_ZONE, _params, false);

        Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.EnterGraphicsOptions, string.Empty);

        OverlayManager.instance.addParams(new OverlayParams(-999f, 2f, 5f), _ZONE, true);

        _selectedAspect = ASPECT.NONE;
        _fullscreenChanged = false;
    }

    public override void dispose()
    {
        OverlayManager.instance.releaseZone(_ZONE);

        _doPulse(0.5f);
        _tray = null;
        _title = null;
        _exitButton = null;
        _blackSquare = null;
        _currentResDisplay = null;
        _resolutions = null;

        foreach (AspectContainer tray in _buttonTrays.Values)
        {
            tray.dispose();
        }
        _buttonTrays = null;

        _currentContainer = null;
        _params = null;
        base.dispose();
    }

    protected override void _buildScreen()
    {
        //-------------------------------------------------------//
        //------------------------------------------------ BACKING
        _tray = this.addElement(new Element(ASSET.NONE, SPRITE.NONE, "Tray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        _blackSquare = _tray.addElement(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, 0, 6, 0, 0, 0, 1, ConstantsApp.STAGE_WIDTH, ConstantsApp.STAGE_HEIGHT, 0));
        _tray.addElement(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0, 0, 5, 0, 0, 0, 1, -1.5f, 1.5f, 0));

        _title = _tray.addElement(new NineSliceLarge(225, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 8));
        ConstantsUI.addGameText(_title, "graphics_title", TextAnchor.MiddleCenter);

        //-------------------------------------------------------//
        //----------------------------------------- ALL-IN-ONE LOOP
        Resolution[] resolutions = Screen.resolutions;
        _resolutions = new Dictionary<ASPECT, List<Resolution>>();
        _buttonTrays = new Dictionary<ASPECT, AspectContainer>();
        // Removing NONE below leaves the real aspects in enum order, which is also the order the
        // aspect buttons appear in.
        ASPECT[] aspecti = WMUtils.getEnumList<ASPECT>();
        List<ASPECT> aspects = new List<ASPECT>();

        for (int i = 0; i < aspecti.Length; i++)
        {
            if (aspecti[i] == ASPECT.NONE)
            {
                continue;
            }

            aspects.Add(aspecti[i]);
        }

        foreach (ASPECT aspect in aspects)
        {
            _resolutions.Add(aspect, new List<Resolution>());
        }

        // _getAspectForResolution never returns NONE, so each resolution lands in exactly one
        // existing bucket. For example, 1920x1080 goes to ASPECT_16_9, while 1366x768 (ratio about
        // 1.7786, off by about 0.0009) goes to ASPECT_OTHER.
        foreach (Resolution res in resolutions)
        {
            _resolutions[_getAspectForResolution(res.width, res.height)].Add(res);
        }
        resolutions = null;

        float x;
        float yy = -95;
        int col;
        int row = 0;

        float ySpace = 66;
        float xSpace = 130;
        ButtonBase button = null;
        //-------------------------------------------------------//
        //----------------------------------------------- OPTIONS
        OPTION_TYPE selectedOptionType;
        string locKey;
        x = -50;
        yy = -95;

        _optionTray = _tray.addElement(new Element(ASSET.NONE, SPRITE.NONE, "Option Tray", x, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        selectedOptionType = OPTION_TYPE.NONE;
        locKey = string.Empty;

        _optionTray.addElement(new TextLocalized("graphics_options", TextAnchor.MiddleCenter, 0, 0, 0, -xSpace, yy, 0, 0, 0, 0, 0.25f));

        // Only one option for now.
        for (int i = 0; i < 1; i++)
        {
            switch (i)
            {
                case 0:
                    selectedOptionType = OPTION_TYPE.FULLSCREEN;
                    locKey = "graphics_toggle_fullscreen";
                    break;
            }

            NineSliceSmall bg = null;
            // For the single option i is 0, so the button sits at y = -95 + 35 + 10 = -50, in the
            // column left of centre.
            button = _addCursorButton(ConstantsUI.buildNineSliceButtonOutSlice(_optionTray, _tween, string.Empty, _onOptionsButtonClick, out bg, -xSpace, yy + 35 + (i * ySpace) + 10, "CustomButton", 75), false, -65);

            TextLocalized text = ConstantsUI.addGameText(button, locKey, TextAnchor.MiddleCenter);
            text.setWordWrapWidth(75);

            switch (i)
            {
                case 0:
                    bg.height = 25;
                    break;
            }

            // Read back as an int in _onOptionsButtonClick and cast to OPTION_TYPE.
            button.addDispatchData("option", selectedOptionType);
        }

        // Aspect setup
        yy = -95;
        ySpace = 33;

        _optionTray.addElement(new TextLocalized("graphics_aspect", TextAnchor.MiddleCenter, 0, 0, 0, 0, yy, 0, 0, 0, 0, 0.25f));
        row = 0;
        // Set before any aspect button is added, so it equals the index the first aspect button
        // receives.
        _aspectStart = _cursorMaxIndex + 1;
        for (int i = 0; i < aspects.Count; i++)
        {
            ASPECT asp = aspects[i];
            if (_resolutions[asp].Count < 1)
            {
                continue;
            }

            // Rows advance only for aspects that have resolutions, so skipped aspects leave no
            // gaps. Row 0 sits at y = -95 + 33 = -62.
            button = _addCursorButton(ConstantsUI.buildNineSliceButton(_optionTray, _tween, "misc_number", _onOptionsButtonClick, 0, yy + 33 + (row * ySpace), "AspectButton", 75, _getAspectText(asp)), false, -65, 0, -10f);
            button.addDispatchData("aspect", asp);
            // NONE routes an aspect click into the tray-switching branch rather than the
            // fullscreen toggle.
            button.addDispatchData("option", OPTION_TYPE.NONE);
            row++;
        }

        _lastOption = _cursorMaxIndex;
        int start;
        int stop;

        for (int j = 0; j < aspects.Count; j++)
        {
            ASPECT asp = aspects[j];
            if (_resolutions[asp].Count < 1)
            {
                continue;
            }

            // The first non-empty aspect is chosen by default, then replaced if a later one
            // matches the current window's aspect. If the window's aspect has no listed
            // resolutions, the first non-empty one stays selected.
            if (_selectedAspect == ASPECT.NONE || asp == _getAspectForResolution(Screen.width, Screen.height))
            {
                _selectedAspect = asp;
            }

            Element aspectTray = _optionTray.addElement(new Element(ASSET.NONE, SPRITE.NONE, "Tray" + asp.ToString(), 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
            Element aspectTitle = aspectTray.addElement(new TextLocalized("graphics_res_title", TextAnchor.MiddleCenter, 0, 0, 0, xSpace, yy, 0, 0, 0, 0, 0.25f, 0, 0, 0, _getAspectText(asp)));

            // Start and stop bracket this tray's buttons as an inclusive cursor index range.
            start = _cursorMaxIndex + 1;
            for (int i = 0; i < _resolutions[asp].Count; i++)
            {
                // Integer division already floors. For example, i = 10 gives col 1 and row 2,
                // placing the button at x = 260, y = -95 + 3 * 33 = 4.
                col = Mathf.FloorToInt(i / _NUM_IN_ROW);
                row = i % _NUM_IN_ROW;

                button = _addCursorButton(ConstantsUI.buildNineSliceButton(aspectTray, _tween, "misc_number", _onResSelectClicked, xSpace + (col * xSpace), yy + (1 + row) * ySpace, "AspectButton", 75, _resolutions[asp][i].width + "x" + _resolutions[asp][i].height), false, -65, 0, -10f);
                button.addDispatchData("res", _resolutions[asp][i]);
            }

            stop = _cursorMaxIndex;
            // Constructing the container hides the tray immediately.
            _buttonTrays.Add(asp, new AspectContainer(aspectTray, start, stop));
        }

        // The AspectContainer constructor hides each tray, so only the selected one is shown, once
        // the selection is settled.
        _currentContainer = _buttonTrays[_selectedAspect];
        _currentContainer.element.visible = true;
        _currentContainer.element.render();

        // Current resolution display
        button = null;
        aspects = null;
        // Must exist before _refreshResDisplay runs at the end of the build.
        _currentResDisplay = _tray.addElement(new TextLocalized("graphics_res_display", TextAnchor.UpperCenter, 0, 0, 0, 0, -135, -1, 0, 0, 0, 0.25f));
        //----------------------------------------------- 

        // Exit button
        _exitButton = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_back", _onButtonExitClicked, 0, 0, "CustomButton", 50), true, -50);

        _refreshResDisplay();
        //----------------------------------------------- 
    }

    /// <summary>
    /// Re-anchors the title and exit button to the new stage edges, widens the black backing, and
    /// refreshes the text since Screen size may have changed.
    /// </summary>
    protected override void _onViewportResize()
    {
        _title.pos.y = (-ConstantsApp.STAGE_CENTER_Y) + 40;
        _exitButton.pos.to((ConstantsApp.STAGE_CENTER_X) - 57, (-ConstantsApp.STAGE_CENTER_Y) + 30, 0);
        _blackSquare.scaleX = ConstantsApp.STAGE_WIDTH;
        _refreshResDisplay();

        render();
    }

    /// <summary>
    /// Ignored while another screen is on top.
    /// </summary>
    private void _onResSelectClicked(WMEvent pEvent)
    {
        if (!_isOnTop)
        {
            return;
        }

        Resolution res = (Resolution)pEvent.data.getObject<object>("res");
        // Keeps the current Screen.fullScreen state rather than the stored preference. The display
        // then reads the new size back from Screen.
        Screen.SetResolution(res.width, res.height, Screen.fullScreen);
        _refreshResDisplay();
    }

    private void _onOptionsButtonClick(WMEvent pEvent)
    {
        if (!_isOnTop)
        {
            return;
        }

        switch ((OPTION_TYPE)pEvent.data.getInt("option"))
        {
            case OPTION_TYPE.FULLSCREEN:
                // Flips the stored flag: 0 becomes 1, and any other value becomes 0. A missing key
                // reads as 0 here, so the first toggle writes 1.
                PlayerPrefs.SetInt(_FULLSCREEN_PREF, PlayerPrefs.GetInt(_FULLSCREEN_PREF) == 0 ? 1 : 0);
                _fullscreenChanged = true;
                _refreshResDisplay();
                break;

            case OPTION_TYPE.NONE:
                // Every tray is hidden before the chosen one is shown, so exactly one tray is
                // visible after a switch.
                foreach (AspectContainer tray in _buttonTrays.Values)
                {
                    tray.element.visible = false;
                    tray.element.render();
                }

                // The visible tray also becomes the one whose start and stop drive cursor
                // navigation.
                _currentContainer = _buttonTrays[(ASPECT)pEvent.data.getInt("aspect")];
                _currentContainer.element.visible = true;
                _currentContainer.element.render();
                break;
        }
    }

    private void _onButtonExitClicked(WMEvent pEvent)
    {
        if (!_isOnTop)
        {
            return;
        }

        // Same flow event as the deny input, so both close the screen the same way.
        ConstantsApp.dispatchFlowEvent(FLOW.OPTIONS_GRAPHICS_CLOSE);
    }

    /// <summary>
    /// The aspect label is computed from the live Screen size, not from the selected tray, so it
    /// can differ from the aspect being browsed.
    /// </summary>
    private void _refreshResDisplay()
    {
        _currentResDisplay.setText("graphics_res_display",
                                    Screen.width,
                                    Screen.height,
                                    _getAspectText(_getAspectForResolution(Screen.width, Screen.height)),
                                    SolterexCloud.instance.localization.getLocalizationString(PlayerPrefs.GetInt(_FULLSCREEN_PREF, 1) == 1 ? "graphics_fullscreen" : "graphics_windowed"),
                                    _fullscreenChanged ? SolterexCloud.instance.localization.getLocalizationString("graphics_full_change") : string.Empty);
    }

    /// <summary>
    /// Divides width by height and compares against each known ratio with an absolute tolerance of
    /// 0.0001. The targets are far apart, so the order of checks does not matter. For example,
    /// 1280x1024 gives 1.25, which is 5:4, and 1440x900 gives 1.6, which is 16:10.
    /// </summary>
    private ASPECT _getAspectForResolution(float pWidth, float pHeight)
    {
        float squiggle = pWidth / pHeight;
        const float PRECISION = 0.0001f;

        if (Mathf.Abs(squiggle - 16f / 9f) < PRECISION)
        {
            return ASPECT.ASPECT_16_9;
        }

        if (Mathf.Abs(squiggle - 16f / 10f) < PRECISION)
        {
            return ASPECT.ASPECT_16_10;
        }

        if (Mathf.Abs(squiggle - 3f / 2f) < PRECISION)
        {
            return ASPECT.ASPECT_3_2;
        }

        if (Mathf.Abs(squiggle - 4f / 3f) < PRECISION)
        {
            return ASPECT.ASPECT_4_3;
        }

        if (Mathf.Abs(squiggle - 5f / 4f) < PRECISION)
        {
            return ASPECT.ASPECT_5_4;
        }

        return ASPECT.ASPECT_OTHER;
    }

    private string _getAspectText(ASPECT pAspect)
    {
        // Used for ASPECT_OTHER and NONE, since neither has its own case.
        string key = "graphics_other";

        switch (pAspect)
        {
            case ASPECT.ASPECT_16_10:
                key = "graphics_16_10";
                break;

            case ASPECT.ASPECT_16_9:
                key = "graphics_16_9";
                break;

            case ASPECT.ASPECT_3_2:
                key = "graphics_3_2";
                break;

            case ASPECT.ASPECT_4_3:
                key = "graphics_4_3";
                break;

            case ASPECT.ASPECT_5_4:
                key = "graphics_5_4";
                break;
        }

        return SolterexCloud.instance.localization.getLocalizationString(key);
    }

    protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
    {
        // Navigation only works on the topmost screen in the OPEN state.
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

                    // ---------
                    case INPUT_TYPE.UI_UP:
                        // Layout example: fullscreen at 0, aspects at 1 to 3, visible tray at 4 to
                        // 13, exit at 19. UP from exit does nothing. Inside the tray below its
                        // start it steps back one. From the tray's top, the fullscreen toggle or
                        // the first aspect it jumps to exit. From aspects 2 or 3 it steps back
                        // one.
                        if (_currentCursorIndex == _cursorMaxIndex)
                        {
                        }
                        else if (_currentCursorIndex > _currentContainer.start)
                        {
                            _cursorDec(false);
                        }
                        else if ((_currentCursorIndex == _currentContainer.start) ||
                                 (_currentCursorIndex == 0) ||
                                 (_currentCursorIndex == _aspectStart))
                        {
                            _currentCursorIndex = _cursorMaxIndex;
                        }
                        else
                        {
                            _cursorDec(false);
                        }

                        break;

                    case INPUT_TYPE.UI_RIGHT:
                        // In the example layout, RIGHT from 0 goes to aspect 1, and from any
                        // aspect it goes to tray start 4. From 5, 5 + 8 = 13 is not past stop 13,
                        // so it moves to 13. From 6, 14 is past stop, so it jumps to exit.
                        if (_currentCursorIndex < _aspectStart)
                        {
                            _currentCursorIndex = _aspectStart;
                        }
                        else if (_currentCursorIndex < _currentContainer.start)
                        {
                            _currentCursorIndex = _currentContainer.start;
                        }
                        else if (_currentCursorIndex + _NUM_IN_ROW > _currentContainer.stop)
                        {
                            _currentCursorIndex = _cursorMaxIndex;
                        }
                        else if (_currentCursorIndex < _currentContainer.stop)
                        {
                            _currentCursorIndex = _currentCursorIndex + _NUM_IN_ROW;
                        }

                        break;

                    case INPUT_TYPE.UI_DOWN:
                        // DOWN from exit enters the tray at its start. It steps forward within the
                        // tray and down the aspect column, but stops at the tray's last button and
                        // the last aspect. With one option, index 0 is not below _aspectStart - 1,
                        // so DOWN from fullscreen does nothing.
                        if (_currentCursorIndex == _cursorMaxIndex)
                        {
                            _currentCursorIndex = _currentContainer.start;
                        }
                        else if ((_currentCursorIndex < _currentContainer.stop) &&
                                 (_currentCursorIndex >= _currentContainer.start))
                        {
                            _cursorInc(false);
                        }
                        else if ((_currentCursorIndex >= _aspectStart) &&
                                 (_currentCursorIndex < _lastOption))
                        {
                            _cursorInc(false);
                        }
                        else if (_currentCursorIndex < (_aspectStart - 1))
                        {
                            _cursorInc(false);
                        }

                        break;

                    case INPUT_TYPE.UI_LEFT:
                        // LEFT from exit enters the tray at its start. From the tray's first
                        // column it goes to the first aspect, and from the aspect column to
                        // fullscreen. Otherwise it moves back 8, for example from 13 to 5 with
                        // start 4.
                        if (_currentCursorIndex == _cursorMaxIndex)
                        {
                            _currentCursorIndex = _currentContainer.start;
                        }
                        else if ((_currentCursorIndex >= _currentContainer.start) &&
                                 (_currentCursorIndex - _NUM_IN_ROW < _currentContainer.start))
                        {
                            _currentCursorIndex = _aspectStart;
                        }
                        else if ((_currentCursorIndex < _currentContainer.start) &&
                                 (_currentCursorIndex >= _aspectStart))
                        {
                            _currentCursorIndex = 0;
                        }
                        else if ((_currentCursorIndex <= _currentContainer.stop) &&
                                 (_currentCursorIndex >= _currentContainer.start))
                        {
                            _currentCursorIndex = _currentCursorIndex - _NUM_IN_ROW;
                        }

                        break;

                    // ---------

                    case INPUT_TYPE.PLAYER_UI_DENY:
                        ConstantsApp.dispatchFlowEvent(FLOW.OPTIONS_GRAPHICS_CLOSE);
                        break;
                }
                break;
        }
    }

    public override void update(float dt)
    {
        base.update(dt);
    }
}

/// <summary>
/// Pairs a resolution tray with the inclusive cursor index range of its buttons. Hiding the element
/// in the constructor leaves all trays invisible until one is chosen.
/// </summary>
internal class AspectContainer
{
    private Element _element;
    private int _startIndex;
    private int _stopIndex;

    public AspectContainer(Element pElement, int pStartIndex, int pEndIndex)
    {
        _element = pElement;
        _element.visible = false;
        _element.render();

        _startIndex = pStartIndex;
        _stopIndex = pEndIndex;
    }

    /// <summary>
    /// Only drops the element reference. The element itself stays owned by the tray it was added
    /// to.
    /// </summary>
    public void dispose()
    {
        _element = null;
    }

    public Element element
    {
        get
        {
            return _element;
        }
    }

    public int start
    {
        get
        {
            return _startIndex;
        }
    }

    public int stop
    {
        get
        {
            return _stopIndex;
        }
    }
}
