/*
 * Plays one of several scripted cutscenes, chosen by an id read from SolterexCloud: the intro, the
 * outro, a per-character end screen, or a scrolling desecration ending. _buildScreen builds a
 * shared frame (black background, letterbox matte, fade square, caption text and a hidden skip
 * prompt) and enters the first state. _setCutsceneState then builds or animates each step. Steps
 * advance either from tween onComplete callbacks, through the small _sceneNPartM helpers, or from
 * _onTextComplete, which update triggers once the caption queue filled by _queueText runs dry.
 * Each sequence ends in _doClose, reached from a final fade tween or from the skip input, which
 * dispatches the close flow and then the next flow stored in the cloud.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenCutscene : ScreenBase
{
    // | ========================================================================================================== |
    // | CONSTANTS                                                                                                  |
    // | ========================================================================================================== |

    private const string                _ZONE                         = "screen_cutscene";
    
    /// <summary>
    /// Shared by the library glow loop and the horizon glow loop. In the library loop the waits and
    /// durations add up to 4.5 s per cycle (1.2 + 1.5 + 0.3 + 1.5).
    /// </summary>
    private const float                 _SCENE_1_GLOW_RATE            = 1.5f;
    private const float                 _SCENE_1_GLOW_WAIT_BETWEEN    = 1.2f;
    private const float                 _SCENE_1_GLOW_WAIT_ON         = 0.3f;

	/// <summary>
	/// The library starts at y 300 and is tweened to y 0 over 8 s, after a 0.5 s wait; its
	/// completion moves INTRO_1 to INTRO_2.
	/// </summary>
	private const float                 _SCENE_1_LIBRARY_PAN_IN       = 8f;
	private const float                 _SCENE_1_LIBRARY_PAN_WAIT     = 0.5f;

	/// <summary>
	/// The seeker tweens from x -400 to -127 inside the library, after a 1.5 s wait.
	/// </summary>
	private const float                 _SCENE_1_SEEKER_ENTER_RATE    = 2.2f;
	private const float                 _SCENE_1_SEEKER_ENTER_WAIT    = 1.5f;

	/// <summary>
	/// Used for both halves of the portal pulse (scale to 1.1, then back to 1), so one pulse spans
	/// 2.4 s.
	/// </summary>
	private const float                 _SCENE_2_PORTAL_RATE          = 1.2f;

	/// <summary>
	/// Scene 2 seeker walk; its completion moves INTRO_3 to INTRO_4.
	/// </summary>
	private const float                 _SCENE_2_SEEKER_RATE          = 2f;
	private const float                 _SCENE_2_SEEKER_WAIT          = 1f;

	/// <summary>
	/// How long each lightning flash takes to fade from alpha 1 to 0.
	/// </summary>
	private const float                 _SCENE_2_LIGHTNING_OUT        = 0.4f;

	/// <summary>
	/// The vignette fades in over 3 s after a 2 s wait; its completion moves INTRO_4 to INTRO_5.
	/// </summary>
	private const float                 _SCENE_2_OVERLAY_RATE         = 3f;
	private const float                 _SCENE_2_OVERLAY_WAIT         = 2f;

    /// <summary>
    /// The desecration image scrolls from y 160 to -174 (334 units) over this time, after
    /// _D3_END_PRE_PAUSE.
    /// </summary>
    private const float                 _D3_END_SCROLL_TIME           = 10f;
    private const float                 _D3_END_PRE_PAUSE             = 1f;
    private const float                 _D3_END_HOLD_TIME             = 1f;

    /// <summary>
    /// The caption fade runs inside the caption's own delay, so a 7 s caption is fully visible for
    /// less than 7 s.
    /// </summary>
    private const float                 _TEXT_FADE_TIME               = 0.25f;
    private const float                 _END_FADE_TIME                = 1f;

	/// <summary>
	/// Input is ignored until this delay has run out, both at start and again after the skip prompt
	/// appears.
	/// </summary>
	private const float                 _SKIP_TIMER                   = 0.25f;

    // | ========================================================================================================== |
    // | VARIABLES                                                                                                  |
    // | ========================================================================================================== |
	
    private Element                     _tray;
	
    /// <summary>
    /// Parent of four black bars that frame the scene. OUTRO_3 fades this whole group out by
    /// tweening its alpha.
    /// </summary>
    private Element                     _matte;

	/// <summary>
	/// The single caption element. Every queued caption is shown by calling setText on it and
	/// fading its alpha.
	/// </summary>
	private TextLocalized               _text;
	/// <summary>
	/// Parallel to _textDelay: entry i of each list belongs to the same caption, so they must
	/// always be added and removed together.
	/// </summary>
	private List<string>                _textQueue;
    private List<float>                 _textDelay;

	/// <summary>
	/// Full-size black square, kept transparent until a state tweens it to 1 before closing.
	/// OUTRO_1 sets it straight to 1.
	/// </summary>
	private Element						_fade;

	/// <summary>
	/// Skip label and input icon are hidden until the first key press after _skipTimer expires.
	/// </summary>
	private TextLocalized				_skip;
    private DisplayInput                _input;

	/// <summary>
	/// Drives the bobbing of the outro islands. It is updated every frame, even while closing.
	/// </summary>
	private SinTracker					_sin;

    /// <summary>
    /// Scene 1 elements exist only for the intro. The glow and seeker are children of the library,
    /// so they move with its pan.
    /// </summary>
    private Element                     _scene1Library;
    private Element                     _scene1LibraryGlow;
    private Element                     _scene1Seeker;

    /// <summary>
    /// Parent of all scene 2 elements. It is built hidden in INTRO_1 and shown in INTRO_3.
    /// </summary>
    private Element                     _scene2Doorway;

    private Element                     _scene2Portal;
    private Element                     _scene2Seeker;
    private Element                     _scene2Lightning;
    private Element                     _scene2Overlay;

    /// <summary>
    /// Outro elements. Only the horizon and the four islands are kept in fields, for the glow loop
    /// and the sin tracker.
    /// </summary>
    private Element                     _scene3Horizon;
    private Element                     _scene3Tree1;
    private Element                     _scene3Tree2;
    private Element                     _scene3Tree3;
    private Element                     _scene3Tree4;

    private Element                     _desecrationWin;

    /// <summary>
    /// Read once in _buildScreen. It selects the music and the first state.
    /// </summary>
    private CUTSCENE_ID                 _cutscene;
    /// <summary>
    /// States are entered only through _setCutsceneState. Each one sets up its own tweens and
    /// captions.
    /// </summary>
    private enum CUTSCENE_STATE
    {
		CUTSCENE_INTRO_1,
		CUTSCENE_INTRO_2,
		CUTSCENE_INTRO_3,
		CUTSCENE_INTRO_4,
		CUTSCENE_INTRO_5,
		
		CUTSCENE_OUTRO_1,
		CUTSCENE_OUTRO_2,
		CUTSCENE_OUTRO_3,
		CUTSCENE_OUTRO_4,

        CUTSCENE_DEFAULT_END_1,
        CUTSCENE_DEFAULT_END_2,

        CUTSCENE_DESECRATION_PAN_1,
        CUTSCENE_DESECRATION_PAN_2
    }
    /// <summary>
    /// Read by _onTextComplete to decide whether an emptied caption queue advances the sequence.
    /// </summary>
    private CUTSCENE_STATE              _cutsceneState;

    /// <summary>
    /// Set by _doClose. It stops update from running captions and skip input, and it keeps _doClose
    /// from running twice.
    /// </summary>
    private bool                        _closing;
    /// <summary>
    /// Checked at the start of each _startLightning call. Setting it in INTRO_5 ends the flash loop
    /// at its next callback.
    /// </summary>
    private bool                        _stopLightning;
    /// <summary>
    /// Seconds left on the current caption. A negative value makes update call _nextQueue.
    /// </summary>
    private float                       _currentTextTime;

    /// <summary>
    /// Set once the skip prompt is shown. After that the interact input closes the cutscene.
    /// </summary>
    private bool                        _showsSkip;
	private float						_skipTimer;
    // | ========================================================================================================== |
    // | FUNCTIONS                                                                                                  |
    // | ========================================================================================================== |

    #region PUBLIC

    public ScreenCutscene(SCREEN pId) : base(pId)
    {
        // The screen starts open. Only _doClose sets this flag to true.
        _closing = false;

        // Starts this screen's overlay zone and adds a params set to it. dispose releases the same
        // zone.
        OverlayManager.instance.startZone(_ZONE, OverlayManager.instance.getDefaultParams(), false);
        OverlayManager.instance.addParams(new OverlayParams(-999f,2f,5f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,TINT_TYPE.IGNORE,TINT_TYPE.IGNORE,-999f,-999f,-999f,-999f,PARAM_BOOL.IGNORE,PARAM_BOOL.IGNORE,-999f,-999f,-999f,0.25f,-999f,string.Empty,PARAM_BOOL.IGNORE,PARAM_BOOL.IGNORE,PARAM_BOOL.IGNORE,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,-999f,PARAM_BOOL.IGNORE,PARAM_BOOL.IGNORE,-999f,-999f,OVERLAY_TYPE.NONE,-999f,-999f,-999f), _ZONE, true);

        // Negative, so the first update calls _nextQueue at once and the first queued caption
        // starts immediately.
        _currentTextTime = -1f;
        _stopLightning = false;

		// Input is ignored for the first 0.25 s, so a key still held from the previous screen does
		// not open the skip prompt.
		_skipTimer = _SKIP_TIMER;
        _showsSkip = false;
    }

    private void HandleAction()
    {

    }

    public override void dispose()
    {
        // Releases the zone started in the constructor before the base dispose runs.
        OverlayManager.instance.releaseZone(_ZONE);

        base.dispose();
        _tray = null;
        _scene1Seeker = null;
        _matte = null;
        _scene1Library = null;
        _scene1LibraryGlow = null;
        _textQueue = null;
        _textDelay = null;
        _fade = null;
        _scene2Doorway = null;
        _scene2Portal = null;
        _scene2Seeker = null;
        _scene2Lightning = null;
        _scene2Overlay = null;
        _scene3Horizon = null;
        _scene3Tree1 = null;
        _scene3Tree2 = null;
        _scene3Tree3 = null;
        _scene3Tree4 = null;
        _skip = null;
        _desecrationWin = null;
        // dispose expects _buildScreen to have created _sin. Clearing the scene fields also ends
        // the glow, portal and lightning loops if one of their callbacks still fires, because each
        // loop checks for null.
        _sin.dispose();
        _sin = null;
        _input = null;
    }

    #endregion


    #region PROTECTED

    
    protected override void _buildScreen()
    {
        // Root of every element on this screen. States add their scene sprites here.
        _tray = this.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "CutsceneTray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));

        // Black background at z 5, behind the scene sprites, which sit at z 0 or below.
        _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, 0, 5f, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0));

		// The fade square sits at z -11, between the matte (-10) and the text and prompt (-15). It
		// starts transparent.
		_fade = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, 0, -11f, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0));
        _fade.alpha = 0;

		_sin = new SinTracker();
		
		// Anchored middle-right near the bottom-right corner, beside the input icon that is placed
		// 10 units further right.
		_skip = _tray.addElement<TextLocalized>(new TextLocalized("cutscene_skip_key", TextAnchor.MiddleRight, 0, 0, 0, ConstantsApp.STAGE_CENTER_X - 20, ConstantsApp.STAGE_CENTER_Y - 20, -15f, 0, 0, 0, 1, 0, 0, 0, null));
		_skip.setColor(0.5f,0.5f,0.5f,1f);
		_skip.visible = false;

		_input = _tray.addElement<DisplayInput>(new DisplayInput(INPUT_TYPE.PLAYER_INTERACT, ConstantsApp.STAGE_CENTER_X - 10f, ConstantsApp.STAGE_CENTER_Y - 20, -15f, 8, 0.25f, 0.6f, true));
		_input.setTextColor(0.5f,0.5f,0.5f,1f);
		_input.visible = false;
		
		// Created before the state switch below, because the states queue captions right away.
		_textQueue = new List<string>();
        _textDelay = new List<float>();

        _matte = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "Matte", 0, 0, -10f, 0, 0, 0, 1, 0, 0, 0));
        _matte.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, ConstantsApp.STAGE_CENTER_Y * 1f, 0, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f,240f, 0));
        _matte.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, -ConstantsApp.STAGE_CENTER_Y * 1f, 0, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f,240f, 0));
        _matte.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, ConstantsApp.STAGE_CENTER_X, 0, 0, 0, 0, 0, 1, ConstantsApp.STAGE_WIDTH - 480, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0));
        _matte.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, -ConstantsApp.STAGE_CENTER_X, 0, 0, 0, 0, 0, 1, ConstantsApp.STAGE_WIDTH - 480, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0));

		// Created with a text key, then cleared and made transparent, so nothing shows until
		// _nextQueue sets the first non-empty caption.
		_text = _tray.addElement<TextLocalized>(new TextLocalized("cutscene_intro_1", TextAnchor.UpperCenter, 0, 0, 0, 0, 150f, -15f, 0, 0, 0, 1, 0, 0, 0, null));
        _text.alpha = 0;
        _text.setText(string.Empty);
		_text.setWordWrapWidth(400);
        _text.setColor(1f,1f,0f,1f);

        // The id is stored as an int in the cloud and cast here. If the id matches no case below,
        // no state setup runs, the queue stays empty, and _onTextComplete does nothing for the
        // default state, so only the skip input leaves the screen.
        _cutscene = (CUTSCENE_ID)SolterexCloud.instance.getInt(CLOUD.INT_CUTSCENE_ID);
        Debug.Log("Show Cutscene " + _cutscene.ToString());
        // Only the intro has its own music. Every other id uses the endgame track.
        switch (_cutscene)
        {
            case CUTSCENE_ID.CUTSCENE_INTRO:
                SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_cutscenes_intro, true);
                break;
            default:
                SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_cutscenes_endgame1, true);
                break;
        }

        switch (_cutscene)
        {
            case CUTSCENE_ID.CUTSCENE_INTRO:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_INTRO_1);
                break;
            case CUTSCENE_ID.CUTSCENE_OUTRO:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_OUTRO_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_SCAR:
                // Each player ending adds its win sprite straight to the tray, with no field for
                // it, and then plays the same caption-driven DEFAULT_END path.
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_scar, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("SCAR", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_SEEKER:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_seeker, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("SEEKER", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_PRIEST:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_priest, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("PRIEST", 4);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_BRAWLER:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_brawler, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("BRAWLER", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_EYE:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_eyeball, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("EYE", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_SCIENTIST:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_scientist, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("SCIENTIST", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_SKELETON_KING:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_skeletonking, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("SKELETON_KING", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_STARCREEP:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_starcreep, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("STARCREEP", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_PUMPKIN:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_pumpkinman, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("PUMPKIN", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            case CUTSCENE_ID.CUTSCENE_PLAYER_END_EMBALMER:
                _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_mummy, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _queueAllPlayerText("EMBALMER", 3);
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1);
                break;
            // PAN_1 queues its own blank gap before the 7 captions below, so that gap plays first.
            case CUTSCENE_ID.CUTSCENE_END_DESECRATION_3:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DESECRATION_PAN_1);
                _queueAllPlayerText("max_desecration", 7);
                break;
        }
        
        SolterexCloud.instance.sound.fadeOutMusic(0.5f);

    }

    /// <summary>
    /// Queues pNum captions, each preceded by a 1 s blank, then one final 0.5 s blank. For example,
    /// "SCAR" with 3 queues cutscene_end_SCAR_1 to _3, for 3 × (1 + 7) + 0.5 = 24.5 s. With 0, only
    /// the trailing blank is queued.
    /// </summary>
    private void _queueAllPlayerText(string pPlayer, int pNum)
    {
        for (int i = 0; i < pNum; ++i)
        {
            _queueText(string.Empty, 1f);
            _queueText("cutscene_end_" + pPlayer + "_" + (i + 1), 7f);
        }
        _queueText(string.Empty, 0.5f);
    }


    /// <summary>
    /// Stores the state first, then runs its setup. Setup for the tween-driven states ends with an
    /// onComplete that calls back into this method.
    /// </summary>
    private void _setCutsceneState(CUTSCENE_STATE pState)
    {
        _cutsceneState = pState;
        switch (_cutsceneState)
        {
            // Sequence: INTRO_1 (pan done) → INTRO_2 (captions drained) → INTRO_3 (seeker walk
            // done) → INTRO_4 (vignette done) → INTRO_5 → _doClose.
            case CUTSCENE_STATE.CUTSCENE_INTRO_1:
                SolterexCloud.instance.sound.playClip(SOUND.intro_cinematic_outdoor_ambience, 1f, true, false, false);

                _scene1Library = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_01_library, string.Empty, 0, 300, 0, 0, 0, 0, 1, 0, 0, 0));
                _scene1LibraryGlow = _scene1Library.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_01_library_glow, string.Empty, 0, 0, -1f, 0, 0, 0, 1, 0, 0, 0));
                _scene1LibraryGlow.alpha = 0;
                // Starts 400 units to the left, inside the library, so INTRO_2 can slide it in to
                // x -127.
                _scene1Seeker = _scene1Library.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_01_seeker, string.Empty, -400f, 10, -2f, 0, 0, 0, 1, 0, 0, 0));
                
                _startLibraryGlow();

                // The INTRO_1 captions total 10 s, and the pan ends after 8.5 s. INTRO_2's
                // captions are therefore appended behind captions that are still playing.
                _tween.tween(_scene1Library, _SCENE_1_LIBRARY_PAN_IN, new Dictionary<string,float>{{"y",0}}, true, EASE.LINEAR, _SCENE_1_LIBRARY_PAN_WAIT).onComplete(_scene1Part2);

                _queueText(string.Empty, 2f);
                _queueText("cutscene_intro_1", 7);
                _queueText(string.Empty, 1f);

                // Scene 2 is built now but hidden, so INTRO_3 only has to swap visibility.
                _scene2Doorway = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_02_library, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                _scene2Doorway.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_02_background, string.Empty, 0, 0, 3f, 0, 0, 0, 1, 0, 0, 0));
                _scene2Portal = _scene2Doorway.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_02_portal, string.Empty, 45, 27, 2f, 0, 0, 0, 1, 0, 0, 0));
                _scene2Seeker = _scene2Doorway.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_02_seeker, string.Empty, -76, 33, -1f, 0, 0, 0, 1, 0, 0, 0));
                _scene2Lightning = _scene2Doorway.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_02_lightning, string.Empty, 0, 0, -3f, 0, 0, 0, 1, 0, 0, 0));
                _scene2Lightning.alpha = 0;
                _scene2Overlay = _scene2Doorway.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_02_vignette, string.Empty, 0, 0, -4f, 0, 0, 0, 1, 0, 0, 0));
                _scene2Overlay.alpha = 0;

                _scene2Doorway.visible = false;

                break;
            case CUTSCENE_STATE.CUTSCENE_INTRO_2:
                
                // INTRO_2 is the only intro state that advances when its captions run out.
                // _onTextComplete then moves it to INTRO_3.
                _tween.tween(_scene1Seeker, _SCENE_1_SEEKER_ENTER_RATE, new Dictionary<string, float>{{"x", -127f}}, true, EASE.EASE_OUT, _SCENE_1_SEEKER_ENTER_WAIT);

                _queueText(string.Empty, 1f);
                _queueText("cutscene_intro_2", 7);
                _queueText(string.Empty, 1f);
                _queueText("cutscene_intro_3", 7);
                _queueText(string.Empty, 0.5f);

        		break;
            case CUTSCENE_STATE.CUTSCENE_INTRO_3:
                SolterexCloud.instance.sound.playClip(SOUND.intro_cinematic_static_burst, 1f, true, false, false);

                _doPulse(0.7f);

                // This cut swaps scenes instantly, together with the static burst and the 0.7
                // pulse above.
                _scene1Library.visible = false;
                _scene2Doorway.visible = true;

                _startPortalGlow();

                // The seeker walk, not the captions, moves the intro on to INTRO_4.
                _tween.tween(_scene2Seeker, _SCENE_2_SEEKER_RATE, new Dictionary<string, float>{{"x", -122}}, true, EASE.EASE, _SCENE_2_SEEKER_WAIT).onComplete(_scene1Part4);

                break;
            case CUTSCENE_STATE.CUTSCENE_INTRO_4:

                _queueText("cutscene_intro_4", 4f);
                _queueText(string.Empty, 1f);

                // Starts the self-repeating flash loop, which runs until INTRO_5 sets
                // _stopLightning.
                _startLightning();

                _tween.tween(_scene2Overlay, _SCENE_2_OVERLAY_RATE, new Dictionary<string, float>{{"alpha", 1f}}, true, EASE.EASE, _SCENE_2_OVERLAY_WAIT).onComplete(_scene1Part5);

                break;
            case CUTSCENE_STATE.CUTSCENE_INTRO_5:
                _stopLightning = true;

                // The fade goes to full black. The second tween targets the same alpha and only
                // exists so that its onComplete calls _doClose.
                _tween.tween(_fade, 1f, new Dictionary<string, float>{{"alpha", 1f}}, true, EASE.LINEAR, 0.5f);
                _tween.tween(_fade, 1f, new Dictionary<string, float>{{"alpha", 1f}}).onComplete(_doClose);
                break;

            // Sequence: OUTRO_1 (captions drained) → OUTRO_2 (captions drained) → OUTRO_3 (matte
            // fade done) → OUTRO_4 → _doClose.
            case CUTSCENE_STATE.CUTSCENE_OUTRO_1:
    
                Element g = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_background, string.Empty, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
                // Uniform scale so the background's width matches STAGE_WIDTH. The horizon below
                // is stretched only in x.
                g.scale = ConstantsApp.STAGE_WIDTH / g.sprite.bounds.size.x;

                _scene3Horizon = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_background_horizon, string.Empty, 0, 0, -1f, 0, 0, 0, 1, 0, 0, 0));
                _scene3Horizon.scaleX = ConstantsApp.STAGE_WIDTH / _scene3Horizon.sprite.bounds.size.x;
                
                Element houzz = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_library, string.Empty, 0, 15, -3f, 0, 0, 0, 1, 0, 0, 0));
                houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.sprite_entities_player_seeker_01_cutscene, string.Empty, -64, 0, -1f, 0, 0, 0, 1, 0, 0, 0));
                houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.sprite_entities_p1_01_cutscene, string.Empty, -22, 31, -1f, 0, 0, 0, 1, 0, 0, 0));
                houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.sprite_entities_p2_01_cutscene, string.Empty, 0, 37, -1f, 0, 0, 0, 1, 0, 0, 0));
                _scene3Tree1 = houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_island1, string.Empty, -202, -20, 1f, 0, 0, 0, 1, 0, 0, 0));
                _scene3Tree2 = houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_island2, string.Empty, 207, -23, 1f, 0, 0, 0, 1, 0, 0, 0));
                _scene3Tree3 = houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_island1, string.Empty, 261, 32, -1f, 0, 0, 0, 1, 0, 0, 0));
                _scene3Tree4 = houzz.addElement<Element>(new Element(ASSET.NONE, SPRITE.scene_03_island2, string.Empty, -244, 35, -1f, 0, 0, 0, 1, 0, 0, 0));
                
                // The fade is set fully opaque here and only tweened back to 0 in OUTRO_2, after
                // this state's captions drain.
                _fade.alpha = 1f;

                // Each island bobs in y with its own parameters, so they drift out of step.
                _sin.start(_scene3Tree1, 1f, 5f, new string[]{"y"});
                _sin.start(_scene3Tree2, -1.2f, 5f, new string[]{"y"});
                _sin.start(_scene3Tree3, 0.8f, 10f, new string[]{"y"});
                _sin.start(_scene3Tree4, 0.75f, 8f, new string[]{"y"});

                _startHorizonGlow();

                _queueText(string.Empty, 0.5f);
                _queueText("cutscene_outro_1", 6f);
                break;
            case CUTSCENE_STATE.CUTSCENE_OUTRO_2:

                // Clears the opaque fade set in OUTRO_1 while the second caption is queued.
                _tween.tween(_fade, 1f, new Dictionary<string, float>{{"alpha", 0f}}, true);
                _queueText(string.Empty, 1f);
                _queueText("cutscene_outro_2", 6f);
                _queueText(string.Empty, 0.5f);

                break;
            case CUTSCENE_STATE.CUTSCENE_OUTRO_3:
                // The matte fade completing calls _scene2Part3, which enters OUTRO_4.
                _tween.tween(_matte, 1f, new Dictionary<string,float>{{"alpha", 0}}, true).onComplete(_scene2Part3);
                break;
            case CUTSCENE_STATE.CUTSCENE_OUTRO_4:
                // A 5 s wait, then a 1 s fade to black. The chained tween's completion closes the
                // screen.
                _tween.tween(_fade, 1f, new Dictionary<string,float>{{"alpha", 1f}}, true, EASE.LINEAR, 5f);
                _tween.tween(_fade, 1f, new Dictionary<string, float> { { "alpha", 1f } }, false, EASE.LINEAR, 0).onComplete(_doClose);
                break;
            case CUTSCENE_STATE.CUTSCENE_DEFAULT_END_2:
                // Entered when the player ending's captions drain. It uses the same 5 s wait, fade
                // and close as OUTRO_4.
                _tween.tween(_fade, 1f, new Dictionary<string, float> { { "alpha", 1f } }, true, EASE.LINEAR, 5f);
                _tween.tween(_fade, 1f, new Dictionary<string, float> { { "alpha", 1f } }, false, EASE.LINEAR, 0).onComplete(_doClose);
                break;
            case CUTSCENE_STATE.CUTSCENE_DESECRATION_PAN_1:
                _desecrationWin = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.deathstate_win_d3, string.Empty, 0, 160, 0, 0, 0, 0, 1, 0, 0, 0));
                // The image scrolls 334 units downward over 10 s, after a 1 s wait.
                _tween.tween(_desecrationWin, _D3_END_SCROLL_TIME, new Dictionary<string, float> { { "y", -174 } }, true, EASE.EASE, _D3_END_PRE_PAUSE);
                _tween.tween(_desecrationWin, 1f, new Dictionary<string, float> { { "alpha", 1 } }, false);
                // With a count of 0, this only queues the 0.5 s blank that plays ahead of the
                // captions queued by _buildScreen.
                _queueAllPlayerText("max_desecration", 0);
                break;
            case CUTSCENE_STATE.CUTSCENE_DESECRATION_PAN_2:
                // Entered once the desecration captions drain. It uses the same wait, fade and
                // close as the other endings.
                _tween.tween(_fade, 1f, new Dictionary<string, float> { { "alpha", 1f } }, true, EASE.LINEAR, 5f);
                _tween.tween(_fade, 1f, new Dictionary<string, float> { { "alpha", 1f } }, false, EASE.LINEAR, 0).onComplete(_doClose);
                break;
        }

    }

    /// <summary>
    /// Loops by passing itself as the last tween's onComplete. It stops only when the glow is null
    /// or marked doDelete.
    /// </summary>
    private void _startLibraryGlow()
    {
        if (_scene1LibraryGlow==null||_scene1LibraryGlow.doDelete)
        {
            return;
        }

        // A zero-length tween used as a 1.2 s wait, after which the window-light sound plays and
        // the glow rises.
        _tween.tween(_scene1LibraryGlow, 0f, new Dictionary<string, float> { { "alpha", 0f } }, true, EASE.LINEAR, _SCENE_1_GLOW_WAIT_BETWEEN).onComplete(() =>
            {
                SolterexCloud.instance.sound.playClip(SOUND.intro_cinematic_window_lights, 1f, true, false, false);
            });
        _tween.tween(_scene1LibraryGlow, _SCENE_1_GLOW_RATE, new Dictionary<string, float> { { "alpha", 1f } });

        _tween.tween(_scene1LibraryGlow, _SCENE_1_GLOW_RATE, new Dictionary<string, float> { { "alpha", 0f } }, false, EASE.LINEAR, _SCENE_1_GLOW_WAIT_ON).onComplete(_startLibraryGlow);
    }

    /// <summary>
    /// Endless scale pulse, 1 → 1.1 → 1, with the same null and doDelete exit as the other loops.
    /// </summary>
    private void _startPortalGlow()
    {
        if (_scene2Portal == null || _scene2Portal.doDelete)
        {
            return;
        }

        _tween.tween(_scene2Portal, _SCENE_2_PORTAL_RATE, new Dictionary<string, float> { { "scale", 1.1f } }, true, EASE.EASE);
        _tween.tween(_scene2Portal, _SCENE_2_PORTAL_RATE, new Dictionary<string, float> { { "scale", 1f } }, false, EASE.EASE).onComplete(_startPortalGlow);
    }

    /// <summary>
    /// One flash per call: a sound, a 0.2 pulse, alpha set to 1 and faded out over 0.4 s. A
    /// random-length tween then schedules the next call.
    /// </summary>
    private void _startLightning()
    {
        if (_scene2Lightning==null||_scene2Lightning.doDelete||_stopLightning)
        {
            return;
        }
        SolterexCloud.instance.sound.playClip(SOUND.intro_cinematic_static_burst, 1f, true, false, false);
        _doPulse(0.2f);

        _scene2Lightning.alpha = 1f;
        _tween.tween(_scene2Lightning, _SCENE_2_LIGHTNING_OUT, new Dictionary<string, float> { { "alpha", 0 } }, true, EASE.LINEAR);
        // This tween keeps alpha at 0 for 0.2 to 0.8 s, so flashes are spaced irregularly, between
        // 0.6 and 1.2 s from one flash to the next.
        _tween.tween(_scene2Lightning, SolterexCloud.instance.random.getRandomFloat(0.2f, 0.8f), new Dictionary<string, float> { { "alpha", 0} }, false, EASE.LINEAR).onComplete(_startLightning);
    }

    /// <summary>
    /// Horizon alpha cycles between 1 and 0.4 using the scene 1 glow timing, until the horizon is
    /// null or deleted.
    /// </summary>
    private void _startHorizonGlow()
    {
        if (_scene3Horizon==null||_scene3Horizon.doDelete)
        {
            return;
        }

        _tween.tween(_scene3Horizon, _SCENE_1_GLOW_RATE, new Dictionary<string, float> { { "alpha", 1f } }, true, EASE.LINEAR, _SCENE_1_GLOW_WAIT_BETWEEN);
        // The glow timing reuses the scene 1 constants. The horizon dims to 0.4.
        _tween.tween(_scene3Horizon, _SCENE_1_GLOW_RATE, new Dictionary<string, float> { { "alpha", 0.4f } }, false, EASE.LINEAR, _SCENE_1_GLOW_WAIT_ON).onComplete(_startHorizonGlow);

    }

    /// <summary>
    /// Library pan callback: enters INTRO_2.
    /// </summary>
    private void _scene1Part2()
    {
        _setCutsceneState(CUTSCENE_STATE.CUTSCENE_INTRO_2);
    }

    /// <summary>
    /// Scene 2 seeker walk callback: enters INTRO_4.
    /// </summary>
    private void _scene1Part4()
    {
        _setCutsceneState(CUTSCENE_STATE.CUTSCENE_INTRO_4);
    }

    /// <summary>
    /// Vignette fade callback: enters INTRO_5, which ends the lightning and closes.
    /// </summary>
    private void _scene1Part5()
    {
        _setCutsceneState(CUTSCENE_STATE.CUTSCENE_INTRO_5);
    }

    /// <summary>
    /// Matte fade callback from OUTRO_3: enters OUTRO_4.
    /// </summary>
    private void _scene2Part3()
    {
        _setCutsceneState(CUTSCENE_STATE.CUTSCENE_OUTRO_4);
    }

    #endregion

    #region PRIVATE

    /// <summary>
    /// Reached from the final fade tweens and from the skip input. The _closing guard means only
    /// the first call dispatches flows.
    /// </summary>
    private void _doClose()
    {
        if (_closing)
        {
            return;
        }

        // Stops the intro ambience loop. Other ids never start it.
        SolterexCloud.instance.sound.stopClip(SOUND.intro_cinematic_outdoor_ambience);

        ConstantsApp.dispatchFlowEvent(FLOW.CUTSCENE_CLOSE);

        _closing = true;
        // A non-NONE next flow stored in the cloud is dispatched after CUTSCENE_CLOSE. Otherwise
        // the library music is queued.
        FLOW f = (FLOW)SolterexCloud.instance.getInt(CLOUD.INT_CUTSCENE_NEXT_FLOW);
        if (f!=FLOW.NONE)
        {
            ConstantsApp.dispatchFlowEvent(f);
        }
        else
        {
            SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_library, true);
            SolterexCloud.instance.sound.fadeOutMusic(1f);
        }
    }

    /// <summary>
    /// Appends one caption and its duration to the parallel lists. An empty string means a blank
    /// gap, during which the current text fades out.
    /// </summary>
    private void _queueText(string pText,float pTime)
    {
        _textQueue.Add(pText);
        _textDelay.Add(pTime);
    }

    /// <summary>
    /// Called every frame while the caption queue is empty, because _nextQueue does not reset the
    /// timer in that case. States not listed here ignore it and wait for a tween callback, so a
    /// listed state advances on the first frame after its captions drain.
    /// </summary>
    private void _onTextComplete()
    {
        switch (_cutsceneState)
        {
            case CUTSCENE_STATE.CUTSCENE_INTRO_2:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_INTRO_3);
                break;
            case CUTSCENE_STATE.CUTSCENE_OUTRO_1:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_OUTRO_2);
                break;
            case CUTSCENE_STATE.CUTSCENE_OUTRO_2:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_OUTRO_3);
                break;
            case CUTSCENE_STATE.CUTSCENE_DEFAULT_END_1:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DEFAULT_END_2);
                break;
            case CUTSCENE_STATE.CUTSCENE_DESECRATION_PAN_1:
                _setCutsceneState(CUTSCENE_STATE.CUTSCENE_DESECRATION_PAN_2);
                break;
        }
    }

    /// <summary>
    /// Pops the front caption and starts its countdown. It relies on both lists having the same
    /// length.
    /// </summary>
    private void _nextQueue()
    {
        // The timer stays negative here, so update calls back into this method on every frame
        // until a state queues more text.
        if (_textQueue.Count < 1)
        {
            _onTextComplete();
            return;
        }

        // For example, a 7 s entry keeps the caption up until update has subtracted 7 s of dt.
        _currentTextTime = _textDelay[0];

        // A blank fades the old text out without clearing it. A real caption replaces the text,
        // fades it in and plays the dialogue sound.
        if (_textQueue[0] == string.Empty)
        {
            _tween.tween(_text, _TEXT_FADE_TIME, new Dictionary<string, float> { { "alpha", 0 } }, true, EASE.LINEAR, 0);
        }
        else
        {
            _text.setText(_textQueue[0]);
            _tween.tween(_text, _TEXT_FADE_TIME, new Dictionary<string, float> { { "alpha", 1f } }, true, EASE.LINEAR, 0);
            SolterexCloud.instance.sound.playClip(SOUND.interstitial_dialogue, 1f, true, false, false);
        }

        // Both lists drop index 0 together to keep the pairs aligned.
        _textQueue.RemoveAt(0);
        _textDelay.RemoveAt(0);
    }
    #endregion

    #region OVERRIDES
    /// <summary>
    /// Counts down the current caption, pulls the next one when time runs out, and handles the
    /// two-step skip: the first key press shows the prompt, and a later interact input closes the
    /// screen.
    /// </summary>
    public override void update(float dt)
    {
        base.update(dt);

		// Runs before the _closing check, so the islands keep bobbing during the closing fade.
		_sin.update(dt);

        // After _doClose, no more captions are pulled and no skip input is read.
        if (_closing)
        {
            return;
        }

        _currentTextTime -= dt;
        if (_currentTextTime < 0)
        {
            _nextQueue();
        }
		
		// Skip input is read only after the 0.25 s delay has run out. Until then the timer just
		// counts down.
		if (_skipTimer<0)
		{
			// The first key press only reveals the prompt and restarts the 0.25 s delay, so that
			// press cannot also skip the scene.
			if (!_showsSkip&&Input.anyKeyDown)
			{
				_skip.visible = true;
                _input.visible = true;
                _showsSkip = true;
				_skipTimer = _SKIP_TIMER;
			}
			else if (SolterexCloud.instance.input.getInput(INPUT_TYPE.PLAYER_INTERACT))
			{
				// Once the delay has run out again, the interact input closes the cutscene through
				// the same guarded _doClose.
				_doClose();
			}
		}
		else
		{
			_skipTimer -= dt;
		}
    }
    #endregion
}
