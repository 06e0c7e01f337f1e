/*
 * Boots the game and runs it every frame. Start keeps the root and UI holders alive across scene
 * loads, starts Steam, collects the cameras, builds the offscreen render target and the screen
 * manager, then passes _continueInit as the callback to ConstantsApp.loadPreferences. That
 * callback sets up analytics, event listeners, screens, music volumes and achievements, then opens
 * the loading screen. Update ticks the shared services, overlays, achievements and UI on unscaled
 * time and the world on scaled time, then polls the win and lose flags, while LateUpdate rebuilds
 * the render target and stage size when the window changes. Screen navigation arrives as FLOW
 * events handled by _onFlowEvent, and _world exists only between _startGame and _stopGame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;

public class Main : MonoBehaviour
{
	public const string VERSION = "2.0.5";

	/// <summary>
	/// Fixed pixel height of the offscreen game image; _calcRenderWidth derives the width from the
	/// window's aspect ratio.
	/// </summary>
	private const int _GAME_RENDER_HEIGHT = 1024;
	private const int _UI_ORTHO = 240;
	/// <summary>
	/// Seconds without mouse input before the cursor hides again; Update counts it down and
	/// _onEventInput resets it.
	/// </summary>
	private const float _MOUSE_HIDE_RESET = 1;

	/// <summary>
	/// World camera's orthographic size, published statically each time _calcRenderWidth rebuilds
	/// the targets (always 128 there).
	/// </summary>
	public static float MAIN_ORTHO;
	
	/// <summary>
	/// Shared offscreen target that the three cameras in _cameras draw into, handed to the final
	/// camera as its game image.
	/// </summary>
	private RenderTexture _renderTarget;
	/// <summary>
	/// 256x256 temporary texture handed to the MaskTintEffect on MainCamera; reacquired together
	/// with _renderTarget.
	/// </summary>
	private RenderTexture _maskTarget;

	private WMScreenManager _ui;
	private World _world;

	private Camera _uiCamera;
	private Camera _worldCamera;
	private FinalCameraRender _finalCamera;
	private MaskTintEffect _maskCamera;

	/// <summary>
	/// _cameras holds the UI, main and background cameras at slots 0, 1 and 2, and only these are
	/// redirected into _renderTarget; _allCameras is every Camera under Root Content, each given
	/// the shared viewport rect.
	/// </summary>
	private Camera[] _cameras;
	private Camera[] _allCameras;

	/// <summary>
	/// Unscaled seconds left before the cursor hides; a negative value means no countdown is
	/// running and the cursor is already hidden.
	/// </summary>
	private float _mouseHideTime;

	private void Start()
	{
		// In Unity a nonzero vSyncCount makes the target frame rate ignored, so vSync is what
		// paces frames here.
		Application.targetFrameRate = 60;
		QualitySettings.vSyncCount = 1;

		// Cursor starts hidden with no countdown pending, so the first mouse input makes it
		// visible.
		Cursor.visible = false;
		_mouseHideTime = -1;

		GameObject contentHolder = GameObject.Find("Root Content");
		GameObject uiHolder = GameObject.Find("UI Content");

		if (contentHolder != null)
		{
			// Keeps the holder and all its children, cameras included, alive across scene loads.
			DontDestroyOnLoad(contentHolder);
		}

		if (uiHolder != null)
		{
			DontDestroyOnLoad(uiHolder);
		}

		contentHolder.AddComponent<SteamManager>();

		// Steam's state is only logged; startup continues whether or not it initialized.
		if (SteamManager.Initialized)
		{
			Debug.Log("Steam Initialized.");
		}
		
		// Slot order matters: slot 0 must be the UI camera and slot 1 the main camera, since both
		// are also kept in their own fields.
		_cameras = new Camera[3];

		_uiCamera = _getCamera("UI Camera", _cameras, 0);
		_worldCamera = _getCamera("MainCamera", _cameras, 1);
		_getCamera("BgCamera", _cameras, 2);

		// Gathered after the named cameras; covers only cameras under Root Content.
		_allCameras = contentHolder.GetComponentsInChildren<Camera>();
		
		GameObject finalCameraHolder = GameObject.Find("FinalCamera");
		_finalCamera = finalCameraHolder.GetComponent<FinalCameraRender>();
		
		_maskCamera = GameObject.Find("MainCamera").GetComponent<MaskTintEffect>();

		// Must run after every camera field is set, because it writes to all of them. It also sets
		// the UI camera's orthographic size, which _checkViewportSize then reads.
		_calcRenderWidth();
		
		_ui = new WMScreenManager();

		_checkViewportSize();

		SolterexCloud.instance.sound.setGameObject(gameObject);
		// The rest of initialization runs in _continueInit once ConstantsApp invokes the callback.
		ConstantsApp.loadPreferences(_continueInit);
	}

	private void _continueInit()
	{	
		Analytics.instance.init(SolterexCloud.instance.assets.getAsset(ASSET.GAv3));
		// The enabled flag comes from stored preferences and is set before the launch event is
		// logged.
		Analytics.instance.enabled = ConstantsApp.prefs.analytics;
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.GameLaunch, String.Empty);

		// Listeners are registered before any screen opens, so FLOW events from the loading screen
		// are handled.
		_addEventListeners();
		_setStateVars();

		_registerScreens();

		ConstantsLevel.instance.parseStampFiles();

		SolterexCloud.instance.localization.parseLocalization();

		// Default volumes are grouped by level: each call applies one volume to every track listed
		// with it.
		SolterexCloud.instance.sound.setDefaultMusicVolume(0.35f,
			SOUND.deathstate_music_finalboss, 
			SOUND.deathstate_music_library, 
			SOUND.deathstate_music_world2,
			SOUND.deathstate_music_world3);

		SolterexCloud.instance.sound.setDefaultMusicVolume(0.6f,
			SOUND.deathstate_music_credits,
			SOUND.deathstate_music_cutscenes_endgame1,
			SOUND.deathstate_music_cutscenes_intro,
			SOUND.deathstate_music_hardmode_hell_fpo,
			SOUND.deathstate_music_menu,
			SOUND.deathstate_music_preboss,
			SOUND.deathstate_music_sunkentemple_loop,
			SOUND.deathstate_music_world1,
			SOUND.deathstate_music_world7_graveoftime_loop_final,
			SOUND.deathstate_music_world4,
			SOUND.deathstate_music_world6);

		SolterexCloud.instance.sound.setDefaultMusicVolume(0.4f,
			SOUND.deathstate_music_metal_bitcrushed);

		SolterexCloud.instance.sound.setDefaultMusicVolume(0.25f,
			SOUND.deathstate_music_boss);

		AchievementManager.instance.init();

		// Loading is the first screen; its LOADING_CLOSE flow leads to BUMP, then SPLASH, then
		// SAVE_SELECT.
		_ui.openScreen(SCREEN.LOADING, true);
		// Input is subscribed last, so cursor show and hide logic only starts after setup
		// completes.
		SolterexCloud.instance.input.inputEvent += _onEventInput;
	}

	/// <summary>
	/// Finds the object by name, stores its Camera in the given slot and returns it; a missing
	/// object makes GetComponent throw a NullReferenceException.
	/// </summary>
	private Camera _getCamera(string pId, Camera[] pArray, int pIndex)
	{
		GameObject camHolder = GameObject.Find(pId);
		Camera cam = camHolder.GetComponent<Camera>();
		
		pArray[pIndex] = cam;

		return cam;
	}

	/// <summary>
	/// Recomputes the render width from the aspect ratio, e.g. 1920x1080 gives 1.777… * 1024 =
	/// 1820.4, ceiled to 1821. If the width matches the existing target, only the input scale is
	/// refreshed (1024 / 1080 ≈ 0.948) and nothing is reallocated. This makes the per-frame call
	/// from LateUpdate cheap.
	/// </summary>
	private void _calcRenderWidth()
	{
		// extra is always 0 here, so every camera rect spans the full viewport (0, 0, 1, 1).
		float extra = 0;

		float wRatio = (float)Screen.width / (float)Screen.height;
		int renderWidth = Mathf.CeilToInt(wRatio * _GAME_RENDER_HEIGHT);

		if(_renderTarget != null)
		{
			if(renderWidth == _renderTarget.width)
			{
				SolterexCloud.instance.input.setScale(_GAME_RENDER_HEIGHT / (float)Screen.height, _GAME_RENDER_HEIGHT);
				return;
			}

			// Old textures are released before new ones are acquired, so resizes don't pile up
			// textures.
			_renderTarget.Release();
			_maskTarget.Release();
		}

		int maskHeight = 256;

		_maskTarget = RenderTexture.GetTemporary(256, maskHeight);
		_maskCamera.setMask(_maskTarget);

		// Allocated with a 16-bit depth buffer; bilinear filtering smooths scaling when the final
		// camera draws it.
		_renderTarget = RenderTexture.GetTemporary(renderWidth, _GAME_RENDER_HEIGHT, 16);
		_renderTarget.filterMode = FilterMode.Bilinear;
		
		// Fixed sizes: the UI camera spans 512 units vertically and the world camera 256.
		_uiCamera.orthographicSize = 256;
		_worldCamera.orthographicSize = 128;
		MAIN_ORTHO = _worldCamera.orthographicSize;

		for(int i = 0; i < _cameras.Length; i++)
		{
			_cameras[i].targetTexture = _renderTarget;
		}

		Rect allCamRect = new Rect(extra, 0, 1 - extra, 1);

		for(int i = 0; i < _allCameras.Length; i++)
		{
			_allCameras[i].rect = allCamRect;
		}
		
		_finalCamera.gameImage = _renderTarget;
		SolterexCloud.instance.input.setScale(_GAME_RENDER_HEIGHT / (float)Screen.height, _GAME_RENDER_HEIGHT);
	}

	private void _checkViewportSize()
	{
		// Stage size is taken as twice the viewport's top-right world point. This equals the
		// visible extent when the UI camera is centred on the origin. With ortho 256 at 16:9, that
		// gives about 910.2 by 512.
		Vector2 c = _uiCamera.ViewportToWorldPoint(Vector3.one) * 2f;

		if(c.x != ConstantsApp.STAGE_WIDTH || c.y != ConstantsApp.STAGE_HEIGHT)
		{
			_calcViewportSize(c);

			// Fires only when the size actually changes, so listeners aren't notified on every
			// LateUpdate.
			SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.VIEWPORT_RESIZE));
		}
	}

	private void _calcViewportSize(Vector2 tScreenWidth)
	{
		ConstantsApp.STAGE_WIDTH = tScreenWidth.x;
		ConstantsApp.STAGE_HEIGHT = tScreenWidth.y;

		// Centres are floored, e.g. a width of 910.2 gives a centre X of 455.
		ConstantsApp.STAGE_CENTER_X = Mathf.Floor(tScreenWidth.x / 2);
		ConstantsApp.STAGE_CENTER_Y = Mathf.Floor(tScreenWidth.y / 2);
	}

	private void OnEnable()
	{
		SolterexCloud.instance.input.enable();
	}

	private void OnDisable()
	{
		SolterexCloud.instance.input.disable();
	}

	private void OnApplicationFocus(bool pFlagFocus)
	{
		// Focus changes are ignored while paused, so they can't override the pause state set by
		// menu screens.
		if(_world != null && !ConstantsApp.isPaused)
		{
			_world.changeFocus(pFlagFocus);
		}
	}

	private void OnApplicationPause(bool pFlagPause)
	{
	}

	private void OnApplicationQuit()
	{
	}

	private void Update()
	{
		// UI and services use unscaled time and the world uses scaled time, so Time.timeScale
		// slows only gameplay.
		float realDt = Time.unscaledDeltaTime;
		float dt = Time.deltaTime;
		
		// Counts down only while a countdown is running; the cursor hides on the frame it goes
		// negative.
		if (_mouseHideTime >= 0)
		{
			_mouseHideTime -= realDt;
			if (_mouseHideTime < 0)
			{
				Cursor.visible = false;
			}
		}

		SolterexCloud.instance.update(realDt);
		OverlayManager.instance.update(realDt);
		AchievementManager.instance.update(realDt);
		
		if(_ui != null)
		{
			_ui.update(realDt);
		}

		if(_world != null)
		{
			_world.update(dt);
		}

		// Flags are checked after the world update, so a win or loss raised this frame is handled
		// in the same frame.
		_checkFlags();
	}

	private void LateUpdate()
	{
		_calcRenderWidth();
		_checkViewportSize();
	}

	/// <summary>
	/// Runs when WORLD_LOADED fires after _startGame. It switches to gameplay, starts the world and
	/// unfreezes messages frozen by SHOW_TRANSITION.
	/// </summary>
	private void _onWorldFinishedLoading(WMEvent pEvent)
	{
		_ui.changeScreenTo(SCREEN.GAMEPLAY, true);
		_world.start();

		ConstantsUI.instance.setMessageFrozen(false);
	}
	
	private void _registerScreens()
	{
		_ui.addScreen(SCREEN.TUTORIAL, typeof(ScreenTutorial));
		_ui.addScreen(SCREEN.BUMP, typeof(ScreenBump));
		_ui.addScreen(SCREEN.CREDITS, typeof(ScreenCredits));
		_ui.addScreen(SCREEN.SPLASH, typeof(ScreenSplash));
		_ui.addScreen(SCREEN.GAMEPLAY, typeof(ScreenGameplay));
		_ui.addScreen(SCREEN.GAMEPLAY_MENU, typeof(ScreenGameplayMenu));
		_ui.addScreen(SCREEN.CHARACTER, typeof(ScreenCharacter));
		_ui.addScreen(SCREEN.TRANSITION, typeof(ScreenTransition));
		_ui.addScreen(SCREEN.QUIT_CONFIRM, typeof(ScreenQuitConfirm));
		_ui.addScreen(SCREEN.DELETE_CONFIRM, typeof(ScreenDeleteConfirm));
		_ui.addScreen(SCREEN.OPTIONS, typeof(ScreenOptions));
		_ui.addScreen(SCREEN.STAT_SCREEN, typeof(ScreenStats));
		_ui.addScreen(SCREEN.END_GAME, typeof(ScreenEndGame));
		_ui.addScreen(SCREEN.CONTROLS, typeof(ScreenModifyControls));
		_ui.addScreen(SCREEN.OPTIONS_GRAPHICS, typeof(ScreenOptionsGraphics));
		_ui.addScreen(SCREEN.SAVE_SELECT, typeof(ScreenSaveSelect));
		_ui.addScreen(SCREEN.BESTIARY, typeof(ScreenBestiary));
		_ui.addScreen(SCREEN.UNLOCKS, typeof(ScreenUnlocks));
		_ui.addScreen(SCREEN.ITEMS, typeof(ScreenItems));
		_ui.addScreen(SCREEN.FORFEIT, typeof(ScreenForfeitConfirm));
		_ui.addScreen(SCREEN.CUTSCENE, typeof(ScreenCutscene));
		_ui.addScreen(SCREEN.PRIVACY, typeof(ScreenPrivacy));
		_ui.addScreen(SCREEN.LOADING, typeof(ScreenLoading));
		_ui.addScreen(SCREEN.WHATSNEW, typeof(ScreenWhatsNew));
		_ui.addScreen(SCREEN.GAME_MODE, typeof(ScreenSelectMode));

		_ui.addScreen(SCREEN.CHAR_INFO_SELECT, typeof(ScreenSelectCharInfo));
		_ui.addScreen(SCREEN.CHAR_INFO, typeof(ScreenCharInfo));
		_ui.addScreen(SCREEN.DESECRATION_HINT, typeof(ScreenDesecrationHint));
	}

	/// <summary>
	/// Resets the outcome and transition flags at launch and allows screenshots.
	/// </summary>
	private void _setStateVars()
	{
		SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_WIN, false);
		SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_LOSE, false);
		SolterexCloud.instance.setBool(CLOUD.BOOL_LEVEL_WIN, false);
		SolterexCloud.instance.setBool(CLOUD.BOOL_TRANSITION_OPEN, false);
		SolterexCloud.instance.setBool(CLOUD.BOOL_IS_RAY, false);
		SolterexCloud.instance.setBool(CLOUD.BOOL_ALLOW_SCREENSHOT, true);
	}

	/// <summary>
	/// Each flag is cleared before it is acted on, so it fires once. A loss records the result,
	/// resets the merchant flag, disposes the world and shows END_GAME. A win picks the player's
	/// end cutscene, but WINS == 1 forces CUTSCENE_OUTRO and otherwise desecration of 3 or more
	/// forces the desecration ending. The cutscene is then played with END_GAME_OPEN as the
	/// follow-up flow. If both flags are set, both branches run, loss first.
	/// </summary>
	private void _checkFlags()
	{
		if(SolterexCloud.instance.getBool(CLOUD.BOOL_GAME_LOSE))
		{
			SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_LOSE, false);

			SolterexCloud.instance.setBool(CLOUD.BOOL_WON_LAST_GAME, false);
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_ENCOURAGE_MERCHANT_SPAWN, 0);
			
			_stopGame();
			
			_ui.changeScreenTo(SCREEN.END_GAME, true);
		}

		if(SolterexCloud.instance.getBool(CLOUD.BOOL_GAME_WIN))
		{
			SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_WIN, false);

			SolterexCloud.instance.setBool(CLOUD.BOOL_WON_LAST_GAME, true);

			_stopGame();

			CUTSCENE_ID outroId = ConstantsGameplay.instance.getEndCutsceneForPlayer(ConstantsPlayer.instance.gameData.currentPlayer);

			if(ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.WINS) == 1)
			{
				outroId = CUTSCENE_ID.CUTSCENE_OUTRO;
			}
			else if(ConstantsPlayer.instance.gameData.desecration >= 3)
			{
				outroId = CUTSCENE_ID.CUTSCENE_END_DESECRATION_3;
			}

			ConstantsApp.gotoCutscene(outroId, FLOW.END_GAME_OPEN);
		}
	}

	public static void addLogLine(string pLine)
	{
	}

	/// <summary>
	/// Loads or builds the game state and creates a World only if none exists. It then fades music
	/// over one second and shows the transition screen; gameplay begins when WORLD_LOADED arrives.
	/// </summary>
	private void _startGame()
	{
		ConstantsPlayer.instance.buildOrLoadGameState();

		if(_world == null)
		{
			SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_ACTIVE, true);
			_world = new World();
		}

		SolterexCloud.instance.sound.fadeOutMusic(1);
		_ui.changeScreenTo(SCREEN.TRANSITION, true);
	}

	/// <summary>
	/// Can be called repeatedly: it does nothing when no world exists, and otherwise disposes the
	/// world and clears BOOL_GAME_ACTIVE.
	/// </summary>
	private void _stopGame()
	{
		if(_world != null)
		{
			_world.dispose();
			_world = null;

			SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_ACTIVE, false);
		}
	}

	private void _addEventListeners()
	{
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.FLOW, _onFlowEvent);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.WORLD_LOADED, _onWorldFinishedLoading);
	}
	
	/// <summary>
	/// Reads the integer "id" from the event data and casts it to FLOW. Most modal "open" cases
	/// check isScreenOpen first so a repeat event can't pause twice. Their "close" cases unpause,
	/// and some also play the book-close sound. Ids not listed are only logged.
	/// </summary>
	private void _onFlowEvent(WMEvent pEvent)
	{
		FLOW id = (FLOW)pEvent.data.getInt("id");

		switch(id)
		{
			case FLOW.WHATSNEW_OPEN:
				_ui.openScreen(SCREEN.WHATSNEW, true);
				break;

			case FLOW.WHATSNEW_CLOSE:
				_ui.closeScreen(SCREEN.WHATSNEW, true);
				break;

			case FLOW.LOADING_CLOSE:
				_ui.changeScreenTo(SCREEN.BUMP, true);
				break;

			case FLOW.BUMP_CLOSE:
				SolterexCloud.instance.sound.playMusic(SOUND.deathstate_music_menu);
				_ui.changeScreenTo(SCREEN.SPLASH, true);
				break;

			case FLOW.CREDITS_OPEN:
				_ui.openScreen(SCREEN.CREDITS, true);
				break;

			case FLOW.CREDITS_CLOSE:
				SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_menu, true);
				SolterexCloud.instance.sound.fadeOutMusic(0.5f);
				_ui.closeScreen(SCREEN.CREDITS, true);
				break;

			case FLOW.OPEN_GAMEPLAY_MENU:
				// The gameplay menu won't open over the character screen either.
				if(!_ui.isScreenOpen(SCREEN.GAMEPLAY_MENU) && !_ui.isScreenOpen(SCREEN.CHARACTER))
				{
					ConstantsApp.pause();

					_ui.openScreen(SCREEN.GAMEPLAY_MENU, true);
				}
				break;
            
            case FLOW.CLOSE_GAMEPLAY_MENU:
                _ui.closeScreen(SCREEN.GAMEPLAY_MENU, true);
				ConstantsApp.unpause();
                break;

			case FLOW.DELETE_CONFIRM_OPEN:
				_ui.openScreen(SCREEN.DELETE_CONFIRM, true);
				break;

			case FLOW.DELETE_CONFIRM_CLOSE:
				_ui.closeScreen(SCREEN.DELETE_CONFIRM, true);
				break;

			case FLOW.OPEN_QUIT_CONFIRM:
				_ui.openScreen(SCREEN.QUIT_CONFIRM, true);
				break;

			case FLOW.CLOSE_QUIT_CONFIRM:
				_ui.closeScreen(SCREEN.QUIT_CONFIRM, true);
				break;

			case FLOW.CLOSE_SPLASH:
				_ui.changeScreenTo(SCREEN.SAVE_SELECT, true);
				break;

			case FLOW.SAVE_CLOSE:
				_ui.changeScreenTo(SCREEN.SPLASH, true);
				break;

			case FLOW.SAVE_SELECT:
				_startGame();
				break;
			
			case FLOW.OPEN_OPTIONS:
				_ui.openScreen(SCREEN.OPTIONS, true);
				break;

			case FLOW.CLOSE_OPTIONS:
				_ui.closeScreen(SCREEN.OPTIONS, true);
				break;

			case FLOW.QUIT_GAME:
				// Returns to the splash screen and disposes the world. The menu track is queued
				// while the current one fades over half a second, and pause is cleared in case a
				// menu set it.
				_ui.changeScreenTo(SCREEN.SPLASH, false);
				_stopGame();

				SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_menu, true);
				SolterexCloud.instance.sound.fadeOutMusic(0.5f);

				ConstantsApp.unpause();
				break;

			case FLOW.OPEN_CHARACTER:
				ConstantsApp.pause();
			
				_ui.openScreen(SCREEN.CHARACTER, true);
				break;

			case FLOW.CLOSE_CHARACTER:

				ConstantsApp.unpause();
				_ui.closeScreen(SCREEN.CHARACTER, true);
				break;

			case FLOW.SHOW_TRANSITION:
				ConstantsUI.instance.setMessageFrozen(true);
				_ui.changeScreenTo(SCREEN.TRANSITION, true);
				break;

			case FLOW.OPEN_STAT_SCREEN:

				if(!_ui.isScreenOpen(SCREEN.STAT_SCREEN))
				{
					ConstantsApp.pause();

					_ui.openScreen(SCREEN.STAT_SCREEN, true);
				}
				break;

			case FLOW.CLOSE_STAT_SCREEN:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				ConstantsApp.unpause();

				_ui.closeScreen(SCREEN.STAT_SCREEN, true);
				break;


			case FLOW.END_GAME_OPEN:
				_ui.changeScreenTo(SCREEN.END_GAME, true);
				break;

			case FLOW.CLOSE_END_GAME:
				// Restarting from the end screen goes straight back through _startGame.
				_startGame();
				break;

			case FLOW.CONTROLS_OPEN:
				_ui.openScreen(SCREEN.CONTROLS, true);
				break;

			case FLOW.CONTROLS_CLOSE:
				_ui.closeScreen(SCREEN.CONTROLS, true);
				break;

			case FLOW.OPTIONS_GRAPHICS_OPEN:
				// Graphics options replace the current screen, and closing them returns to SPLASH
				// rather than to the previous screen.
				_ui.changeScreenTo(SCREEN.OPTIONS_GRAPHICS, true);
				break;

			case FLOW.OPTIONS_GRAPHICS_CLOSE:
				_ui.changeScreenTo(SCREEN.SPLASH, true);
				break;

			case FLOW.BESTIARY_OPEN:
				if(!_ui.isScreenOpen(SCREEN.BESTIARY))
				{
					ConstantsApp.pause();
					
					_ui.openScreen(SCREEN.BESTIARY, true);
				}
				break;

			case FLOW.BESTIARY_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				ConstantsApp.unpause();

				_ui.closeScreen(SCREEN.BESTIARY, true);
				break;

			case FLOW.UNLOCKS_OPEN:
				if(!_ui.isScreenOpen(SCREEN.UNLOCKS))
				{
					ConstantsApp.pause();
					
					_ui.openScreen(SCREEN.UNLOCKS, true);
				}
				break;

			case FLOW.UNLOCKS_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				ConstantsApp.unpause();

				_ui.closeScreen(SCREEN.UNLOCKS, true);
				break;

			case FLOW.ITEMS_OPEN:
				if(!_ui.isScreenOpen(SCREEN.ITEMS))
				{
					ConstantsApp.pause();
					
					_ui.openScreen(SCREEN.ITEMS, true);
				}
				break;

			case FLOW.CHAR_INFO_SELECT_OPEN:
				if(!_ui.isScreenOpen(SCREEN.CHAR_INFO_SELECT))
				{
					ConstantsApp.pause();
					
					_ui.openScreen(SCREEN.CHAR_INFO_SELECT, true);
				}
				break;

			case FLOW.CHAR_INFO_SELECT_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				ConstantsApp.unpause();

				_ui.closeScreen(SCREEN.CHAR_INFO_SELECT, true);
				break;

			case FLOW.ITEMS_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				ConstantsApp.unpause();

				_ui.closeScreen(SCREEN.ITEMS, true);
				break;

			case FLOW.FORFEIT_OPEN:
				_ui.openScreen(SCREEN.FORFEIT, true);
				break;

			case FLOW.FORFEIT_CLOSE:
				_ui.closeScreen(SCREEN.FORFEIT, true);
				break;

			case FLOW.TUTORIAL_OPEN:
				if (!_ui.isScreenOpen(SCREEN.TUTORIAL))
				{
					ConstantsApp.pause();

					_ui.openScreen(SCREEN.TUTORIAL, true);
				}
				break;

			case FLOW.TUTORIAL_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				_ui.closeScreen(SCREEN.TUTORIAL, true);
				ConstantsApp.unpause();
				break;

			case FLOW.CUTSCENE_OPEN:
				if(!_ui.isScreenOpen(SCREEN.CUTSCENE))
				{
					_ui.openScreen(SCREEN.CUTSCENE, true);
					ConstantsApp.pause();
				}
				break;

			case FLOW.CUTSCENE_CLOSE:
				_ui.closeScreen(SCREEN.CUTSCENE, true);
				ConstantsApp.unpause();
				break;

            case FLOW.PRIVACY_OPEN:
				_ui.openScreen(SCREEN.PRIVACY, true);
				break;

			case FLOW.PRIVACY_CLOSE:
				_ui.closeScreen(SCREEN.PRIVACY, true);
				break;

			case FLOW.GAMEMODE_OPEN:
				if(!_ui.isScreenOpen(SCREEN.GAME_MODE))
				{
					_ui.openScreen(SCREEN.GAME_MODE, true);
					ConstantsApp.pause();
				}
				break;

			case FLOW.GAMEMODE_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				_ui.closeScreen(SCREEN.GAME_MODE, true);
				ConstantsApp.unpause();
				break;

			case FLOW.CHAR_INFO_OPEN:
				_ui.openScreen(SCREEN.CHAR_INFO, true);
				break;

			case FLOW.CHAR_INFO_CLOSE:
				_ui.closeScreen(SCREEN.CHAR_INFO, true);
				break;

			case FLOW.DESECRATION_HINT_OPEN:
				if(!_ui.isScreenOpen(SCREEN.DESECRATION_HINT))
				{
					ConstantsApp.pause();

					_ui.openScreen(SCREEN.DESECRATION_HINT, true);
				}
				break;

			case FLOW.DESECRATION_HINT_CLOSE:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_close);
				_ui.closeScreen(SCREEN.DESECRATION_HINT, true);
				ConstantsApp.unpause();
				break;

			default:

				Debug.Log("Unhandled flow event " + id);
				break;
		}
	}

	/// <summary>
	/// On mouse input, shows the cursor if it was hidden and restarts the one-second hide
	/// countdown. Continued movement keeps the cursor visible, and Update hides it after a second
	/// of idleness.
	/// </summary>
	protected virtual void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (pInput == INPUT_TYPE.MOUSE)
		{
			if (_mouseHideTime < 0)
			{
				Cursor.visible = true;
			}
			_mouseHideTime = _MOUSE_HIDE_RESET;
		}
	}
}
