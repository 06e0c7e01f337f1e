/*
 * Runs the screen shown between worlds. It builds a tray holding a background, world map icons, an
 * optional queued interstitial message and five unlock trackers, then moves through display states
 * until it can fade to black. _buildScreen works out a target state and keeps it in _cacheState: a
 * fullscreen interstitial, an interstitial shown with travel, or travel only. If unlocks are
 * pending, they are shown first in pages through the UNLOCK_STATE cycle in update. _setDisplay
 * handles each switch by playing sounds, fading element groups and raising the minimum screen
 * time. update closes the screen only after the timer runs out, the interstitial and unlocks are
 * both cleared, and the level-generation cloud flag that _openScreen resets becomes true again;
 * the finished fade then dispatches WORLD_LOADED.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenTransition : ScreenBase {
    /// <summary>
    /// Vertical distance from the top edge, used to place the fullscreen interstitial icon and the
    /// text under it.
    /// </summary>
    private const float _SPREAD = 200.0f;
    /// <summary>
    /// Upper bound of the random second value given to each world icon's vertical sine motion;
    /// _TIMEOFF is the lower bound.
    /// </summary>
    private const float _TIME = 15.0f;
    private const float _TIMEOFF = 5.0f;
    /// <summary>
    /// Starting value of _endScreen. The transition states count it down, and the screen cannot
    /// close until it reaches zero.
    /// </summary>
    private const float _MIN_TIME = 3.0f;
    private const float _FADE_TIME = 0.45f;
    private const int _WORD_WRAP_WIDTH = 400;
    /// <summary>
    /// Seconds between particle bursts on world icons during the travel states.
    /// </summary>
    private const float _PARTICLE_TIME = 0.2f;
    /// <summary>
    /// How long an unlock page stays in EXPOSE before moving to WAIT and accepting input.
    /// </summary>
    private const float _UNLOCK_TIME = 0.85f;
    
    /// <summary>
    /// UNLOCKS is the first member, so a fresh _displayState reads as UNLOCKS before _setDisplay is
    /// ever called.
    /// </summary>
    private enum DISPLAY_STATE {
        UNLOCKS,
        INTERSTITIAL_ONLY,
        INTERSTITIAL_TRAVEL,
        TRAVEL_ONLY,
        TRAVEL_AFTER_INTERSTITIAL_ONLY
    }

    /// <summary>
    /// One unlock page goes HIDDEN, then EXPOSE, then WAIT; leaving WAIT either starts the next
    /// page at HIDDEN or ends the unlock display.
    /// </summary>
    private enum UNLOCK_STATE {
        HIDDEN,
        EXPOSE,
        WAIT
    }

    /// <summary>
    /// CALC is not a final state: _addWorldIcon replaces it with the result of _getWorldState.
    /// </summary>
    private enum WORLD_STATE {
        CALC,
        CURRENT,
        VISITED,
        UPCOMING
    }

    private const string _ZONE = "screen_transition";

    private const float _ALPHA_TIME = 0.2f;

    /// <summary>
    /// Used twice: as the pause in HIDDEN before a page is exposed, and as the delay in WAIT before
    /// a key press is accepted.
    /// </summary>
    private const float _INPUT_TIMEOUT = 0.4f;

    /// <summary>
    /// Minimum remaining screen time set on entering any travel state; Mathf.Max keeps it from
    /// shortening a longer remaining time.
    /// </summary>
    private const float _END_SCREEN_TIME = 2.0f;

    private DISPLAY_STATE _displayState;
    /// <summary>
    /// The display state to move to once unlocks are cleared, or straight away when there are none.
    /// </summary>
    private DISPLAY_STATE _cacheState;
    private Element _tray;
    private Element _title;
    private Element _fade;
    private SinTracker _sin;
    private NineSliceLarge _interstitialTray;
    private TextLocalized _interstitialText;
    private TextLocalized _interstitialContinue;
    /// <summary>
    /// Kept parallel with _particles: _addWorldIcon appends to both once per icon, so index i in
    /// one list matches index i in the other.
    /// </summary>
    private List<Element> _worlds;
    private List<PARTICLE_TYPE> _particles;
    private Element _intIcon;
    private CacheManager _cacheManager;
    private List<UnlockData> _unlocks;
    private TextLocalized _unlockTitle;
    private NineSliceLarge _unlockTitleTray;
    private List<UnlockTracker> _unlockTrackers;
    private UNLOCK_STATE _unlockState;

    /// <summary>
    /// Seconds left before closing is allowed. It only counts down in the travel states, and
    /// closing needs it to be at or below zero.
    /// </summary>
    private float _endScreen;
    private bool _closing;
    /// <summary>
    /// Both flags must be true before the close check in update passes.
    /// </summary>
    private bool _interstitialCleared;
    private bool _unlockCleared;

    private float _particleTimer;
    private float _inputTimer;
    private float _unlockTimer;

    private float _ICON_HOVER_RATE = 1.1f;
    private float _ICON_HOVER_OFFSET_Y = 4.0f;

    /// <summary>
    /// Opens the overlay zone that dispose releases later. It sets the starting _endScreen to 3
    /// seconds, or to -1 when the cloud transition flag is off.
    /// </summary>
    public ScreenTransition(SCREEN pId) : base(pId) {
        OverlayManager.instance.startZone(_ZONE, null, false);
        OverlayManager.instance.addParams(new OverlayParams(-999.0f, 2.0f, 5.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999.0f, -999.0f, -999.0f, -999.0f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999.0f, -999.0f, -999.0f, 0.2f, -999.0f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999.0f, -999.0f, OVERLAY_TYPE.NONE, -999.0f, -999.0f, -999.0f), _ZONE, true);
        _endScreen = _MIN_TIME;
        if (!SolterexCloud.instance.getBool(CLOUD.BOOL_DO_TRANSITION)) {
            // Entering a travel state later raises this value again to at least 2 through
            // Mathf.Max, so -1 becomes 2.
            _endScreen = -1.0f;
        }
        _closing = false;
    }

    /// <summary>
    /// Releases the overlay zone and disposes the sine tracker and particle cache before the base
    /// cleanup. Both were created in _buildScreen.
    /// </summary>
    public override void dispose() {
        OverlayManager.instance.releaseZone(_ZONE);

        _tray = null;
        _sin.dispose();
        _sin = null;
        _title = null;
        _fade = null;
        _interstitialText = null;
        _interstitialContinue = null;
        _worlds = null;
        _intIcon = null;
        _cacheManager.dispose();
        _cacheManager = null;
        _particles = null;

        _unlocks = null;
        _unlockTitle = null;
        _unlockTitleTray = null;
        _unlockTrackers = null;

        base.dispose();
    }

    protected override void _buildScreen() {
        _sin = new SinTracker();

        _cacheManager = new CacheManager();
        // A pool of particle elements that update draws from when it attaches bursts to world
        // icons; processFill(-1) fills the pool before first use.
        _cacheManager.addCache<ParticleBase>("Particles", 50, 20, 20);
        _cacheManager.processFill(-1);

        _tray = addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "Tray", 0.0f, 0.0f, 0.0f, 0, 0, 0, 1, 0.0f, 0.0f, 0.0f));
        // Full-screen black backdrop, sized at 2.5 times the stage centre offsets so it covers
        // beyond the stage edges.
        _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0.0f, 0.0f, 7.0f, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0.0f));
        _title = _tray.addElement<NineSliceLarge>(new NineSliceLarge(275.0f, 0.0f, 0.0f, 0.0f, 0, 0, 0, 0, 1, 0.0f, 0.0f, 0.0f));
        _title.pos.y = ConstantsApp.STAGE_CENTER_Y - 65.0f;
        _title.alpha = 0.0f;
        // Closing fade layer. It starts transparent, and its raised sorting order draws it over
        // the other sprites when update tweens it to opaque.
        _fade = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0.0f, 0.0f, -25.0f, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0.0f));
        _fade.alpha = 0.0f;
        ((Renderer)_fade.sprite).sortingOrder = 50;
        // The input timer begins negative; each state that waits for input sets its own value
        // before checking it.
        _inputTimer = -1.0f;

        ConstantsUI.addGameText(_title, "transition_title", TextAnchor.MiddleCenter);

        _unlockCleared = false;
        string text = "transition_inter_key";
        // The continue prompt uses a different text key when a controller is active.
        if (SolterexCloud.instance.input.controllerActive()) {
            text = "transition_inter_button";
        }
        _interstitialContinue = ConstantsUI.addGameText(_tray, text, TextAnchor.MiddleCenter);
        _interstitialContinue.y = ConstantsApp.STAGE_CENTER_Y - 20.0f;
        _interstitialContinue.visible = false;

        Element bg = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.bg_texture_ink01, string.Empty, 0.0f, 0.0f, 5.0f, 0, 0, 0, 1, 2.0f, 2.0f, 0.0f));
        Element bgSpace = bg.addElement<Element>(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0.0f, 0.0f, 1.0f, 0, 0, 0, 1, 0.0f, 0.0f, 0.0f));
        // Both background layers move on x, the space layer at half the rate of the ink layer.
        _sin.start(bg, 0.5f, 10.0f, new string[1] {
                "x"
            });
        _sin.start(bgSpace, 0.25f, 10.0f, new string[1] {
                "x"
            });
        bg = null;
        bgSpace = null;

        _worlds = new List<Element>();
        _particles = new List<PARTICLE_TYPE>();
        _particleTimer = -1.0f;

        // Takes the next queued interstitial; its fullscreen flag decides whether it replaces the
        // world map or shares the screen with it.
        if (ConstantsPlayer.instance.slotData.hasQueuedInterstitial()) {
            InterstitialData data = ConstantsPlayer.instance.slotData.getNextQueuedInterstitial();

            if (data.fullscreen) {
                _cacheState = DISPLAY_STATE.INTERSTITIAL_ONLY;
            } else {
                _cacheState = DISPLAY_STATE.INTERSTITIAL_TRAVEL;
            }

            // Stays null when the interstitial has no sprite; _tweenInterstitial and the layout
            // below both check for that.
            _intIcon = null;

            switch (_cacheState) {
            case DISPLAY_STATE.INTERSTITIAL_ONLY:
                _interstitialText = ConstantsUI.addGameText(_tray, "transition_inter_large", TextAnchor.MiddleCenter);
                _interstitialText.setAnchor(TextAnchor.UpperLeft);
                _interstitialText.alpha = 0.0f;

                if (data.sprite != SPRITE.NONE) {
                    // The icon sits _SPREAD units from the top edge at scale 2, and the text goes
                    // 20 units past it.
                    _intIcon = _tray.addElement<Element>(new Element(ASSET.NONE, data.sprite, string.Empty, 0.0f, -ConstantsApp.STAGE_CENTER_Y + _SPREAD, 0.0f, 0, 0, 0, 2.0f, 0.0f, 0.0f, 0.0f));
                    _intIcon.alpha = 0.0f;
                    _sin.start(_intIcon, _ICON_HOVER_RATE, _ICON_HOVER_OFFSET_Y, "y");
                    _interstitialText.y = -ConstantsApp.STAGE_CENTER_Y + _SPREAD + 20.0f;
                } else {
                    // Without an icon, the text goes 150 units from the top edge.
                    _interstitialText.y = -ConstantsApp.STAGE_CENTER_Y + 150.0f;
                }

                _interstitialText.setText("transition_inter_large", data.getLocalizedString());
                _interstitialText.x = 0.0f;
                _interstitialText.setWordWrapWidth(_WORD_WRAP_WIDTH);
                // The anchor changes after the text and wrap width are set, so the bounds read
                // below are for the wrapped text.
                _interstitialText.setAnchor(TextAnchor.UpperCenter);
                _interstitialText.z = -5.0f;

                // The tray is as tall as the scaled text, and its centre is half that height from
                // the text's y. For example, text 60 high at scale 1 gets a tray 60 tall centred
                // 30 units from it.
                float trayHeight = _interstitialText.bounds.size.y * _interstitialText.scale;
                // Only the fullscreen layout creates _interstitialTray; in the travel layout it
                // stays null.
                _interstitialTray = _tray.addElement<NineSliceLarge>(new NineSliceLarge(400.0f, trayHeight, _interstitialText.x, _interstitialText.y + (trayHeight * 0.5f), 0, 0, 0, 0, 1, 0, 0, 0));
                _interstitialTray.alpha = 0.0f;
                break;
            case DISPLAY_STATE.INTERSTITIAL_TRAVEL:
                if (data.sprite != SPRITE.NONE) {
                    _intIcon = _tray.addElement<Element>(new Element(ASSET.NONE, data.sprite, string.Empty, -195.0f, 0.0f, 0, 0, 0, 0, 1, 0.0f, 0.0f, 0.0f));
                    _intIcon.alpha = 0.0f;
                    _sin.start(_intIcon, _ICON_HOVER_RATE, _ICON_HOVER_OFFSET_Y, "y");
                }

                _interstitialText = ConstantsUI.addGameText(_tray, "transition_inter_base", TextAnchor.MiddleCenter);
                _interstitialText.setAnchor(TextAnchor.UpperCenter);
                _interstitialText.y = 120.0f;
                _interstitialText.setText("transition_inter_base", data.getLocalizedString());
                _interstitialText.setAnchor(TextAnchor.UpperCenter);
                _interstitialText.alpha = 0.0f;

                if (_intIcon == null) {
                    _interstitialText.x = 0.0f;
                    _interstitialText.setWordWrapWidth(_WORD_WRAP_WIDTH);
                } else {
                    _interstitialText.x = 0.0f;
                    // With an icon present, the wrap width is narrower than _WORD_WRAP_WIDTH.
                    _interstitialText.setWordWrapWidth(368);
                    // Places the icon relative to the wrapped text's bottom. Text at y 120 with
                    // height 100 and scale 1 puts the icon at 120 - 100 + 32 = 52.
                    _intIcon.y = _interstitialText.y - _interstitialText.bounds.size.y * _interstitialText.scale + 32.0f;
                }
                break;
            }
        } else {
            // With no interstitial queued, the interstitial counts as cleared at once, so only
            // unlocks, the timer and level generation can hold the screen open.
            _cacheState = DISPLAY_STATE.TRAVEL_ONLY;
            _interstitialCleared = true;
        }

        Debug.Log(ConstantsPlayer.instance.gameData);

        // A playlist of only VELVET_ROOM shows one icon with no pips. This is the only branch that
        // loads unlocks, so unlock pages appear only here.
        if (ConstantsPlayer.instance.gameData.worldPlaylist.Count == 1 && ConstantsPlayer.instance.gameData.worldPlaylist[0] == WORLD_DEF.VELVET_ROOM){
            _addWorldIcon(WORLD_DEF.VELVET_ROOM, WORLD_STATE.CURRENT, 0, 0, false);
             if (ConstantsPlayer.instance.slotData.hasNewUnlockNotifications()) {
                _unlocks = ConstantsPlayer.instance.slotData.getUnlockDisplayListAndMarkNotified();
            }
        } else if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) > 0) {
            _addWorldIcon(ConstantsPlayer.instance.gameData.currentWorld, WORLD_STATE.CURRENT, 0, 0, false);
        } else {
            // Otherwise there is a fixed map of eight icons with pips, each state worked out from
            // the current world and visit history.
            _addWorldIcon(WORLD_DEF.WORLD1, WORLD_STATE.CALC, -220.0f, -100.0f, true);
            _addWorldIcon(WORLD_DEF.WORLD5, WORLD_STATE.CALC, -220.0f, 50.0f, true);
            _addWorldIcon(WORLD_DEF.WORLD2, WORLD_STATE.CALC, -75, -110.0f, true);
            _addWorldIcon(WORLD_DEF.WORLD7, WORLD_STATE.CALC, -75, 40, true);
            _addWorldIcon(WORLD_DEF.WORLD3, WORLD_STATE.CALC, 75, -100.0f, true);
            _addWorldIcon(WORLD_DEF.WORLD4, WORLD_STATE.CALC, 75, 50, true);
            _addWorldIcon(WORLD_DEF.WORLD6, WORLD_STATE.CALC, 220.0f, 10.0f, true);
            _addWorldIcon(WORLD_DEF.BRANCH_DUNGEON_1, WORLD_STATE.CALC, 220.0f, -170.0f, true);
        }

        _unlockTrackers = new List<UnlockTracker>();

        // Five trackers are created; _startUnlocks fills at most this many per page.
        for (int i = 0; i < 5; i++) {
            _unlockTrackers.Add(_tray.addElement<UnlockTracker>(new UnlockTracker(i, _tween)));
        }

        // Each tracker is stepped with zero time and rendered once at build time, before it has
        // any unlock data.
        foreach (UnlockTracker tracker in _unlockTrackers) {
            tracker.update(0.0f);
            tracker.render();
        }

        // The tray starts transparent near the top edge; its width is set from the title text
        // below.
        _unlockTitleTray = _tray.addElement<NineSliceLarge>(new NineSliceLarge(400.0f, 0.0f, 0.0f, -ConstantsApp.STAGE_CENTER_Y + 50.0f, 0, 0, 0, 0, 1, 0.0f, 0.0f, 0.0f));
        _unlockTitleTray.alpha = 0.0f;
        // Uses the plural title key only when more than one unlock is pending.
        _unlockTitle = ConstantsUI.addGameText(_unlockTitleTray, _unlocks == null || _unlocks.Count <= 1 ? "transition_inter_new_unlock" : "transition_inter_new_unlock_multiple", TextAnchor.MiddleCenter);
        _unlockTitle.render();
        // The tray is 20 units wider than the rendered title text.
        _unlockTitleTray.width = _unlockTitle.bounds.size.x + 20;

        _unlockState = UNLOCK_STATE.HIDDEN;
        // With no unlocks, the screen goes straight to the cached state and the unlock gate is
        // open; otherwise the first unlock page starts.
        if (_unlocks == null || _unlocks.Count < 1) {
            _setDisplay(_cacheState);
            _unlockCleared = true;
        } else {
            _setDisplay(DISPLAY_STATE.UNLOCKS);
            _showNextUnlock();
        }

        // ConstantsApp.OPTION_NO_UI hides the title text.
        if (ConstantsApp.OPTION_NO_UI) {
            _title.visible = false;
        }
    }

    /// <summary>
    /// Compares against the base world of the current world, so any world whose base matches counts
    /// as CURRENT. A world not visited in this game's data is UPCOMING.
    /// </summary>
    private WORLD_STATE _getWorldState(WORLD_DEF pWorld) {
        WorldDefinition def = ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld);
        WORLD_DEF source = def.baseWorld();
        def = null;
        if (pWorld == source) {
            return WORLD_STATE.CURRENT;
        }

        if (ConstantsPlayer.instance.gameData.hasBeenToWorld(pWorld)) {
            return WORLD_STATE.VISITED;
        }

        return WORLD_STATE.UPCOMING;
    }

    /// <summary>
    /// First undoes the outgoing state, which only UNLOCKS needs, then sets up the new one. Because
    /// the field starts as UNLOCKS, the first call also runs the exit block, on a tray that is
    /// still transparent.
    /// </summary>
    private void _setDisplay(DISPLAY_STATE pState) {
        switch (_displayState) {
        case DISPLAY_STATE.UNLOCKS:
            _tween.tween(_unlockTitleTray, 0.3f, new Dictionary<string, float> {
                        {
                            "alpha",
                            0.0f
                        }
                    });

                foreach (UnlockTracker tracker in _unlockTrackers) {
                    tracker.hide();
                }
            break;
        }

        _displayState = pState;
        switch (pState) {
        case DISPLAY_STATE.TRAVEL_ONLY:
            _playWarpSound();
            _tweenWorlds(1.0f, _ALPHA_TIME);
            // Example: a starting _endScreen of 3 stays 3, while -1 becomes 2.
            _endScreen = Mathf.Max(_endScreen, _END_SCREEN_TIME);
            _interstitialContinue.visible = false;
            break;
        case DISPLAY_STATE.INTERSTITIAL_ONLY:
            SolterexCloud.instance.sound.playClip(SOUND.interstitial_dialogue, 1.0f, true, false, false, 1.0f);
            // Gives one second before a key press can dismiss the fullscreen interstitial. This
            // also stops the key that closed the last unlock page from dismissing it in the same
            // frame.
            _inputTimer = 1.0f;
            _tweenInterstitial(1.0f, _ALPHA_TIME);
            _interstitialContinue.visible = true;
            break;
        case DISPLAY_STATE.INTERSTITIAL_TRAVEL:
            _playWarpSound();
            _tweenInterstitial(1.0f, _ALPHA_TIME);
            _endScreen = Mathf.Max(_endScreen, _END_SCREEN_TIME);
            _tweenWorlds(1.0f, _ALPHA_TIME);
            break;
        case DISPLAY_STATE.TRAVEL_AFTER_INTERSTITIAL_ONLY:
            _playWarpSound();
            // Fades the interstitial out with no delay, while the worlds fade in after
            // _ALPHA_TIME, so the two fades run one after the other.
            _tweenInterstitial(0.0f, 0.0f);
            _tweenWorlds(1.0f, _ALPHA_TIME);
            _endScreen = Mathf.Max(_endScreen, _END_SCREEN_TIME);
            _doPulse(0.1f);
            _interstitialContinue.visible = false;
            break;
        case DISPLAY_STATE.UNLOCKS:
            _tween.tween(_unlockTitleTray, 0.3f, new Dictionary<string, float> {
                        {
                            "alpha",
                            1.0f
                        }
                    });
            break;
        }
    }

    private void _playWarpSound() {
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_traveling, 1.0f, true, false, false, 1.0f);
    }

    /// <summary>
    /// Fades the icon, the tray and the text to pAlpha over _ALPHA_TIME after pDelay. The icon and
    /// tray are optional, but the text must exist.
    /// </summary>
    private void _tweenInterstitial(float pAlpha, float pDelay) {
        if (_intIcon != null) {
            _tween.tween(_intIcon, _ALPHA_TIME, new Dictionary<string, float> {
                        {
                            "alpha",
                            pAlpha
                        }
                    }, true, EASE.LINEAR, pDelay);
        }

        if (_interstitialTray != null) {
            _tween.tween(_interstitialTray, _ALPHA_TIME, new Dictionary<string, float> {
                        {
                            "alpha",
                            pAlpha
                        }
                    }, true, EASE.LINEAR, pDelay);
        }
        _tween.tween(_interstitialText, _ALPHA_TIME, new Dictionary<string, float> {
                    {
                        "alpha",
                        pAlpha
                    }
                }, true, EASE.LINEAR, pDelay);
    }

    /// <summary>
    /// Fades the title and every world icon together, so the map appears as one group.
    /// </summary>
    private void _tweenWorlds(float pAlpha, float pDelay) {
        _tween.tween(_title, _ALPHA_TIME, new Dictionary<string, float> {
                    {
                        "alpha",
                        pAlpha
                    }
                }, true, EASE.LINEAR, pDelay);
        foreach (Element element in _worlds) {
            _tween.tween(element, _ALPHA_TIME, new Dictionary<string, float> {
                        {
                            "alpha",
                            pAlpha
                        }
                    }, true, EASE.LINEAR, pDelay);
        }
    }

    /// <summary>
    /// Creates one map icon and appends it with its particle type to the parallel lists. A CALC
    /// state is resolved first, because colour, particles and pip dimming all depend on the final
    /// state.
    /// </summary>
    private void _addWorldIcon(WORLD_DEF pDef, WORLD_STATE pState, float pX, float pY, bool pPips) {
        if (pState == WORLD_STATE.CALC) {
            pState = _getWorldState(pDef);
        }

        // Set defaults.
        SPRITE icon = SPRITE.planes_00_unknown;
        Color color = new Color(1.0f, 1.0f, 1.0f);
        PARTICLE_TYPE particle = PARTICLE_TYPE.NONE;
        float iconScale = 2.0f;

        // Set worlds.
        if (pDef != WORLD_DEF.NONE) {
            WorldDefinition def = ConstantsLevel.instance.getWorldDef(pDef);
            color = def.mapIconColor;
            icon = def.mapIconId;
            particle = def.mapIconParticle;

            // An upcoming world with no recorded visits is shown as the unknown icon, smaller and
            // white, instead of its own art.
            if (pState == WORLD_STATE.UPCOMING && ConstantsPlayer.instance.slotData.getWorldVisits(pDef) < 1) {
                icon = SPRITE.planes_00_unknown;
                iconScale = 1.5f;
                color = new Color(1.0f, 1.0f, 1.0f);
            }
            def = null;
        }

        Element wld = _tray.addElement<Element>(new Element(ASSET.NONE, icon, string.Empty, pX, pY, -10.0f, 0, 0, 0, iconScale, 0.0f, 0.0f, 0.0f));
        if (pPips) {
            List<SPRITE> pips = ConstantsPlayer.instance.gameData.getWorldPips(pDef);
            // Pips are spaced 11 apart and centred on the icon. For three pips, right is (3 - 1) *
            // 11 * 0.5 = 11, giving x values -11, 0 and 11.
            float offset = 11;
            float right = (pips.Count - 1) * offset * 0.5f;
            // Pips on visited worlds are greyed to half brightness.
            bool dim = (pState == WORLD_STATE.VISITED);
            for (int i = 0; i < pips.Count; i++) {
                Element pip = wld.addElement<Element>(new Element(ASSET.NONE, pips[i], string.Empty, -right + i * offset, 38.0f, 0, 0, 0, 0, 1.0f, 0.0f, 0.0f, 0.0f));
                _sin.start(pip, SolterexCloud.instance.random.getRandomFloat(0.5f, 1.5f, string.Empty), 1.5f, "y");
                if (dim) {
                    pip.setColor(0.5f, 0.5f, 0.5f, 1.0f);
                }
                pip = null;
            }
            pips = null;
        }

        // Only CURRENT keeps its particle type and full colour and gets the cursor animation.
        // VISITED is drawn at half brightness and UPCOMING at a quarter, both with particles
        // cleared.
        switch (pState) {
        case WORLD_STATE.CURRENT:
            wld.setColor(color.r, color.g, color.b, 1.0f);
            AnimatedElement cursor = wld.addElement<AnimatedElement>(new AnimatedElement(ASSET.UIAnim, string.Empty, -15.0f, 5.0f, -5.0f, 0, 0, 0, 1.0f, 0.0f, 0.0f, 0.0f));
            cursor.animate(ANIM.UIAnim_cursoridle);
            break;
        case WORLD_STATE.VISITED:
            wld.setColor(color.r * 0.5f, color.g * 0.5f, color.b * 0.5f, 1.0f);
            particle = PARTICLE_TYPE.NONE;
            break;
        case WORLD_STATE.UPCOMING:
            wld.setColor(color.r * 0.25f, color.g * 0.25f, color.b * 0.25f, 1.0f);
            particle = PARTICLE_TYPE.NONE;
            break;
        }

        _particles.Add(particle);
        // Each icon gets its own random first value in [-0.5, 0.5] and second value in [_TIMEOFF,
        // _TIME] for its vertical sine motion. It starts transparent until _tweenWorlds fades it
        // in.
        _sin.start(wld, SolterexCloud.instance.random.getRandomFloat(-0.5f, 0.5f, string.Empty), SolterexCloud.instance.random.getRandomFloat(_TIMEOFF, _TIME, string.Empty), "y");
        wld.alpha = 0.0f;
        _worlds.Add(wld);
        wld = null;
    }

    protected override void _onViewportResize() {
        render();
    }
    
    /// <summary>
    /// Resets the level-generation flag so the close check waits for it to be set true again. It
    /// also marks the transition as open and completes opening at once.
    /// </summary>
    protected override void _openScreen() {
        SolterexCloud.instance.setBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE, false);
        SolterexCloud.instance.setBool(CLOUD.BOOL_TRANSITION_OPEN, true);
        _onOpenComplete();
    }

    protected override void _closeScreen() {
        SolterexCloud.instance.setBool(CLOUD.BOOL_TRANSITION_OPEN, false);
        _onCloseComplete();
    }

    /// <summary>
    /// Runs when the closing fade finishes and announces that the world is loaded.
    /// </summary>
    private void _closeComplete() {
        SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.WORLD_LOADED));
    }

    private void _showNextUnlock() {
        _setUnlockState(UNLOCK_STATE.HIDDEN);
    }

    /// <summary>
    /// HIDDEN waits _INPUT_TIMEOUT with trackers hidden, EXPOSE fills and reveals the trackers for
    /// _UNLOCK_TIME, and WAIT shows the continue prompt and waits _INPUT_TIMEOUT before accepting a
    /// key. update moves through these states in order.
    /// </summary>
    private void _setUnlockState(UNLOCK_STATE pState) {
        _unlockState = pState;
        switch (_unlockState) {
		case UNLOCK_STATE.HIDDEN:
			_inputTimer = _INPUT_TIMEOUT;
			_interstitialContinue.visible = false;
            _doPulse(0.2f);
            foreach (UnlockTracker tracker in _unlockTrackers) {
                tracker.hide();
            }
            break;
        case UNLOCK_STATE.EXPOSE:
            // _startUnlocks runs only on entering EXPOSE, so each page takes its data once.
            _startUnlocks();
            SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_achievementunlocked_rattle_revised1, 1.0f, true, false, false, 1.0f);
            _unlockTimer = _UNLOCK_TIME;
			_interstitialContinue.visible = false;
            break;
        case UNLOCK_STATE.WAIT:
            SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_enemies_fire_explosion, 0.4f, true, false, false, 1.0f);
			_interstitialContinue.visible = true;
            // Adds another set of overlay parameters to the screen's zone each time a page reaches
            // WAIT.
            OverlayManager.instance.addParams(new OverlayParams(10.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999.0f, -999.0f, -999.0f, -999.0f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999.0f, -999.0f, -999.0f, 0.4f, -999.0f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, -999.0f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999.0f, -999.0f, OVERLAY_TYPE.NONE, -999.0f, -999.0f, -999.0f), _ZONE, true);
            _inputTimer = _INPUT_TIMEOUT;
            break;
        }
    }

    /// <summary>
    /// Takes unlocks from the front of the list, one per tracker, and removes them as it goes. With
    /// 7 pending, the first page takes 5 and the next takes 2. Trackers past the remaining count
    /// get no data on that page.
    /// </summary>
    private void _startUnlocks() {
        for (int i = 0; i < _unlockTrackers.Count; i++) {
            if (_unlocks.Count < 1) {
                return;
            }

            _unlockTrackers[i].setUnlockData(_unlocks[0]);
            _unlocks.RemoveAt(0);
        }
    }
    
    /// <summary>
    /// Advances the state-specific timers, steps the sine motion, handles input for the
    /// interstitial, and then checks whether the screen can close.
    /// </summary>
    public override void update(float dt) {
        base.update(dt);

        switch (_displayState) {
        case DISPLAY_STATE.UNLOCKS:
            switch (_unlockState) {
            case UNLOCK_STATE.HIDDEN:
                _inputTimer -= dt;
                if (_inputTimer < 0) {
                    _setUnlockState(UNLOCK_STATE.EXPOSE);
                }
                break;
            case UNLOCK_STATE.EXPOSE:
                _unlockTimer -= dt;
                if (_unlockTimer < 0) {
                    _setUnlockState(UNLOCK_STATE.WAIT);
                }
                break;
            case UNLOCK_STATE.WAIT:
                _inputTimer -= dt;
                // When the list is empty, the key press moves to the cached display state and
                // opens the unlock gate; otherwise it starts the next page.
                if (_inputTimer < 0 && Input.anyKeyDown) {
                    if (_unlocks == null || _unlocks.Count < 1) {
                        _setDisplay(_cacheState);
                        _unlockCleared = true;
                    } else {
                        _showNextUnlock();
                    }
                }
                break;
			}
            break;
        case DISPLAY_STATE.INTERSTITIAL_TRAVEL:
        case DISPLAY_STATE.TRAVEL_ONLY:
        case DISPLAY_STATE.TRAVEL_AFTER_INTERSTITIAL_ONLY:
            // The particle timer starts negative, so the first frame in a travel state spawns a
            // burst at once, then one every _PARTICLE_TIME seconds.
            _particleTimer -= dt;
            if (_particleTimer < 0) {
                _particleTimer = _PARTICLE_TIME;
                ParticleBase pb = null;
                for (int i = 0; i < _particles.Count; i++) {
                    // Worlds whose particle type is NONE are skipped. That covers visited and
                    // upcoming icons, and any world whose definition has no particle.
                    if (_particles[i] == PARTICLE_TYPE.NONE) {
                        continue;
                    }

                    pb = _cacheManager.requestElement<ParticleBase>();
                    pb.init((WMPoint) null, float.NegativeInfinity, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, ConstantsParticle.instance.getProp(_particles[i]), 8, 0.0f);
                    // The pooled particle is attached to the world icon at the same index, which
                    // relies on the two lists staying parallel.
                    _worlds[i].addElement<ParticleBase>(pb);
                    pb = null;
                }
            }
            
            // The minimum time only runs down in the travel states; UNLOCKS and INTERSTITIAL_ONLY
            // keep it where it is.
            if (_endScreen > 0) {
                _endScreen -= dt;
            }
            break;
        case DISPLAY_STATE.INTERSTITIAL_ONLY:
            break;
        }
        
        _sin.update(dt);

        switch (_displayState) {
        case DISPLAY_STATE.INTERSTITIAL_ONLY:
            // The one-second timer set by _setDisplay must run out before a key dismisses the
            // fullscreen interstitial and starts travel.
            _inputTimer -= dt;
            if (_inputTimer < 0 && Input.anyKeyDown) {
                _interstitialCleared = true;
                _setDisplay(DISPLAY_STATE.TRAVEL_AFTER_INTERSTITIAL_ONLY);
            }
            break;
        case DISPLAY_STATE.INTERSTITIAL_TRAVEL:
            // The continue prompt and key check start only after level generation reports
            // complete; after that, a key press clears the interstitial and hides the prompt.
            if (SolterexCloud.instance.getBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE)) {
                if (!_interstitialCleared) {
                    if (!_interstitialContinue.visible) {
                        _interstitialContinue.visible = true;
                    }
                    if (Input.anyKeyDown) {
                        _interstitialCleared = true;
                    }
                } else if (_interstitialCleared && _interstitialContinue.visible) {
                    _interstitialContinue.visible = false;
                }
            }
            break;
        }

        // Every gate must hold in the same frame. Setting _closing then ensures the fade and the
        // WORLD_LOADED dispatch happen only once.
        if (!_closing 
            && _endScreen <= 0 
            && _interstitialCleared 
            && _unlockCleared 
            && SolterexCloud.instance.getBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE)) {
            _closing = true;
            _tween.tween(_fade, _FADE_TIME, new Dictionary<string, float> {
                        {
                            "alpha",
                            1.0f
                        }
                    }, true, EASE.LINEAR, 0.0f, string.Empty, 0.0f).onComplete(_closeComplete);
        }
    }
}
