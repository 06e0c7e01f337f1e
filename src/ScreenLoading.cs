/*
 * Runs a loading screen as a four-state machine that update drives. First it pauses while a random
 * tip is shown. Then it loads sound folders, prefabs and sprites asynchronously through one shared
 * AsyncLoadResult, loads all saves from disk, and holds briefly before dispatching LOADING_CLOSE.
 * The constructor opens an overlay zone that dispose releases, so the two calls pair up. update
 * reads the text elements that _buildScreen creates, so building must come first.
 */
using UnityEngine;

public class ScreenLoading : ScreenBase
{
	private const string _ZONE = "zone_loading";
	private const float _LOAD_TIME = 1f;
	private const float _LOAD_TIME_SHORT = 0.5f;
	/// <summary>
	/// Upper bound passed to getRandomInt, with 1 as the lower bound, when choosing which
	/// loading_text_ key to show.
	/// </summary>
	private const int _MAX_LOAD_INDEX = 5;

	/// <summary>
	/// States are entered in declared order. LOAD_SAVES has no case in update, so only the
	/// save-load callback moves the screen out of it.
	/// </summary>
	private enum LOAD_STATE
	{
		PRE			= 0,
		LOAD		,
		LOAD_SAVES	,
		POST		,
	}

	private Element _tray;
	private TextLocalized _loadingText;
	private TextLocalized _loadingPercent;
	/// <summary>
	/// Handle returned by the sound cache call and then passed to every prefab and sprite load, so
	/// its percentComplete is read as overall progress.
	/// </summary>
	private AsyncLoadResult _resultWait;
	/// <summary>
	/// Seconds left before the current state may advance. It sets a minimum time in each state.
	/// </summary>
	private float _loadTimer;
	private LOAD_STATE _loadState;
	/// <summary>
	/// Set by the sound cache callback. LOAD needs both this flag and an expired timer before it
	/// moves on.
	/// </summary>
	private bool _loadComplete;
	
	public ScreenLoading(SCREEN pId) : base(pId)
	{
		//-----------------------------
		// SETUP THE SCREEN OVERLAY
		//-----------------------------
		
		OverlayParams params_darken = OverlayManager.instance.getDefaultParams();
		OverlayManager.instance.startZone(_ZONE, params_darken, false);
		
		//-----------------------------
		// SETUP THE PARAMS
		//-----------------------------
		
		params_darken = null;
		OverlayParams @params =
			new OverlayParams(
				OV.IGNORE,2f,5f,OV.IGNORE,OV.IGNORE,OV.IGNORE,OV.IGNORE,
				OV.IGNORE,OV.IGNORE,OV.IGNORE,OV.IGNORE,OV.IGNORE,OV.IGNORE,OV.IGNORE,
				TINT_TYPE.IGNORE,TINT_TYPE.IGNORE,
				OV.IGNORE,OV.IGNORE,OV.IGNORE,OV.IGNORE,
				PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
				OV.IGNORE,OV.IGNORE,OV.IGNORE,0.25f,
				OV.IGNORE,string.Empty,
				PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
				PARAM_BOOL.IGNORE,
				OV.IGNORE, OV.IGNORE, OV.IGNORE, OV.IGNORE, OV.IGNORE,
				OV.IGNORE, OV.IGNORE, OV.IGNORE, OV.IGNORE, OV.IGNORE, OV.IGNORE,
				PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
				OV.IGNORE, OV.IGNORE, OVERLAY_TYPE.NONE, OV.IGNORE, OV.IGNORE, OV.IGNORE
			);
		
		// Adds to the zone started above, so startZone has to run before this call.
		OverlayManager.instance.addParams(@params, _ZONE, true);
	}
	
	public override void dispose()
	{
		// Releases the zone opened in the constructor.
		OverlayManager.instance.releaseZone(_ZONE);
		
		base.dispose ();
		
		_tray = null;
		_loadingText = null;
		_resultWait = null;
	}
	
	protected override void _buildScreen()
	{
		//-----------------------------
		//BUILD TRAY
		//-----------------------------

		_tray = addElement<Element>(
			new Element(
				ASSET.NONE,
				SPRITE.NONE,
				"LoadingTray"
			)
		);

		float black_y = ConstantsApp.STAGE_CENTER_Y * 2.5f;
		_tray.addElement<Element>(
			new Element(
				ASSET.NONE,
				SPRITE.black_square,
				string.Empty,
				0, 0, 6,
				0,0,0, 1f,
				ConstantsApp.STAGE_CENTER_X * 2.5f,
				black_y,
				0
			)
		);
		
		//-----------------------------
		//BUILD TEXT
		//-----------------------------

		_tray.addElement<AnimatedElement>(
			new AnimatedElement(
				ASSET.Loading, string.Empty,
				ConstantsApp.STAGE_CENTER_X-30, ConstantsApp.STAGE_CENTER_Y - 25
			)
		).animate(ANIM.Loading_loading);

		_loadingText = _tray.addElement<TextLocalized>(
			new TextLocalized(
				TEXT.loading_text_1.ToString(),
				TextAnchor.MiddleRight,
				0,
				0,
				0,
				ConstantsApp.STAGE_CENTER_X - 55, ConstantsApp.STAGE_CENTER_Y - 45
			)
		);
		_loadingText.setColor(0.5f,0.5f,0.5f,1f);

		_loadingPercent = _tray.addElement<TextLocalized>(
			new TextLocalized(
				TEXT.options_percent.ToString(),
				TextAnchor.MiddleRight,
				0,
				0,
				0,
				ConstantsApp.STAGE_CENTER_X - 55, ConstantsApp.STAGE_CENTER_Y - 35
			)
		);
		_loadingPercent.setColor(0.5f,0.5f,0.5f,1f);
		// Shows 0 percent until update starts refreshing the value in LOAD.
		_loadingPercent.setText(TEXT.options_percent.ToString(), 0);

		// Entering PRE picks the tip text and starts the 1-second pause.
		_setLoadState(LOAD_STATE.PRE);
	}

	private void _setLoadState(LOAD_STATE pState)
	{
		_loadState = pState;
		
		switch (_loadState)
		{
		case LOAD_STATE.PRE:
			_pickLoadText();
			_loadTimer = _LOAD_TIME;
			break;

		case LOAD_STATE.LOAD:
			_loadComplete = false;
			// _doLoadComplete is the callback. The handle it returns then collects each prefab and
			// sprite load below.
			_resultWait = SolterexCloud.instance.sound.cacheSoundFoldersAsync(_doLoadComplete, SOUND_FOLDER.Enemies, SOUND_FOLDER.Gameplay, SOUND_FOLDER.laughs, SOUND_FOLDER.UI, SOUND_FOLDER.voice, SOUND_FOLDER.Music);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Bestiary);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Player);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Bullets);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Effects);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Fixtures);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Pickups);
			SolterexCloud.instance.assets.loadPrefabAsync(_resultWait, ASSET.Items);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment000_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment001_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment002_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment003_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment004_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment005_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment006_0);
			SolterexCloud.instance.assets.loadSpriteAsync(_resultWait, SPRITE.environment007_0);
			
			// Keeps LOAD on screen for at least 0.5 seconds even when the loads finish sooner.
			_loadTimer = _LOAD_TIME_SHORT;
			break;
			
		case LOAD_STATE.LOAD_SAVES:
			// update has no LOAD_SAVES case, so this timer does not end the state;
			// _onLoadAllSavesComplete does.
			_loadTimer = _LOAD_TIME_SHORT;
			ConstantsPlayer.instance.loadAllSavesFromDisk(_onLoadAllSavesComplete);
			break;

		case LOAD_STATE.POST:
			_loadTimer = _LOAD_TIME;
			break;
		}
	}

	private void _doLoadComplete()
	{
		_loadComplete = true;
	}

	private void _onLoadAllSavesComplete()
	{
		// Moves to POST as soon as the saves are loaded, without waiting on any timer.
		_setLoadState( LOAD_STATE.POST );
	}
	
	protected override void _onViewportResize()
	{
	}
	
	protected override void _addEventListeners()
	{
		base ._addEventListeners ();
	}
	
	protected override void _removeEventListeners()
	{
		base ._removeEventListeners ();
	}
	
	private void _pickLoadText()
	{
		// Builds a key such as "loading_text_3" from the random number and shows it.
		_loadingText.setText("loading_text_" + SolterexCloud.instance.random.getRandomInt(1, _MAX_LOAD_INDEX, string.Empty));
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		
	}

	public override void update(float dt)
	{
		base.update (dt);

		switch(_loadState)
		{
		case LOAD_STATE.PRE:
			_loadTimer -= dt;
			if(_loadTimer < 0)
			{
				_setLoadState(LOAD_STATE.LOAD);
			}
			break;

		case LOAD_STATE.LOAD:
			// Converts the fraction to a whole percent, flooring it; for example, 0.437 becomes
			// 43.
			_loadingPercent.setText(TEXT.options_percent.ToString(), Mathf.FloorToInt(_resultWait.percentComplete*100f));
			
			_loadTimer -= dt;
			// Both conditions must hold. If the load finishes at 0.2 seconds, the state still
			// waits until the 0.5-second timer runs out.
			if(_loadTimer < 0 && _loadComplete)
			{
				_setLoadState(LOAD_STATE.LOAD_SAVES);
			}
			break;
			
		case LOAD_STATE.POST:
			_loadTimer -= dt;
			if(_loadTimer < 0)
			{
				// After the 1-second POST hold, asks the app flow to close the loading screen. The
				// state is not changed here.
				ConstantsApp.dispatchFlowEvent( FLOW.LOADING_CLOSE );
			}
			break;
		}
	}
}
