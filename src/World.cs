/*
 * Runs one play session's world: the constructor registers listeners and starts loading sound
 * folders, and their callback starts the first level. Each level change goes through _onNextLevel,
 * which picks the next playlist world, records quest interstitials and calls _rebuildWorld; update
 * then drives _continueInit, which builds the level over several frames. During gameplay, update
 * advances timers, elements, collision and the camera. The camera's zoom comes from a stack of
 * ZoomData entries, and its position eases toward a focus chosen from the player, an override
 * target and a secondary point, is clamped to the map and is offset by shake. Other game code
 * reaches the world through dispatcher events and ConstantsEvent delegates, whose handlers spawn
 * bullets, particles, pickups, glyphs, lasers and entities from cached pools through _addEntity.
 * _calcEndGameStats writes run statistics into slot data on a finished death or on reaching
 * END_GAME.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the per-level objects (element manager, tile data, collision map, caches, quad manager,
/// container). These are rebuilt for every level, while the camera, zoom stack, tweeners, buffs and
/// listeners live from construction until dispose.
/// </summary>
public class World
{
	/// <summary>
	/// Initial fill count passed to addCache for the PickupDropBase cache in ALLOCATE; the other
	/// caches use inline counts.
	/// </summary>
	private const int _DROP_FILL_MIN = 30;
	/// <summary>
	/// Base seconds for the level countdown before _calculateGameTime scales it; with desecration 0
	/// and a world multiplier of 1 a level gets 180 * 1.5 = 270 seconds.
	/// </summary>
	private const float _MAX_LEVEL_TIME = 180;
	/// <summary>
	/// Delay in seconds before the tween that restores time scale to 1 starts when the camera goes
	/// back to FOLLOW_PLAYER.
	/// </summary>
	private const float _CAMERA_TRANSITION_TIME = 0.6f;
	/// <summary>
	/// Seconds the camera stays in OVERRIDE; _updateCamera counts it down with unscaled time, so
	/// the slowed time scale does not stretch the hold.
	/// </summary>
	private const float _CAMERA_OVERRIDE_HOLD_TIME = 2.6f;
	/// <summary>
	/// Seconds of gameplay before the first-play flow event is sent; ENTITY_INIT sets the timer to
	/// -1 when no prompt should appear.
	/// </summary>
	private const float _FIRST_PLAY_TUTORIAL_TIME = 1f;
	/// <summary>
	/// Camera follow speed in pixels per second at _cameraRate 1; _lerpCamera multiplies it by
	/// _cameraRate and dt.
	/// </summary>
	private const float _BASE_CAMERA_RATE = 440.0f;
	/// <summary>
	/// Starting value for _cameraRate; _transitionCamera later replaces it with its own rate
	/// argument.
	/// </summary>
	private const float _BASE_ZOOM_RATE = 1.0f;
	/// <summary>
	/// Recreated in ALLOCATE for every level and disposed in _destroyWorld; _addEntity and the
	/// spawn handlers need it to exist.
	/// </summary>
	private ElementManager _elementManager;
	private ProceduralMapData _tileData;
	/// <summary>
	/// Built from _tileData in GENERATE_WORLD; it carries the trigger delegates that call the
	/// _onTrigger methods.
	/// </summary>
	private TileCollisionMap _collision;
	private GameObject _worldContainer;
	private Transform _worldTransform;
	private WMCamera _camera;
	/// <summary>
	/// Spatial grid used by _addEntity and by the flee and resurrect handlers to find enemies near
	/// a point; created in BUILD_QUADS.
	/// </summary>
	private WorldQuadManager _quadManager;
	private Element _background;
	private Player _player;
	/// <summary>
	/// Scratch vector reused for the shake offset so no point is allocated per update.
	/// </summary>
	private WMPoint _shakeVector;
	private LayerData _subLayerData;
	private LayerData _subLayerCustomZ;
	/// <summary>
	/// Pools of reusable elements (bullets, particles, pickups, shadows, glyphs, lasers); the
	/// _request methods take from it.
	/// </summary>
	private CacheManager _cacheManager;
	/// <summary>
	/// Buff list handed to each new Player and disposed in dispose.
	/// </summary>
	private List<BuffBase> _buffs;
	/// <summary>
	/// Element tweener runs on scaled dt and is stopped with the level; _timer callbacks and
	/// per-entity tweens use it.
	/// </summary>
	private WMTweener _elementTween;
	/// <summary>
	/// World tweener runs on unscaled time and survives level rebuilds; time-scale, zoom, rotation
	/// and overlay tweens use it.
	/// </summary>
	private WMTweener _worldTween;
	/// <summary>
	/// Main focus is the player's position object, assigned in ENTITY_INIT, so the camera follows
	/// the player as that object moves.
	/// </summary>
	private WMPoint _cameraFocusMain;
	/// <summary>
	/// When not null this replaces the main focus; _transitionCamera sets it for boss intros and
	/// clears it with null.
	/// </summary>
	private WMPoint _cameraFocusOverride;
	/// <summary>
	/// When set, the camera is pulled part of the way toward this point; events set and clear it.
	/// </summary>
	private WMPoint _cameraFocusSecondary;
	/// <summary>
	/// Output of _calculateCameraFocus and the point _lerpCamera moves toward; reused rather than
	/// reallocated.
	/// </summary>
	private WMPoint _cameraFocusFinal;
	/// <summary>
	/// Base overlay parameters of the world_zone; greyscale tweens modify this object.
	/// </summary>
	private OverlayParams _worldBaseParams;
	/// <summary>
	/// Boss-supplied overlay parameters, added on entering OVERRIDE and flagged doDelete when
	/// leaving it; must be set before _setCameraState(OVERRIDE).
	/// </summary>
	private OverlayParams _cameraOverrideParams;
	/// <summary>
	/// Tile coordinates of live pickups, rebuilt by _recalcPickupExclusions before a spawn so new
	/// drops avoid tiles that already hold one.
	/// </summary>
	private List<WMIntPoint> _pickupExlusions;
	/// <summary>
	/// Pickups created through the _request methods; entries flagged doDelete are pruned on the
	/// next exclusion rebuild.
	/// </summary>
	private List<PickupBase> _livePickups;
	/// <summary>
	/// Active zoom entries that _updateCamera combines in list order into one orthographic size.
	/// </summary>
	private List<ZoomData> _zoomStack;
	/// <summary>
	/// Zoom entry pushed while a boss intro holds the camera, flagged doDelete when the camera
	/// returns to following.
	/// </summary>
	private ZoomData _bossZoom;
	private InteractText _interactText;
	/// <summary>
	/// Exits and chests registered by events; the followers get these same lists, and _destroyWorld
	/// clears them between levels.
	/// </summary>
	private List<FixtureExit> _exits;
	private List<FixtureBase> _chests;
	/// <summary>
	/// Looping laser clip started muted in _finishLoadSound; _updateLaserSound sets its volume from
	/// Laser.laserState.
	/// </summary>
	private WMSoundClip _laserSound;
	
	
	/// <summary>
	/// Current stage of the multi-frame level build run by _continueInit.
	/// </summary>
	private INIT_STATE _initState;
	private float _capMinX;
	private float _capMinY;
	private float _capMaxX;
	private float _capMaxY;
	/// <summary>
	/// Shake state: _shakeAngle is the direction and _shakeSin the oscillator phase advanced by
	/// _shakeRate. The amplitude decays linearly from _shakeAmpMax to zero over _shakeTimeMax.
	/// </summary>
	private float _shakeAngle;
	private float _shakeSin;
	private float _shakeRate;
	private float _shakeAmp;
	private float _shakeTime;
	private float _shakeAmpMax;
	private float _shakeTimeMax;
	/// <summary>
	/// Last greyscale target sent to a tween, kept so an unchanged HP value starts no new tween.
	/// </summary>
	private float _lastGreyscale;
	/// <summary>
	/// _subInitState and _subIndex are step counters shared by LAY_TILES and ENTITY_INIT; a
	/// _subIndex of -1 between layers tells _applyLayerData to load the next layer.
	/// </summary>
	private int _subInitState;
	private int _subIndex;
	/// <summary>
	/// Seconds left before the time scale is restored to 1; _updateTimers ignores values at or
	/// below zero.
	/// </summary>
	private float _fractionPause;
	/// <summary>
	/// World of the previous level; NONE before the first level, which changes the merchant flag
	/// and quest checks in _onNextLevel.
	/// </summary>
	private WORLD_DEF _lastWorld;
	private WORLD_DEF _playlistItem;
	/// <summary>
	/// Stage of the low-time warning: _updateTimers shows it when this is 1 and moves it to 2;
	/// start resets it to 0.
	/// </summary>
	private int _bossNotify;
	/// <summary>
	/// Remaining seconds below which the low-time warning may show; set to 10 in GENERATE_WORLD.
	/// </summary>
	private float _bossNotifyThreshold;
	private bool _dizzyEnabled;
	private bool _timeStopEnabled;
	/// <summary>
	/// Phase in radians of the dizzy camera sway, wrapped at 2π.
	/// </summary>
	private float _dizzySin;
	/// <summary>
	/// Combined zoom last sent to the camera tween; -1 at construction, so the first _updateCamera
	/// always differs and starts a tween.
	/// </summary>
	private float _currentZoom;
	/// <summary>
	/// _gameTime is the level countdown in seconds and _gameTimeMax the value it starts from and is
	/// reset to.
	/// </summary>
	private float _gameTime;
	private float _gameTimeMax;
	private CAMERA_STATE _cameraState;
	private float _cameraOverrideTimer;
	/// <summary>
	/// Vertical offset subtracted from the focus; 16 by default, and boss intros can replace it
	/// through _transitionCamera.
	/// </summary>
	private float _cameraFocusOffsetY;
	private float _cameraFocusOffsetYDefault;
	private float _firstPlayTutorialTimer;
	private FLOW _firstPlayTutorialFlow;
	/// <summary>
	/// Whether the countdown may run; ALLOCATE sets it to true for every level and
	/// SET_TIMER_ALLOWED events change it.
	/// </summary>
	private bool _timerAllowed;
	/// <summary>
	/// Seconds until the next meteor when meteors are active; first set to 10 in the constructor.
	/// </summary>
	private float _meteorTimer;
	
	/// <summary>
	/// Multiplier on _BASE_CAMERA_RATE for camera follow speed.
	/// </summary>
	private float _cameraRate;
	
	private WORLD_STATE _state;
	
	/// <summary>
	/// Static reference to the current player for code without a World reference; set in
	/// ENTITY_INIT and cleared in dispose.
	/// </summary>
	public static Player player = null;
	
	public World()
	{
		// Listeners are registered first, so events and delegates reach this object from
		// construction on.
		_addEventListeners();
		_setState(WORLD_STATE._STATE_INITIALIZING);
		
		// Set element tween (to allow for auto-removal of particles)
		_elementTween = new WMTweener();
		_worldTween = new WMTweener();
		
		// Clears the bullet world definition until _onNextLevel sets the first world.
		ConstantsBullet.setWorldDef(WORLD_DEF.NONE);
		_chests = new List<FixtureBase>();
		_exits = new List<FixtureExit>();
		_zoomStack = new List<ZoomData>();
		_cacheManager = null;
		_camera = new WMCamera(0, 0);
		_player = null;
		// -1 keeps the fractional pause idle until something sets a positive duration.
		_fractionPause = -1;
		_dizzyEnabled = false;
		_timeStopEnabled = false;
		_meteorTimer = 10.0f;
		
		_cameraFocusMain = null;
		_cameraFocusOverride = null;
		_cameraFocusSecondary = null;
		_cameraFocusFinal = new WMPoint(0, 0, 0);
		_bossZoom = null;
		
		_shakeVector = new WMPoint(0, 0, 0);
		
		_pickupExlusions = new List<WMIntPoint>();
		_livePickups = new List<PickupBase>();
		
		// A negative shake time means no shake is running, which is also the test _onShakeScreen
		// uses.
		_shakeTime = -1;
		
		_cameraFocusOffsetY = _cameraFocusOffsetYDefault = 16.0f;
		
		_shakeAngle = 0;
		_shakeSin = 0;
		_lastGreyscale = 0;
		_shakeRate = 0;
		_currentZoom = -1;
		_shakeAmp = 0;
		_cameraRate = _BASE_ZOOM_RATE;
		_cameraOverrideTimer = -1;
		_buffs = new List<BuffBase>();
		_cameraState = CAMERA_STATE.FOLLOW_PLAYER;
		
		// Starts the first-play prompt countdown; ENTITY_INIT may disable it with -1. No other
		// code shown resets it to this value, so the prompt can fire once per World.
		_firstPlayTutorialTimer = _FIRST_PLAY_TUTORIAL_TIME;
		_lastWorld = WORLD_DEF.NONE;
		_camera.rotationZ = 0;
		AbilityDisplay.clearSavedTrackers();
		
		// Builds the weighted pool named "chatter" that _updateInterstitialQueue draws from; the
		// four weights add up to 62.
		SolterexCloud.instance.random.startWeight("chatter");
		SolterexCloud.instance.random.addWeight(INTERSTITIAL_ID.CHATTER_MONSTER_FRIENDLY, 14, "chatter", false);
		SolterexCloud.instance.random.addWeight(INTERSTITIAL_ID.CHATTER_SHOPPIE, 22, "chatter", false);
		SolterexCloud.instance.random.addWeight(INTERSTITIAL_ID.CHATTER_MONSTER_MEAN, 13, "chatter", false);
		SolterexCloud.instance.random.addWeight(INTERSTITIAL_ID.CHATTER_ID, 13, "chatter", false);
		
		// Hard mode or the third desecration passive sets this run's desecration to 3, which later
		// scales level time and the end score.
		if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) == 1 || ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveDesecrationThree>()) {
			ConstantsPlayer.instance.gameData.desecration = 3;
		}
		
		// Raises the default overlay intensity to 1.1 for the world_zone started on the next line.
		_worldBaseParams = OverlayManager.instance.getDefaultParams();
		_worldBaseParams.intensity = 1.1f;
		OverlayManager.instance.startZone("world_zone", _worldBaseParams, false);
		
		SolterexCloud.instance.sound.cacheClips(new SOUND[] { SOUND.deathstate_music_metal_bitcrushed, SOUND.deathstate_music_finalboss, SOUND.deathstate_music_boss });
		// Loads the gameplay sound folders asynchronously; _finishLoadSound runs when they are
		// ready and starts the first level.
		SolterexCloud.instance.sound.cacheSoundFoldersAsync(_finishLoadSound, SOUND_FOLDER.Gameplay, SOUND_FOLDER.Enemies, SOUND_FOLDER.voice, SOUND_FOLDER.laughs);
	}
	
	/// <summary>
	/// Runs when the sound folders finish loading. It starts the looping laser clip muted so
	/// _updateLaserSound can raise its volume later, resets lasers, and enters the first level with
	/// pInc false so depth is not incremented.
	/// </summary>
	private void _finishLoadSound() {
		_laserSound = SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_bullet_laser_attempt3, 0.7f, true, true);
		_laserSound.volume = 0;
		
		Laser.resetLasers();
		
		_onNextLevel(false);
	}
	
	/// <summary>
	/// Ends the session: saves the slot, releases the world zone, disposes buffs, elements, the
	/// cache manager, tweeners and the laser sound, and unregisters listeners. It expects a level
	/// to have been built, because _elementManager and _cacheManager are disposed without null
	/// checks. The static player is cleared here as well.
	/// </summary>
	public virtual void dispose()
	{
		ConstantsPlayer.instance.saveSlot();
		
		OverlayManager.instance.releaseZone("world_zone");
		OverlayManager.instance.destroyWorldElements();
		
		_cameraOverrideParams = null;
		_cameraFocusMain = null;
		_cameraFocusOverride = null;
		_cameraFocusSecondary = null;
		_cameraFocusFinal = null;
		_worldBaseParams = null;
		_exits = null;
		_chests = null;
		_emptyTimer = null;
		
		if (_laserSound != null) {
			_laserSound.dispose();
			_laserSound = null;
		}
		
		for (int i = 0; i < _buffs.Count; ++i) {
			_buffs[i].dispose();
		}
		_zoomStack = null;
		_camera.rotationZ = 0;
		_buffs = null;
		_bossZoom = null;
		
		_elementManager.dispose();
		_elementManager = null;
		
		_player = null;
		_shakeVector = null;
		UnityEngine.Object.Destroy(_worldContainer);
		_cacheManager.dispose();
		_cacheManager = null;
		_cameraFocusSecondary = null;
		
		player = null;
		_livePickups = null;
		_pickupExlusions = null;
		
		_removeEventListeners();
		_elementTween.dispose();
		_elementTween = null;
		_worldTween.dispose();
		_worldTween = null;
	}
	
	/// <summary>
	/// Switches to gameplay and opens with a start pulse and a zoom. The camera size jumps to 0.5,
	/// and an override entry with zoom 0.5, rate 0.5 and lifetime 0.37 is pushed, so the stack
	/// holds 0.5 regardless of other entries while that entry lives.
	/// </summary>
	public void start()
	{
		_setState(WORLD_STATE._STATE_GAMEPLAY);
		_worldStartPulse();
		_bossNotify = 0;
		_camera.orthographicSize = 0.5f;
		_pushZoomStack(0.5f, 0.5f, 0.37f, true);
		
		OverlayManager.instance.addParams(new OverlayParams(-999, -999, 8, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.05f, 0.37f, "", PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone");
	}
	
	private void _setState(WORLD_STATE pState) {
		_state = pState;
		
		switch (pState) {
			case WORLD_STATE._STATE_INITIALIZING:
				break;
			case WORLD_STATE._STATE_GAMEPLAY:
				break;
		}
	}
	
	/// <summary>
	/// Enters a camera state. FOLLOW_PLAYER flags the override overlay and boss zoom doDelete and
	/// tweens time scale back to 1 over 0.75 s after a _CAMERA_TRANSITION_TIME delay. OVERRIDE adds
	/// _cameraOverrideParams, starts the hold timer, slows time to 0.001 over 0.2 s and pushes a
	/// non-override 0.5 zoom, which halves whatever the other entries give. Both time-scale tweens
	/// use the "bts" id.
	/// </summary>
	private void _setCameraState(CAMERA_STATE pState) {
		_cameraState = pState;
		
		switch (pState) {
			case CAMERA_STATE.FOLLOW_PLAYER:
				if (_cameraOverrideParams != null) {
					_cameraOverrideParams.doDelete = true;
					_cameraOverrideParams = null;
				}
				
				_worldTween.tween(TimeKeeper.instance, 0.75f, new Dictionary<string, float> { { "timeScale", 1.0f } }, true, EASE.EASE, _CAMERA_TRANSITION_TIME, "bts");
				
				if (_bossZoom != null) {
					_bossZoom.doDelete = true;
					_bossZoom = null;
				}
				break;
				
			case CAMERA_STATE.OVERRIDE:
				OverlayManager.instance.addParams(_cameraOverrideParams, "world_zone");
				_cameraOverrideTimer = _CAMERA_OVERRIDE_HOLD_TIME;
				_worldTween.tween(TimeKeeper.instance, 0.2f, new Dictionary<string, float> { { "timeScale", 0.001f } }, true, EASE.EASE, 0, "bts");
				_bossZoom = _pushZoomStack(0.5f, 0.5f, -1, false);
				break;
		}
	}
	
	/// <summary>
	/// Vertical offset subtracted from the focus y in _calculateCameraFocus.
	/// </summary>
	public float cameraFocusOffset {
		get { return _cameraFocusOffsetY; }
		set { _cameraFocusOffsetY = value; }
	}
	
	/// <summary>
	/// Per-update entry point. While paused it mutes the laser loop and returns. Otherwise the
	/// world tweener advances on unscaled time, so time-scale and camera tweens keep their speed
	/// during slow motion, and the element tweener advances on dt. In INITIALIZING it advances
	/// _continueInit one step; in GAMEPLAY it runs the first-play timer, timers, elements, player
	/// collision, the camera and the interaction text.
	/// </summary>
	public virtual void update(float dt)
	{
		if (ConstantsApp.isPaused) {
			if (_laserSound != null) _laserSound.volume = 0;
			return;
		}
		
		_updateLaserSound();
		
		_worldTween.update(TimeKeeper.instance.deltaTimeUnscaled);
		_elementTween.update(dt);
		
		switch (_state)
		{
			case WORLD_STATE._STATE_INITIALIZING:
				_continueInit(dt);
				break;
				
			case WORLD_STATE._STATE_GAMEPLAY:
				if (_firstPlayTutorialTimer > 0)
				{
					// The flow event fires on the update that takes the timer from above zero to
					// zero or below; a timer already at -1 skips this block.
					_firstPlayTutorialTimer -= dt;
					if (_firstPlayTutorialTimer <= 0)
					{
						ConstantsApp.dispatchFlowEvent(_firstPlayTutorialFlow);
					}
				}
				
				// The interaction flag and text are cleared before elements and collision run, so
				// they hold only what this update's triggers set again through _onTriggerRemain.
				SolterexCloud.instance.setBool(CLOUD.BOOL_PLAYER_HAS_INTERACTION, false);
				_interactText.setTitleInteractText("");
				
				_updateTimers(dt);
				FollowerBase.sinUpdated = false;
				_elementManager.update(dt);
				_collision.updatePlayer(_player);
				_updateCamera(TimeKeeper.instance.deltaTimeUnscaled);
				
				// An open message hides any prompt that collision set during this update.
				if (SolterexCloud.instance.getBool(CLOUD.BOOL_MESSAGE_OPEN))
					_interactText.setTitleInteractText("");
				
				_interactText.commitText();
				_interactText.render();
				
				// The level change comes after the update's work; _onNextLevel sets state back to
				// INITIALIZING for the next update.
				if (SolterexCloud.instance.getBool(CLOUD.BOOL_LEVEL_WIN))
					_onNextLevel();
				
				break;
		}
	}
	
	/// <summary>
	/// Losing application focus during gameplay opens the gameplay menu; regaining focus, and any
	/// focus change while initializing, does nothing.
	/// </summary>
	public void changeFocus(bool pFocus)
	{
		switch (_state) {
			case WORLD_STATE._STATE_INITIALIZING:
				break;
			
			case WORLD_STATE._STATE_GAMEPLAY:
				if (!pFocus) {
					ConstantsApp.dispatchFlowEvent(FLOW.OPEN_GAMEPLAY_MENU);
				}
				break;
		}
	}
	
	/// <summary>
	/// Maps Laser.laserState to the loop: 0.4 volume for the big player laser, 0.25 for the small
	/// one, muted for none and for enemy lasers. Any other state leaves volume and pitch unchanged.
	/// </summary>
	private void _updateLaserSound() {
		if (_laserSound == null) return;
		
		switch (Laser.laserState) {
			case LASER_STATE.NONE:
				_laserSound.volume = 0;
				break;
				
			case LASER_STATE.PLAYER_LASER_BIG:
				_laserSound.volume = 0.4f;
				_laserSound.pitch = 1f;
				break;
			
			case LASER_STATE.PLAYER_LASER_SMALL:
				_laserSound.volume = 0.25f;
				_laserSound.pitch = 1f;
				break;
			
			case LASER_STATE.ENEMY_LASER:
				_laserSound.volume = 0;
				break;
		}
	}
	
	/// <summary>
	/// Camera step for gameplay, called with unscaled dt. It counts down an override hold, combines
	/// the zoom stack, applies the dizzy sway, eases toward the focus, clamps to the map and adds
	/// shake before the camera's own update. The order matters: the clamp uses the shake amplitude
	/// from the previous update, and the shake offset is added after the clamp.
	/// </summary>
	private void _updateCamera(float dt)
	{
		switch (_cameraState) {
			case CAMERA_STATE.FOLLOW_PLAYER:
				break;
				
			case CAMERA_STATE.OVERRIDE:
				// When the hold runs out, the override target is cleared (default offset, rate 1)
				// and the camera returns to following, which restores time scale and removes the
				// boss zoom.
				_cameraOverrideTimer -= dt;
				if (_cameraOverrideTimer < 0) {
					_transitionCamera(null);
					_setCameraState(CAMERA_STATE.FOLLOW_PLAYER);
				}
				break;
		}
		
		// Entries combine in list order: an override entry resets the product to its own zoom,
		// later non-override entries multiply it, and the last live entry's rate is used. Example:
		// 0.5 (override) then 0.5 gives 0.25; an empty stack gives zoom 1 at rate 0.5.
		float tZoom = 1;
		float tRate = 0.5f;
		for (int i = 0; i < _zoomStack.Count; ++i) {
			ZoomData tData = _zoomStack[i];
			tData.update(dt);
			
			if (!tData.doDelete) {
				tRate = tData.rate;
				
				if (tData.overrideZoom)
					tZoom = tData.zoom;
				else
					tZoom *= tData.zoom;
			} else {
				// Entries flagged doDelete are removed in place; i-- keeps the index on the
				// element that slid down. update runs first, so an entry that expires during this
				// update is removed now.
				_zoomStack.RemoveAt(i--);
			}
		}
		
		// A tween starts only when the combined zoom changes.
		if (_currentZoom != tZoom) {
			_currentZoom = tZoom;
			_worldTween.tween(_camera, tRate, new Dictionary<string, float> { { "orthographicSize", _currentZoom } }, true, EASE.EASE, 0, "zoom");
		}
		
		if (_dizzyEnabled) {
			// The phase advances 0.35 radians per second and wraps at 2π; the rotation swings
			// between -8 and 8.
			_dizzySin = (_dizzySin + dt * 0.35f) % (Mathf.PI * 2.0f);
			_camera.rotationZ = Mathf.Sin(_dizzySin) * 8f;
		}
		
		_calculateCameraFocus();
		_lerpCamera(dt);
		
		// If twice edge.x exceeds the map width the camera is centred on the map. Otherwise x
		// stays between edge.x + 1 + shake amplitude and width - edge.x - shake amplitude.
		// Example: width 1000, edge 200, amplitude 5 clamps x to 206..795, which leaves room for
		// the shake offset added below.
		if (_camera.edge.x*2 > _tileData.widthInPixels) {
			_camera.pos.x = _tileData.widthInPixels*0.5f;
		} else {
			_camera.pos.x = Mathf.Clamp(_camera.pos.x, _camera.edge.x+1+_shakeAmp, _tileData.widthInPixels-_camera.edge.x-_shakeAmp);
		}
		
		if (_camera.edge.y*2 > _tileData.heightInPixels) {
			_camera.pos.y = _tileData.heightInPixels*0.5f;
		} else {
			_camera.pos.y = Mathf.Clamp(_camera.pos.y, _camera.edge.y+1+_shakeAmp, _tileData.heightInPixels-_camera.edge.y-_shakeAmp);
		}
		
		// The amplitude falls linearly: amplitude 10 over 0.5 s is 5 after 0.25 s. The offset is a
		// unit x vector rotated to _shakeAngle and scaled by sin(phase) * amplitude, so it swings
		// both ways along that direction.
		if (_shakeTime > 0) {
			_shakeTime -= dt;
			_shakeAmp = _shakeAmpMax * (_shakeTime/_shakeTimeMax);
			_shakeSin = (_shakeSin + dt*_shakeRate) % (Mathf.PI*2);
			_shakeVector.to(1, 0, 0);
			_shakeVector.rotateTo(_shakeAngle);
			_shakeVector.normalizeTo(Mathf.Sin(_shakeSin) * _shakeAmp);
			_camera.pos.addPoint(_shakeVector);
			
			// Zeroing the amplitude on the update the timer passes zero puts the clamp margin back
			// to its normal width.
			if (_shakeTime < 0)
				_shakeAmp = 0;
		}
		
		_camera.update(dt);
	}
	
	/// <summary>
	/// Moves the camera toward _cameraFocusFinal by at most dt * _cameraRate * 440 pixels per axis.
	/// Each axis uses the lerp fraction step/distance clamped to 0..1, which gives a constant speed
	/// rather than easing. Example: rate 1, dt 0.02 gives a step of 8.8; at distance 88 the
	/// fraction is 0.1 (8.8 px moved); at distance 5 it clamps to 1 and the camera lands on the
	/// focus.
	/// </summary>
	private void _lerpCamera(float dt)
	{
		float tSpeedFix = dt * (_cameraRate * _BASE_CAMERA_RATE);
		float tPercX = Mathf.Clamp(tSpeedFix / Mathf.Abs(_cameraFocusFinal.x - _camera.pos.x), 0, 1);
		float tPercY = Mathf.Clamp(tSpeedFix / Mathf.Abs(_cameraFocusFinal.y - _camera.pos.y), 0, 1);
		_camera.pos.to(Mathf.Lerp(_camera.pos.x, _cameraFocusFinal.x, tPercX), Mathf.Lerp(_camera.pos.y, _cameraFocusFinal.y, tPercY), _camera.pos.z);
	}
	
	/// <summary>
	/// Uses the override target over the main one. With a secondary point, the focus moves a third
	/// of the way toward it, capped at ±65 on x and ±60 on y, and then the y offset is subtracted.
	/// Example: focus (100,100), secondary (400,130): offsets 100→65 and 10, giving (165,110), then
	/// y 94 with offset 16. Main or override must be non-null.
	/// </summary>
	private void _calculateCameraFocus()
	{
		WMPoint tFocus = _cameraFocusMain;
		
		if (_cameraFocusOverride != null)
			tFocus = _cameraFocusOverride;
		
		if (_cameraFocusSecondary != null) {
			_cameraFocusFinal.x = Mathf.Clamp((_cameraFocusSecondary.x - tFocus.x) / 3, -65, 65);
			_cameraFocusFinal.y = Mathf.Clamp((_cameraFocusSecondary.y - tFocus.y) / 3, -60, 60);
			_cameraFocusFinal.addPoint(tFocus);
		} else {
			_cameraFocusFinal.toPoint(tFocus);
		}
		
		_cameraFocusFinal.y -= _cameraFocusOffsetY;
	}
	
	/// <summary>
	/// Per-update game timers on scaled dt: play time, the level countdown, the end-of-life check,
	/// the fractional pause and meteor spawns.
	/// </summary>
	private void _updateTimers(float dt)
	{
		ConstantsPlayer.instance.gameData.playTime += dt;
		
		// The countdown runs in worlds that count down, while allowed, and while _gameTime is not
		// negative. Once it drops below zero the timeout branch does not repeat until something
		// puts _gameTime back to zero or above.
		if (_tileData.def.doTimeCountdown() && _timerAllowed && _gameTime >= 0) {
			_gameTime -= dt;
			
			// Timing out sets the TIME_RUN_OUT flag, shakes the screen, applies the timeout
			// overlay and shows a HUD message; _onNextLevel clears the flag on the next level.
			if (_gameTime < 0) {
				ConstantsPlayer.instance.gameData.setFlag(FLAG.TIME_RUN_OUT, 1);
				ConstantsEvent.instance.screenShake(0, 0.25f, 10f, 70f, true);
				OverlayManager.instance.setLevelTimeoutEffect();
				ConstantsUI.instance.showHudMessage("gameplay_message_timeout_end");
			} else if (_bossNotify == 1 && _gameTime < _bossNotifyThreshold) {
				ConstantsUI.instance.showHudMessage("gameplay_message_timeout");
				SolterexCloud.instance.sound.setMusicPitch(0.85f, 2f);
				_bossNotify = 2;
			}
		}
		
		// Once the player's death has finished, the camera extras are cleared, loss stats are
		// recorded, _lastWorld is set to the current world and the lose flag is raised for the
		// flow outside.
		if (_player.deathComplete) {
			_cameraFocusSecondary = null;
			_cameraFocusOverride = null;
			_calcEndGameStats(false);
			_lastWorld = _playlistItem;
			SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_LOSE, true);
		}
		
		if (_fractionPause > 0) {
			_fractionPause -= dt;
			
			if (_fractionPause <= 0) {
				TimeKeeper.instance.timeScale = 1;
			}
		}
		
		// With the METEORS sacred type and an active player, a meteor spawns 5 to 10 seconds apart
		// within ±50 pixels of the player on each axis.
		if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.METEORS) && _player.isActive) {
			_meteorTimer -= dt;
			
			if (_meteorTimer < 0) {
				_meteorTimer = SolterexCloud.instance.random.getRandomFloat(5, 10);
				
				ConstantsEvent.instance.spawnEnemySafe(ENEMY_TYPE.ENEMY_WX_HAZARD_METEOR, _player.pos.x + SolterexCloud.instance.random.getRandomFloat(-50, 50), _player.pos.y + SolterexCloud.instance.random.getRandomFloat(-50, 50));
			}
		}
	}
	
	/// <summary>
	/// Subscribes to input, dispatcher events and ConstantsEvent delegates. _removeEventListeners
	/// must undo the same set, so a handler added here needs a matching removal there.
	/// </summary>
	protected virtual void _addEventListeners()
	{
		SolterexCloud.instance.input.inputEvent += _onEventInput;
		ConstantsEvent.instance.setSpawnParticleDelegate(_onSpawnParticle, _onSpawnDrop);
		ConstantsEvent.instance.setZoomStackDelegate(_pushZoomStack);
		ConstantsEvent.instance.setInteractTextDelegate(_setInteractText);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SPAWN_BULLET, _onEventSpawnBullet);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SHAKE_SCREEN, _onShakeScreen);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.RES_ENEMY, _onEventResEnemy);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.FLEE_ENEMY, _onEventFleeEnemy);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.NULL_PROJECTILES, _onEventNullProjectiles);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.TIME_STOP, _onEventTimeStop);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.UPDATE_DISPLAY, _onEventUpdateDisplay);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SPAWN_ITEM, _onEventSpawnItem);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.PLAYER_DIE, _onEventPlayerDie);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SPAWN_POTION, _onEventSpawnPotion);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.PLAYER_DIZZY, _onEventPlayerDizzy);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SPAWN_ENEMY, _onEventSpawnEnemy);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SPAWN_FIXTURE, _onEventSpawnFixture);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.REGISTER_BOSS, _onEventRegisterBoss);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.BOSS_DIE, _onEventBossDie);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.RUN_OUT_BOSS_TIME, _onEventRunOutBossTime);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.RESET_WORLD_TIME, _onEventResetWorldTime);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.EQUIP_ORGAN, _onEventEquipOrgan);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.GIBBERER_WARP_TRIGGER, _onEventGibbererWarpTrigger);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.REGISTER_EXIT, _onEventRegisterExit);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.REGISTER_CHEST, _onEventRegisterChest);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SET_TIMER_ALLOWED, _onEventTimerAllowed);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SET_CAMERA_SECONDARY_FOCUS, _onEventSetCameraSecondaryFocus);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.CLEAR_CAMERA_SECONDARY_FOCUS, _onEventClearCameraSecondaryFocus);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SPAWN_GLYPH, _onEventSpawnGlyph);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.REFOCUS_CAMERA_INSTANT, _onEventRefocusCameraInstant);
		
		ConstantsEvent.instance.setTransformBurstDelegate(_onEventSpawnTransformFireBurst);
		ConstantsEvent.instance.setSpawnLaserDelegate(_requestLaser);
	}
	
	/// <summary>
	/// Mirror of _addEventListeners; ConstantsEvent delegates are reset to null rather than
	/// removed.
	/// </summary>
	protected virtual void _removeEventListeners()
	{
		SolterexCloud.instance.input.inputEvent -= _onEventInput;
		ConstantsEvent.instance.setSpawnParticleDelegate(null, null);
		ConstantsEvent.instance.setZoomStackDelegate(null);
		ConstantsEvent.instance.setInteractTextDelegate(null);
		
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SPAWN_BULLET, _onEventSpawnBullet);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SHAKE_SCREEN, _onShakeScreen);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.RES_ENEMY, _onEventResEnemy);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.FLEE_ENEMY, _onEventFleeEnemy);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.NULL_PROJECTILES, _onEventNullProjectiles);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.TIME_STOP, _onEventTimeStop);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.UPDATE_DISPLAY, _onEventUpdateDisplay);
		
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SPAWN_ITEM, _onEventSpawnItem);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.PLAYER_DIE, _onEventPlayerDie);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SPAWN_POTION, _onEventSpawnPotion);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.PLAYER_DIZZY, _onEventPlayerDizzy);
		
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SPAWN_ENEMY, _onEventSpawnEnemy);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SPAWN_FIXTURE, _onEventSpawnFixture);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.REGISTER_BOSS, _onEventRegisterBoss);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.BOSS_DIE, _onEventBossDie);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.RUN_OUT_BOSS_TIME, _onEventRunOutBossTime);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.RESET_WORLD_TIME, _onEventResetWorldTime);
		
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.EQUIP_ORGAN, _onEventEquipOrgan);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.GIBBERER_WARP_TRIGGER, _onEventGibbererWarpTrigger);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.REGISTER_EXIT, _onEventRegisterExit);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.REGISTER_CHEST, _onEventRegisterChest);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SET_TIMER_ALLOWED, _onEventTimerAllowed);
		
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SET_CAMERA_SECONDARY_FOCUS, _onEventSetCameraSecondaryFocus);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.CLEAR_CAMERA_SECONDARY_FOCUS, _onEventClearCameraSecondaryFocus);
		
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SPAWN_GLYPH, _onEventSpawnGlyph);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.REFOCUS_CAMERA_INSTANT, _onEventRefocusCameraInstant);
		
		ConstantsEvent.instance.setTransformBurstDelegate(null);
		ConstantsEvent.instance.setSpawnLaserDelegate(null);
	}
	
	/// <summary>
	/// Added straight to the element manager, so the burst gets no quad entry, shadow or player
	/// reference from _addEntity.
	/// </summary>
	private TransformFireBurst _onEventSpawnTransformFireBurst(Transform pTransform) {
		return _elementManager.addElement<TransformFireBurst>(new TransformFireBurst(pTransform, _elementTween));
	}
	
	/// <summary>
	/// Snaps the camera to the computed focus without easing, keeping its z.
	/// </summary>
	private void _onEventRefocusCameraInstant(WMEvent pEvent) {
		_calculateCameraFocus();
		_camera.pos.to(_cameraFocusFinal.x, _cameraFocusFinal.y, _camera.pos.z);
	}
	
	/// <summary>
	/// Placeholder number that _timer tweens, reading 0 and ignoring writes, so a tween on it does
	/// nothing except wait out its delay.
	/// </summary>
	public float timer {
		get { return 0; }
		set { }
	}
	
	private Dictionary<string, float> _emptyTimer;
	private int _uniqueTimerInc = 0;
	/// <summary>
	/// Runs pAction after pDelay seconds by tweening the "timer" property over zero duration with
	/// that delay on the element tweener, so the wait follows scaled time and stops with
	/// stopAllTweens in _destroyWorld. The incrementing counter gives every timer its own tween id.
	/// </summary>
	private void _timer(Action pAction, float pDelay)
	{
		// One shared target dictionary, created on first use.
		if (_emptyTimer == null) _emptyTimer = new Dictionary<string, float> { { "timer", 1f } };
		_elementTween.tween(this, 0, _emptyTimer, true, EASE.LINEAR, pDelay, "unique"+_uniqueTimerInc++).onComplete(pAction);
	}
	
	/// <summary>
	/// A delay of zero or less spawns the glyph now. Otherwise the closure reads the event data
	/// when the timer fires, so pEvent must still hold its values then.
	/// </summary>
	private void _onEventSpawnGlyph(WMEvent pEvent)
	{
		float tDelay = pEvent.data.getFloat("delay");
		if (tDelay <= 0)
			_elementManager.addElement<GroundGlyph>(_requestGlyph(pEvent.data.getFloat("x"), pEvent.data.getFloat("y"), pEvent.data.getValue<Color>("color"), pEvent.data.getValue<SPRITE>("b"), pEvent.data.getValue<SPRITE>("d"), pEvent.data.getValue<GLYPH_POWER>("power")));
		else {
			_timer(() => {
				_elementManager.addElement<GroundGlyph>(_requestGlyph(pEvent.data.getFloat("x"), pEvent.data.getFloat("y"), pEvent.data.getValue<Color>("color"), pEvent.data.getValue<SPRITE>("b"), pEvent.data.getValue<SPRITE>("d"), pEvent.data.getValue<GLYPH_POWER>("power")));
			}, tDelay);
		}
	}
	
	/// <summary>
	/// Keeps the entity's position object itself, so the secondary focus follows the entity as it
	/// moves.
	/// </summary>
	private void _onEventSetCameraSecondaryFocus(WMEvent pEvent) {
		_cameraFocusSecondary = pEvent.data.getObject<TileEntity>("entity").pos;
	}
	
	private void _onEventClearCameraSecondaryFocus(WMEvent pEvent) {
		_cameraFocusSecondary = null;
	}
	
	private void _onEventTimerAllowed(WMEvent pEvent) {
		_timerAllowed = pEvent.data.getBool("timer");
		Debug.Log("Timer : "+_timerAllowed);
	}
	
	private void _onEventRegisterChest(WMEvent pEvent) {
		_chests.Add(pEvent.data.getObject<FixtureBase>("chest"));
	}
	
	private void _onEventRegisterExit(WMEvent pEvent) {
		_exits.Add(pEvent.data.getObject<FixtureExit>("exit"));
	}
	
	/// <summary>
	/// Appends a branch dungeon to the playlist, marks branches unlocked and raises the win flag,
	/// so the next gameplay update moves to the next level.
	/// </summary>
	private void _onEventGibbererWarpTrigger(WMEvent pEvent) {
		ConstantsPlayer.instance.gameData.appendWorldPlaylist(WORLD_DEF.BRANCH_DUNGEON_1, 1);
		ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.BRANCHES_UNLOCKED, 1);
		SolterexCloud.instance.setBool(CLOUD.BOOL_LEVEL_WIN, true);
	}
	
	private void _onEventEquipOrgan(WMEvent pEvent) {
		
	}
	
	/// <summary>
	/// Leaves 1.5 seconds on the clock; because the countdown stops only while _gameTime is
	/// negative, this also restarts a countdown that already ran out.
	/// </summary>
	private void _onEventRunOutBossTime(WMEvent pEvent) {
		_gameTime = 1.5f;
	}
	
	private void _onEventResetWorldTime(WMEvent pEvent) {
		resetWorldTimer();
	}
	
	public void resetWorldTimer() {
		_gameTime = _gameTimeMax;
	}
	
	private void _onEventSpawnFixture(WMEvent pEvent) {
		FixtureBase tFixture = pEvent.data.getObject<FixtureBase>("fixture");
		_addEntity<FixtureBase>(tFixture);
		tFixture = null;
	}
	
	/// <summary>
	/// Plays a boss intro once per boss: it marks the intro done, takes the boss's zoom overlay,
	/// enters OVERRIDE (which reads that overlay) and points the camera at the boss position at
	/// rate 1.5. The event's offset is used as given; only exactly -1 falls back to the default.
	/// </summary>
	private void _onEventRegisterBoss(WMEvent pEvent) {
		EnemyBase tBoss = pEvent.data.getObject<EnemyBase>("boss");
		if (tBoss.doBossIntroAnimation && !tBoss.didBossIntroAnimation) {
			tBoss.didBossIntroAnimation = true;
			_cameraOverrideParams = tBoss.zoomParams();
			_setCameraState(CAMERA_STATE.OVERRIDE);
			_transitionCamera(tBoss.pos, 1.5f, pEvent.data.getFloat("offset"));
		}
		tBoss = null;
	}
	
	/// <summary>
	/// Replaces _cameraOverrideParams with the boss's death zoom params when the boss has a death
	/// animation.
	/// </summary>
	private void _onEventBossDie(WMEvent pEvent) {
		EnemyBossBase tBoss = pEvent.data.getObject<EnemyBossBase>("boss");
		if (tBoss.doBossDeathAnimation) {
			_cameraOverrideParams = tBoss.deathZoomParams();
		}
		tBoss = null;
	}
	
	/// <summary>
	/// Sets the override target, follow rate and y offset; a pFocusOffset of -1 means the default
	/// of 16. Passing null hands focus back to the main point.
	/// </summary>
	private void _transitionCamera(WMPoint pNewTarget, float pRate = 1, float pFocusOffset = -1) {
		_cameraFocusOffsetY = pFocusOffset;
		if (_cameraFocusOffsetY == -1) {
			_cameraFocusOffsetY = _cameraFocusOffsetYDefault;
		}
		_cameraFocusOverride = pNewTarget;
		_cameraRate = pRate;
	}
	
	private void _onEventSpawnEnemy(WMEvent pEvent) {
		EnemyBase tEnemy = pEvent.data.getObject<EnemyBase>("enemy");
		_addEntity<EnemyBase>(tEnemy);
		tEnemy = null;
	}
	
	/// <summary>
	/// Repeated events with the current value are ignored. Enabling adds a named "dizzy" overlay
	/// and restarts the sway phase. Disabling tweens the rotation back to 0 and the overlay's
	/// baseMultiply to 1 over 1.6 s, and deletes the overlay when that tween completes.
	/// </summary>
	private void _onEventPlayerDizzy(WMEvent pEvent) {
		bool tValue = pEvent.data.getBool("enabled");
		
		if (tValue == _dizzyEnabled) return;
		_dizzyEnabled = tValue;
		
		if (_dizzyEnabled) {
			OverlayManager.instance.addParams(new OverlayParams(5, -999, -999, -999, -999, -999, 1.1f, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, "dizzy", PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone");
			_dizzySin = 0;
		} else {
			// _updateCamera stops writing rotationZ once dizzy is off, so this tween can bring the
			// rotation back to 0.
			_worldTween.tween(_camera, 1.6f, new Dictionary<string, float> { { "rotationZ", 0f } }, true, EASE.EASE, 0, "dizzy");
			
			OverlayParams tParams = OverlayManager.instance.findParam("dizzy", "world_zone");
			if (tParams != null)
				_worldTween.tween(tParams, 1.6f, new Dictionary<string, float> { { "baseMultiply", 1f } }, true, EASE.LINEAR).onComplete(() => {
					tParams.doDelete = true;
				});
		}
	}
	
	/// <summary>
	/// Pushes an override zoom of 0.5 at rate 0.4 with lifetime -1.
	/// </summary>
	private void _onEventPlayerDie(WMEvent pEvent) {
		_pushZoomStack(0.5f, 0.4f, -1, true);
	}
	
	/// <summary>
	/// The int value carries a CLOUD id; HP changes update the greyscale, and other ids are
	/// ignored.
	/// </summary>
	private void _onEventUpdateDisplay(WMEvent pEvent) {
		CLOUD tId = (CLOUD)pEvent.data.getInt("value");
		
		switch (tId) {
			case CLOUD.FLOAT_GAME_PLAYER_HP:
				_updateScreenGreyscale();
				break;
		}
	}
	
	/// <summary>
	/// Gives a fear status of 2.5 s times durmult to enemies found in the quads that the range
	/// query returns for the source and radius. Null enemies and enemies flagged doDelete are
	/// skipped.
	/// </summary>
	private void _onEventFleeEnemy(WMEvent pEvent) {
		WMPoint tSource = pEvent.data.getObject<WMPoint>("source");
		float tSlowdownMult = pEvent.data.getFloat("durmult");
		
		foreach (WorldQuad tQuad in _quadManager.getQuadsInRange(tSource.x, tSource.y, pEvent.data.getFloat("rad"), false)) {
			foreach (EnemyBase tEnemy in tQuad.getEntityForType(ENTITY_TYPE.ENEMY)) {
				if (tEnemy == null || tEnemy.doDelete) continue;
				
				tEnemy.takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[] { "status", new StatusBase(STATUS_TYPE.FEAR, 2.5f*tSlowdownMult, 1, DEATH_PROC.NONE, 1, 0, 0.5f, false) }));
			}
		}
	}
	
	private void _onEventNullProjectiles(WMEvent pEvent) {
		WMPoint tSource = pEvent.data.getObject<WMPoint>("source");
		_addEntity<BulletNullifier>(new BulletNullifier(tSource.x, tSource.y, pEvent.data.getFloat("rad")));
		tSource = null;
	}
	
	private void _onEventTimeStop(WMEvent pEvent) {
		bool tValue = pEvent.data.getBool("enabled");
		if (tValue == _timeStopEnabled) return;
		
		_timeStopEnabled = tValue;
		if (_timeStopEnabled) {
			ConstantsPlayer.instance.gameData.enemyTimeScale = 0;
		} else {
			ConstantsPlayer.instance.gameData.enemyTimeScale = 1;
		}
	}
	
	/// <summary>
	/// Revives enemies in range whose health is zero or below, skipping those flagged doDelete and
	/// those already resurrecting.
	/// </summary>
	private void _onEventResEnemy(WMEvent pEvent) {
		WMPoint tSource = pEvent.data.getObject<WMPoint>("source");
		
		foreach (WorldQuad tQuad in _quadManager.getQuadsInRange(tSource.x, tSource.y, pEvent.data.getFloat("rad"), false)) {
			foreach (EnemyBase tEnemy in tQuad.getEntityForType(ENTITY_TYPE.ENEMY)) {
				if (tEnemy == null || tEnemy.doDelete || tEnemy.currentHealth > 0 || tEnemy.isRessurecting()) continue;
				
				tEnemy.res();
			}
		}
	}
	
	/// <summary>
	/// Spawns pNum particles, delaying particle i by i * 0.07 s (the fourth starts at 0.21 s), and
	/// returns the first one created. Returns null for NONE, when pNum is zero or less, or when the
	/// type has no prop.
	/// </summary>
	private ParticleBase _onSpawnParticle(WMPoint pSource, PARTICLE_TYPE pType, float pAngle, float pX, float pY, int pNum, float pOffX, float pOffY, Color pColor, float pZ) {
		if (pType == PARTICLE_TYPE.NONE) return null;
		
		ParticleBase tReturn = null;
		ParticleBase tTemp = null;
		for (int i = 0; i < pNum; ++i) {
			tTemp = _requestParticle(pSource, pType, pAngle, pX, pY, i*0.07f, pOffX, pOffY, pColor, pZ);
			if (tReturn == null) tReturn = tTemp;
		}
		tTemp = null;
		
		return tReturn;
	}
	
	/// <summary>
	/// A new shake is dropped while one is still running unless the event sets "over". Otherwise
	/// the phase restarts and angle, duration, amplitude and rate come from the event.
	/// </summary>
	private void _onShakeScreen(WMEvent pEvent)
	{
		if (_shakeTime > 0 && !pEvent.data.getBool("over")) return;
		
		_shakeSin = 0;
		_shakeAngle = pEvent.data.getFloat("angle");
		_shakeTime = _shakeTimeMax = pEvent.data.getFloat("time");
		_shakeAmp = _shakeAmpMax = pEvent.data.getFloat("amp");
		_shakeRate = pEvent.data.getFloat("rate");
	}
	
	private void _onEventSpawnItem(WMEvent pEvent)
	{
		// Exclusions are rebuilt first so the safe-point search skips tiles that already hold a
		// live pickup.
		_recalcPickupExclusions();
		
		float tX = pEvent.data.getFloat("x");
		// An x or y of exactly 0 in the event means the player's coordinate on that axis.
		if (tX == 0) tX = _player.pos.x;
		
		float tY = pEvent.data.getFloat("y");
		if (tY == 0) tY = _player.pos.y;
		
		WMPoint tPos = ConstantsGameplay.instance.findSafeSpawnPoint(tX, tY, true, _pickupExlusions);
		_requestItem(pEvent.data.getValue<ITEM>("item"), tPos.x, tPos.y);
		tPos = null;
	}
	
	private void _onEventSpawnPotion(WMEvent pEvent) {
		_recalcPickupExclusions();
		WMPoint tPos = ConstantsGameplay.instance.findSafeSpawnPoint(_player.pos.x, _player.pos.y, true, _pickupExlusions);
		_requestPotion(tPos.x, tPos.y, pEvent.data.getValue<POTION_TYPE>("id"));
		tPos = null;
	}
	
	/// <summary>
	/// Rolls a drop table and places the results on free tiles near the drop point. Returns null
	/// when nothing drops, or the rolled results after spawning them. Health and magic results can
	/// upgrade to large globes.
	/// </summary>
	private List<DropResult> _onSpawnDrop(DROP_TABLE pTable, int pIndex, bool pTrace, float pX, float pY) {
		List<DropResult> tResult = ConstantsDrops.instance.getDropsFromTable(pTable, _player.insideRay(), pIndex, pTrace);
		
		if (tResult.Count < 1) {
			tResult = null;
			return null;
		}
		
		_recalcPickupExclusions();
		
		// Snaps the point to the centre of its 32-pixel tile: x 70 → tile 2 → 80.
		float tSeedX = Mathf.FloorToInt(pX * 0.03125f)*32 + 16;
		float tSeedY = Mathf.FloorToInt(pY * 0.03125f)*32 + 16;
		float tPosX = 0.0f;
		float tPosY = 0.0f;
		WMIntPoint[] tSafeList = ConstantsGameplay.instance.findSafeSpawnList(tSeedX, tSeedY, false, _pickupExlusions);
		int tIndex = 0;
		
		for (int i = 0; i < tResult.Count; ++i) {
			DropResult tResultItem = tResult[i];
			// Results take successive safe tiles while the list lasts and its entry x is not -1;
			// after that, every remaining result uses the seed tile centre, since tIndex stops
			// advancing.
			if (tIndex < tSafeList.Length && tSafeList[tIndex].x != -1) {
				WMIntPoint tPoint = tSafeList[tIndex++];
				tPosX = tPoint.x * 32 + 16;
				tPosY = tPoint.y * 32 + 16;
			} else {
				tPosX = tSeedX;
				tPosY = tSeedY;
			}
			
			// Up to 4 pixels of random jitter keeps drops sharing a tile from stacking exactly.
			tPosX += SolterexCloud.instance.random.getRandomFloat(-4, 4);
			tPosY += SolterexCloud.instance.random.getRandomFloat(-4, 4);
		
			switch (tResultItem.type) {
				case DROP_RESULT_TYPE.ITEM:
					_requestItem((ITEM)tResultItem.itemId, tPosX, tPosY);
					break;
				case DROP_RESULT_TYPE.POTION:
					_requestPotion(tPosX, tPosY, (POTION_TYPE)tResultItem.itemId);
					break;
				case DROP_RESULT_TYPE.GOLD:
					_requestGold(tPosX, tPosY);
					break;
				case DROP_RESULT_TYPE.HEALTH:
					// The chance for a large health globe is 6% plus 1% per difficulty point:
					// difficulty 4 gives 10%.
					if (SolterexCloud.instance.random.getRandomFloat(0, 1) < 0.06f + (ConstantsPlayer.instance.gameData.difficulty*0.01)) {
						_requestHealthGlobeLarge(tPosX, tPosY);
					} else {
						_requestHealthGlobe(tPosX, tPosY);
					}
					break;
				
				case DROP_RESULT_TYPE.MAGIC:
					// The chance for a large magic globe is 10% plus 2% per difficulty point:
					// difficulty 4 gives 18%.
					if (SolterexCloud.instance.random.getRandomFloat(0, 1) < 0.1f + (ConstantsPlayer.instance.gameData.difficulty*0.02)) {
						_requestMagicGlobeLarge(tPosX, tPosY);
					} else {
						_requestMagicGlobe(tPosX, tPosY);
					}
					break;
			}
		}
		tSafeList = null;
		return tResult;
	}
	
	/// <summary>
	/// Walks live pickups from the end so RemoveAt leaves the indices still to visit unchanged.
	/// Deleted pickups are dropped, and the rest are recorded as positions scaled by 1/32 into tile
	/// units.
	/// </summary>
	private void _recalcPickupExclusions() {
		_pickupExlusions.Clear();
		int tIndex = _livePickups.Count;
		
		while (tIndex-- > 0) {
			PickupBase tPickup = _livePickups[tIndex];
			if (tPickup.doDelete) {
				_livePickups.RemoveAt(tIndex);
			} else {
				_pickupExlusions.Add(new WMIntPoint(tPickup.pos.x * 0.03125f, tPickup.y * 0.03125f));
			}
		}
	}
	
	/// <summary>
	/// Folds the finished run's game data into slot data and saves it. Wins update win lengths, win
	/// counters and the deepest desecration, and set the no-book and no-weapon flags; losses add a
	/// loss, end the win streak and set the early-death flags. Both then merge identified items,
	/// damage, money, depth, kills, potions, organs and pips, compute the score, run unlock and
	/// achievement tests and save.
	/// </summary>
	private void _calcEndGameStats(bool pWin) {
		DataGame tGameData = ConstantsPlayer.instance.gameData;
		DataSlot tSlotData = ConstantsPlayer.instance.slotData;
		
		tSlotData.setProgress(SAVE_PROGRESS.VETERAN_104, 1);
		
		// Run Data
		tSlotData.averageGameLength = tGameData.playTime;
		tSlotData.totalPlayTime += tGameData.playTime;
		
		if (pWin) {
			tSlotData.averageWinLength = tGameData.playTime;
			// A bestWinLength of 0 counts as no win yet, so the first win sets it and later wins
			// keep the smaller time.
			if (tSlotData.bestWinLength == 0) {
				tSlotData.bestWinLength = tGameData.playTime;
			} else {
				tSlotData.bestWinLength = Mathf.Min(tGameData.playTime, tSlotData.bestWinLength);
			}
			tSlotData.modifyProgress(SAVE_PROGRESS.WINS, 1);
			tSlotData.modifyProgress(SAVE_PROGRESS.CONSECUTIVE_WINS, 1);
			if (tGameData.desecration > 0) {
				tSlotData.modifyProgress(SAVE_PROGRESS.DESECRATION_WINS, 1);
			}
			if (tSlotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) > 0) {
				
				Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.WinInsanity);
				
				tSlotData.modifyProgress(SAVE_PROGRESS.INSANITY_WINS, 1);
			}
			// STAT : Record the deepest win.
			tSlotData.setProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX, Mathf.Max(tGameData.desecration, tSlotData.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX)));
			
			// FLAG : Clear no weapon/grim for desecration slayer achievement.
			if (tGameData.getFirstDropForSlot(CHARACTER_SLOT.EQUIP_GRIMOIRE) == ITEM.NONE) {
				tGameData.setFlag(FLAG.WIN_NO_BOOK, 1);
			}
			if (tGameData.getFirstDropForSlot(CHARACTER_SLOT.EQUIP_WEAPON) == ITEM.NONE) {
				tGameData.setFlag(FLAG.WIN_NO_WEAPON, 1);
			}
		} else {
			tSlotData.modifyProgress(SAVE_PROGRESS.LOSSES, 1);
			tSlotData.setProgress(SAVE_PROGRESS.CONSECUTIVE_WINS, 0);
			// FLAG : Died on first level with mummy skin.
			if (tGameData.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_EMBALMER && tGameData.depth == 0) {
				tGameData.setFlag(FLAG.DIE_1_FLOOR_MUMMY, 1);
			}
			
			// FLAG : Got destroyed in under a minute.
			if (tGameData.playTime < 60) {
				tGameData.setFlag(FLAG.DIE_1_MINUTE_GAMEPLAY, 1);
			}
		}
		
		// Identify any items that dropped during the run.
		foreach (ITEM _item in tGameData.droppedItems) {
			tSlotData.setItemIdentified(_item, true);
		}
		
		// Damage Taken
		tSlotData.modifyDamageTaken(tGameData.damageTaken);
		
		// Money
		tSlotData.modifyProgress(SAVE_PROGRESS.MONEY_TOTAL, tGameData.moneyTotal);
		tSlotData.setProgress(SAVE_PROGRESS.MONEY_MAX, Mathf.Max(tGameData.moneyMax, tSlotData.getProgress(SAVE_PROGRESS.MONEY_MAX)));
			
		// Floors
		tSlotData.setProgress(SAVE_PROGRESS.DEPTH_MAX, Mathf.Max(tGameData.depth, tSlotData.getProgress(SAVE_PROGRESS.DEPTH_MAX)));
		
		if (tGameData.desecration > 0) {
			tSlotData.modifyProgress(SAVE_PROGRESS.DESECRATION_RUNS, 1);
		}
		tSlotData.setProgress(SAVE_PROGRESS.DESECRATION_MAX, Mathf.Max(tGameData.desecration, tSlotData.getProgress(SAVE_PROGRESS.DESECRATION_MAX)));
		
		// Kills
		tSlotData.modifyProgress(SAVE_PROGRESS.KILL_COUNT, tGameData.killCountTotal);
		tSlotData.modifyProgress(SAVE_PROGRESS.KILL_COUNT_ELITE, tGameData.killEliteCountTotal);
		tSlotData.modifyProgress(SAVE_PROGRESS.KILL_COUNT_BOSS, tGameData.killBossCountTotal);
		
		// Feared
		tSlotData.modifyProgress(SAVE_PROGRESS.ENEMIES_FEARED_COUNT, tGameData.fearCount);
		
		// Potions
		tSlotData.modifyProgress(SAVE_PROGRESS.POTION_COUNT, tGameData.potionCountTotal);
		tSlotData.setProgress(SAVE_PROGRESS.POTION_COUNT_MAX, Mathf.Max(tGameData.potionCountTotal, tSlotData.getProgress(SAVE_PROGRESS.POTION_COUNT_MAX)));
		
		// Items
		tSlotData.modifyProgress(SAVE_PROGRESS.ITEM_COUNT, tGameData.getFlag(FLAG.ITEM_COUNT_TOTAL));
		
		// Organs
		tSlotData.modifyProgress(SAVE_PROGRESS.ORGAN_COUNT, tGameData.getFlag(FLAG.ORGAN_COUNT_TOTAL));
		
		// Brain Ticks
		tSlotData.modifyProgress(SAVE_PROGRESS.BRAIN_EQUIP, tGameData.getFlag(FLAG.BRAIN_EQUIP_TOTAL));
		// Heart Ticks
		tSlotData.modifyProgress(SAVE_PROGRESS.HEART_EQUIP, tGameData.getFlag(FLAG.HEART_EQUIP_TOTAL));
		// Gut Ticks
		tSlotData.modifyProgress(SAVE_PROGRESS.GUT_EQUIP, tGameData.getFlag(FLAG.GUT_EQUIP_TOTAL));
		
		// Health Pips
		tSlotData.modifyProgress(SAVE_PROGRESS.HEALTH_PIP_TOTAL, tGameData.getFlag(FLAG.PLAYER_HEALTH_PIPS_TOTAL));
		tSlotData.setProgress(SAVE_PROGRESS.HEALTH_PIP_MAX, Mathf.Max(tGameData.getFlag(FLAG.PLAYER_HEALTH_PIPS_TOTAL), tSlotData.getProgress(SAVE_PROGRESS.HEALTH_PIP_MAX)));
		
		// Enemies Mercied / BLack Lights Seen
		tSlotData.modifyProgress(SAVE_PROGRESS.MERCY_COUNT, tGameData.getFlag(FLAG.ENEMY_MERCY_COUNT));
		tSlotData.modifyProgress(SAVE_PROGRESS.BLACK_LIGHT_COUNT, tGameData.getFlag(FLAG.BLACK_LIGHT_COUNT));
		
		// Calculate Desecration Score
		tGameData.bakeWorldVisits(tSlotData);
		// Score example: 50 kills, 5 elite, 2 boss and playlist index 3 give 50 + 10 + 6 + 300 =
		// 366. Desecration 2 triples it to 1098, and hard mode doubles that to 2196. Killing
		// ENEMY_W6_BOSS_THE_ID adds 10000 before the multipliers.
		int tDesecrationScore = tGameData.getFlag(FLAG.ENEMY_KILL_COUNT_TOTAL);
		tDesecrationScore += tGameData.getFlag(FLAG.ENEMY_KILL_ELITE_COUNT_TOTAL) * 2;
		tDesecrationScore += tGameData.getFlag(FLAG.ENEMY_KILL_BOSS_COUNT_TOTAL) * 3;
		tDesecrationScore += tGameData.getFlag(FLAG.WORLD_PLAYLIST_INDEX) * 100;
		
		if (tGameData.getEnemyKillCount(ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID) > 0) {
			tDesecrationScore += 10000;
		}
		
		tDesecrationScore *= (tGameData.desecration + 1);
		
		if (tSlotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) > 0) {
			tDesecrationScore *= 2;
		}
		
		tSlotData.setProgress(SAVE_PROGRESS.SCORE_MAX, Mathf.Max(tDesecrationScore, tSlotData.getProgress(SAVE_PROGRESS.SCORE_MAX)));
		// A stored average of 0 counts as no score yet. Otherwise the new score is averaged with
		// the stored one, so the latest run weighs half; the integer division happens before
		// RoundToInt, as in (101 + 200) / 2 = 150.
		if (tSlotData.getProgress(SAVE_PROGRESS.SCORE_AVERAGE) == 0) {
			tSlotData.setProgress(SAVE_PROGRESS.SCORE_AVERAGE, tDesecrationScore);
		} else {
			tSlotData.setProgress(SAVE_PROGRESS.SCORE_AVERAGE, Mathf.RoundToInt((tSlotData.getProgress(SAVE_PROGRESS.SCORE_AVERAGE) + tDesecrationScore) / 2));
		}
		tSlotData.setProgress(SAVE_PROGRESS.SCORE_LAST, tDesecrationScore);
		
		// Enemy Count
		foreach (ENEMY_TYPE _enemy in tGameData.enemyKillCount.Keys) {
			tSlotData.modifyEnemyKillCount(_enemy, tGameData.getEnemyKillCount(_enemy), tGameData.getEnemyEliteKillCount(_enemy));
		}
		
		// Potion Count
		foreach (POTION_TYPE _pot in tGameData.potionCount.Keys) {
			tSlotData.modifyPotionCount(_pot, tGameData.potionCount[_pot]);
		}
		
		// The deepest playlist index is kept separately for hard mode and endless runs.
		if (tSlotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) == 1) {
			tSlotData.setProgress(SAVE_PROGRESS.MAX_INSANITY_DEPTH, Mathf.Max(tGameData.worldPlaylistIndex, tSlotData.getProgress(SAVE_PROGRESS.MAX_INSANITY_DEPTH)));
		}
		if (tSlotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) == 1) {
			tSlotData.setProgress(SAVE_PROGRESS.MAX_ENDLESS_DEPTH, Mathf.Max(tGameData.worldPlaylistIndex, tSlotData.getProgress(SAVE_PROGRESS.MAX_ENDLESS_DEPTH)));
		}
		
		tSlotData.modifyPlayerEndGameStats(pWin, tGameData.desecration, tGameData.currentPlayer, tGameData.playTime, tDesecrationScore, tSlotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) == 1, tGameData.worldPlaylistIndex);
		
		ConstantsPlayer.instance.slotData.testGameplayUnlocks();
		AchievementManager.instance.testAchievements();
		
		// Save data
		ConstantsPlayer.instance.saveSlot();
	}
	
	/// <summary>
	/// Moves the run to its next world. It clears messages, tests per-level achievements, clears
	/// the win flag and level damage, and rebuilds the playlist when leaving the velvet room. Then
	/// it picks the next world, updates the merchant flag and interstitial queue, and either ends
	/// the game at END_GAME or shows the transition, bumps depth when pInc is set and calls
	/// _rebuildWorld.
	/// </summary>
	private void _onNextLevel(bool pInc = true)
	{
		ConstantsUI.instance.clearMessageQueue();
		string tMessage = "";
		
		AchievementManager.instance.testAchievementList(ACHIEVEMENT.LEVEL_NO_DAMAGE, ACHIEVEMENT.ESCAPE_WITH_TIMEOUT);
		
		SolterexCloud.instance.setBool(CLOUD.BOOL_LEVEL_WIN, false);
		
		ConstantsPlayer.instance.gameData.resetLevelDamage();
		if (_lastWorld == WORLD_DEF.VELVET_ROOM) {
			Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.RunBegin, ConstantsPlayer.instance.slotData.defaultSkin.ToString());
			ConstantsPlayer.instance.gameData.buildWorldPlaylist(true);
		}
		
		_playlistItem = ConstantsPlayer.instance.gameData.getNextWorldType(pInc);
		ConstantsBullet.setWorldDef(_playlistItem);
		
		// In endless mode END_GAME is replaced: desecration rises by one, the playlist is rebuilt
		// and its next world is taken with pInc false, so the run carries on at a higher
		// desecration.
		if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) > 0 && _playlistItem == WORLD_DEF.END_GAME) {
			ConstantsPlayer.instance.gameData.desecration++;
			ConstantsPlayer.instance.gameData.buildWorldPlaylist(false);
			_playlistItem = ConstantsPlayer.instance.gameData.getNextWorldType(false);
		}
		
		// Moving to a different world from a real level sets the merchant flag, and staying in the
		// same world or leaving the velvet room clears it. On the first level (_lastWorld NONE)
		// with a new world, neither branch runs and the flag keeps its value.
		if (_playlistItem != _lastWorld && _lastWorld != WORLD_DEF.VELVET_ROOM && _lastWorld != WORLD_DEF.NONE) {
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_ENCOURAGE_MERCHANT_SPAWN, 1);
		} else if (_playlistItem == _lastWorld || _lastWorld == WORLD_DEF.VELVET_ROOM) {
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_ENCOURAGE_MERCHANT_SPAWN, 0);
		}
		
		// The interstitial checks compare _playlistItem with _lastWorld, so they must run before
		// _lastWorld is updated further down.
		_updateInterstitialQueue();
		
		switch (_playlistItem) {
			// Records the win, raises the game-win flag and deletes the saved run. The return
			// skips the rebuild, so the old level and _state stay as they are.
			case WORLD_DEF.END_GAME:
				_calcEndGameStats(true);
				SolterexCloud.instance.setBool(CLOUD.BOOL_GAME_WIN, true);
				AchievementManager.instance.testAchievements();
				ConstantsPlayer.instance.deleteGameData();
				return;	// Game over, let user read their stats.
			
			case WORLD_DEF.VELVET_ROOM:
				break;
			
			default:
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.HAS_PLAYED, 1);
				break;
		}
		
		ConstantsPlayer.instance.gameData.setFlag(FLAG.TIME_RUN_OUT, 0);
		
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.EnterWorld, ConstantsPlayer.instance.gameData.getWorldDepth(_playlistItem), _playlistItem.ToString());
		
		SolterexCloud.instance.sound.setMusicPitch(1, 0.5f);
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.FLOW, "id", FLOW.SHOW_TRANSITION));
		// Setting INITIALIZING makes update call _continueInit, which waits in WAIT_TRANSITION
		// once _rebuildWorld runs below.
		_state = WORLD_STATE._STATE_INITIALIZING;
		
		if (pInc) {
			ConstantsPlayer.instance.gameData.depth++;
			// STAT : normal floors cleared
			ConstantsPlayer.instance.slotData.incrementPlayerFloorsPassed(ConstantsPlayer.instance.slotData.defaultSkin);
		}
		
		// New World, new enemies.
		if (_playlistItem != _lastWorld) {
			// Leaving the velvet room resets depth to 0 after the increment above, so the first
			// real floor is depth 0 and the HUD shows floor 1.
			if (_lastWorld == WORLD_DEF.VELVET_ROOM) ConstantsPlayer.instance.gameData.depth = 0;
			ConstantsPlayer.instance.gameData.recalcGameDifficulty();
			tMessage = "gameplay_message_enter";
		} else {
			tMessage = "gameplay_message_continue";
		}
		
		Debug.Log("[World] World Difficulty : "+ConstantsPlayer.instance.gameData.difficulty);
		
		if (tMessage != "") {
			ConstantsUI.instance.showHudMessage(tMessage, ITEM.NONE, SPRITE.NONE, SolterexCloud.instance.localization.getLocalizationString(ConstantsLevel.instance.getWorldDef(_playlistItem).mapName), ConstantsPlayer.instance.gameData.depth+1);
		}
		
		// Updated before the rebuild so the new level and the next call compare against this
		// world.
		_lastWorld = _playlistItem;
		
		AchievementManager.instance.testAchievements();
		_rebuildWorld();
	}
	
	/// <summary>
	/// Appends a zoom entry and returns it so the caller can later flag it doDelete, as
	/// _setCameraState does with _bossZoom.
	/// </summary>
	private ZoomData _pushZoomStack(float pZoomAmount, float pRate = 0.5f, float pLifetime = -1, bool pOverrideZoom = false) {
		ZoomData tData = new ZoomData(pZoomAmount, pLifetime, pRate, pOverrideZoom);
		_zoomStack.Add(tData);
		return tData;
	}
	
	/// <summary>
	/// Greys the screen as HP drops while below max. With tHealth = HP - 1 in 0..3, the target is
	/// (1 - tHealth / 3) * 0.75, so HP 1 gives 0.75, HP 2 gives 0.5 and HP 3 gives 0.25. HP 4 or
	/// more, HP 0 and full health give 0. A tween starts only when the target changes.
	/// </summary>
	private void _updateScreenGreyscale() {
		float tHealth = SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP)-1;
		float tTarget = 0.0f;
		
		if (!ConstantsPlayer.instance.gameData.playerHealthIsMax() && (tHealth >= 0) && (tHealth < 3)) {
			tTarget = (1f - (tHealth/3f)) * 0.75f;
		}
		
		if (_lastGreyscale != tTarget) {
			_lastGreyscale = tTarget;
			_worldTween.tween(_worldBaseParams, 0.2f, new Dictionary<string, float> { { "baseGreyScale", tTarget } }, true, EASE.LINEAR);
		}
	}
	
	private void _onEventSpawnBullet(WMEvent pEvent) {
		_requestBullet(pEvent.data.getObject<BulletProp>("prop"), pEvent.data.getValue<BulletInfo>("info"));
	}
	
	/// <summary>
	/// Saves the slot, then disposes and nulls the per-level objects. It clears exits, chests, live
	/// pickups and the enemy batch and stops every element tween before the elements are disposed.
	/// Null checks let it run before the first level exists. The camera, zoom stack, world tweener,
	/// buffs and listeners are kept.
	/// </summary>
	private void _destroyWorld()
	{
		ConstantsPlayer.instance.saveSlot();
		
		if (_tileData != null) {
			_tileData.dispose();
			_tileData = null;
		}
		
		if (_collision != null) {
			_collision.dispose();
			_collision = null;
		}
		
		_cameraFocusSecondary = null;
		_cameraFocusMain = null;
		_cameraFocusOverride = null;
		_exits.Clear();
		_chests.Clear();
		
		ConstantsGameplay.instance.clearEnemyBatch();
		
		_elementTween.stopAllTweens();
			
		_player = null;
		_livePickups.Clear();
		
		if (_elementManager != null) {
			_elementManager.dispose();
			_elementManager = null;
		}
		
		if (_worldContainer != null) {
			UnityEngine.Object.Destroy(_worldContainer);
			_worldContainer = null;
			_worldTransform = null;
		}
		
		if (_cacheManager != null) {
			_cacheManager.dispose();
			_cacheManager = null;
		}
		
		if (_quadManager != null) {
			_quadManager.dispose();
			_quadManager = null;
		}
		
		_background = null;
	}
	
	/// <summary>
	/// Tears down the current level and restarts the staged build; update then runs _continueInit
	/// while _state is INITIALIZING.
	/// </summary>
	private void _rebuildWorld() {
		_destroyWorld();
		_initState = INIT_STATE.WAIT_TRANSITION;
	}
	
	/// <summary>
	/// Builds a level over several updates, one stage per call. The stages wait for the transition,
	/// allocate managers and caches, generate tiles and collision, lay the tile layers in slices,
	/// build the quad grid, spawn the player, helpers and map entities in batches, fill caches, and
	/// seed drops and the background. Finally it raises BOOL_LEVEL_GEN_COMPLETE. Stage order
	/// matters: _addEntity needs _quadManager, _cacheManager and _elementManager.
	/// </summary>
	private void _continueInit(float dt) {
		switch (_initState) {
			case INIT_STATE.WAIT_TRANSITION:
				if (SolterexCloud.instance.getBool(CLOUD.BOOL_TRANSITION_OPEN)) {
					_initState = INIT_STATE.ALLOCATE;
				}
				break;
				
			case INIT_STATE.ALLOCATE:
				// Resets the unique tile entity counter before any entity of the new level is
				// created.
				SolterexCloud.instance.setInt(CLOUD.INT_UNQIQUE_TILE_ENT, 0);
				_elementManager = new ElementManager("World", 500);
				
				_worldContainer = new GameObject("World Container");
				_worldTransform = _worldContainer.transform;
				
				_cacheManager = new CacheManager();
				// Each addCache call registers a pool type with a container name and three counts;
				// FILL_CACHES fills them later through processFill.
				_cacheManager.addCache<Bullet>("BulletContainer", 250, 50, 100);
				_cacheManager.addCache<ParticleBase>("ParticleContainer", 100, 40, 100);
				_cacheManager.addCache<PickupDropBase>("DropContainer", _DROP_FILL_MIN, 10, 10);
				_cacheManager.addCache<PickupPotionBase>("PotionContainer", 15, 5, 10);
				_cacheManager.addCache<PickupGoldBase>("GoldContainer", 15, 5, 10);
				_cacheManager.addCache<PickupHealthGlobe>("HealthGlobeContainer", 10, 5, 10);
				_cacheManager.addCache<PickupHealthGlobeLarge>("HealthGlobeLargeContainer", 10, 5, 10);
				_cacheManager.addCache<PickupMagicGlobe>("MagicGlobeContainer", 10, 5, 10);
				_cacheManager.addCache<PickupMagicGlobeLarge>("MagicGlobeLargeContainer", 10, 5, 10);
				_cacheManager.addCache<Shadow>("ShadowContainer", 50, 10, 100);
				_cacheManager.addCache<GroundGlyph>("GroundGlyphContainer", 10, 5, 10);
				_cacheManager.addCache<Laser>("LaserContainer", 10, 5, 10);
				
				_timerAllowed = true;
				
				_initState = INIT_STATE.GENERATE_WORLD;
				break;
			
			case INIT_STATE.GENERATE_WORLD:
				ProceduralGenerator tGenerator = new ProceduralGenerator(_playlistItem);
				// The generator turns the world definition and the run's level seed into tile data
				// and is disposed once that data exists.
				_tileData = tGenerator.createTileData(ConstantsPlayer.instance.gameData.levelSeed);
				tGenerator.dispose();
				tGenerator = null;
				
				_collision = new TileCollisionMap(_tileData);
				ConstantsGameplay.instance.setTileAndCollision(_tileData, _collision);
				// Trigger callbacks from collision go to the _onTrigger methods of this class.
				_collision.setTriggerDelegates(_onTriggerEnter, _onTriggerLeave, _onTriggerInteract, _onTriggerRemain);
				
				_initState = INIT_STATE.LAY_TILES;
				_subInitState = 0;
				// _subIndex -1 tells _applyLayerData to load the first layer on its next call.
				_subIndex = -1;
				_bossNotifyThreshold = 10f;
				
				WorldDefinition tDef = ConstantsLevel.instance.getWorldDef(_playlistItem);
				// Music is queued and the current track faded only when the new world's track
				// differs.
				if (tDef.music != SolterexCloud.instance.sound.currentMusic) {
					SolterexCloud.instance.sound.queueMusic(tDef.music, true);
					SolterexCloud.instance.sound.fadeOutMusic(1);
				}
				
				// The countdown starts full for every level, and resetWorldTimer restores this
				// same value.
				_gameTime = _gameTimeMax = _calculateGameTime(tDef);
				_cameraFocusOffsetY = _cameraFocusOffsetYDefault;
				
				tDef = null;
				break;
			
			case INIT_STATE.LAY_TILES:
				// Lays sub-floor, background and decal on the "Back" sorting layer with offsets 0
				// to 2, then midground and foreground on "Default", with the foreground taking
				// depths from the CUSTOMZ layer. A case repeats on later updates until
				// _applyLayerData reports the layer finished.
				switch (_subInitState) {
					case 0:
						if (_applyLayerData(_tileData, MAP_LAYER.SUB_FLOOR, "Back", 0)) {
							_subInitState = 1;
						}
						break;
						
					case 1:
						if (_applyLayerData(_tileData, MAP_LAYER.BACKGROUND, "Back", 1)) {
							_subInitState = 2;
						}
						break;
						
					case 2:
						if (_applyLayerData(_tileData, MAP_LAYER.DECAL, "Back", 2)) {
							_subInitState = 3;
						}
						break;
						
					case 3:
						if (_applyLayerData(_tileData, MAP_LAYER.MIDGROUND, "Default", 0)) {
							_subInitState = 4;
						}
						break;
						
					case 4:
						if (_applyLayerData(_tileData, MAP_LAYER.FOREGROUND, "Default", 1, MAP_LAYER.CUSTOMZ)) {
							_subInitState = 5;
						}
						break;
					
					case 5:
						// Marks the container static once all tile layers are parented to it.
						_worldContainer.isStatic = true;
						_initState = INIT_STATE.BUILD_QUADS;
						break;
				}
				break;
				
			case INIT_STATE.BUILD_QUADS:
				// The grid covers the map in pixels and tracks player, enemy and collision
				// entities; ConstantsGameplay gets the same instance for its own queries.
				_quadManager = new WorldQuadManager(125, 125, _tileData.widthInPixels, _tileData.heightInPixels, new ENTITY_TYPE[] { ENTITY_TYPE.PLAYER, ENTITY_TYPE.ENEMY, ENTITY_TYPE.COLLISION });
				ConstantsGameplay.instance.quadManager = _quadManager;
				_subInitState = 0;
				_initState = INIT_STATE.ENTITY_INIT;
				break;
			
			case INIT_STATE.ENTITY_INIT:
				switch (_subInitState) {
					case 0:
						// Seeds the "gamegen" stream from the level seed so the random rolls of
						// this stage follow the level seed.
						SolterexCloud.instance.random.setSeed("gamegen", ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_LEVEL_SEED) + 64);
						// Insert player.
						WMIntPoint tStart = _collision.getTriggerTile("player_start")[0].tilePos;
						// The Target is created before the Player because the Player constructor
						// takes it.
						Target tTarget = _addEntity<Target>(new Target());
						_player = _addEntity<Player>(new Player(tStart.x * 32 + 16, tStart.y * 32 + 16, _buffs, _camera, tTarget, _worldTween));
						tTarget = null;
						
						player = _player;
						
						EffectPlayerFireBurst firstburst = new EffectPlayerFireBurst();
						firstburst.init(_player);
						firstburst.render();
						_player.setFireBurst(firstburst);
						_elementManager.addElement<EffectPlayerFireBurst>(firstburst);
						
						_interactText = _addEntity<InteractText>(new InteractText(-1, -1));
						
						// The four followers share one array, so each can see the others, and they
						// hold the exits and chests lists that register events fill.
						FollowerBase[] tFollowers = new FollowerBase[4];
						for (int i = 0; i < tFollowers.Length; ++i) {
							tFollowers[i] = _addEntity<FollowerBase>(new FollowerBase(_player, i, tFollowers, _exits, _chests));
						}
						tFollowers = null;
						
						// Focus and camera snap straight to the player, so a new level opens on
						// the player without easing in.
						_cameraFocusMain = _player.pos;
						_camera.pos.to(_player.pos.x, _player.pos.y, -500);
						
						_subInitState = 1;
						break;
					
					case 1:
						// First Play Test.
						if (_playlistItem != WORLD_DEF.VELVET_ROOM) {
							ConstantsPlayer.instance.saveGameData();	// Save initial data to file.
							_firstPlayTutorialTimer = -1;				// Tutorial already played.
						} else {
							ConstantsPlayer.instance.deleteGameData();	// Clear initial data file.
							_firstPlayTutorialFlow = FLOW.TUTORIAL_OPEN;
							
							if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_DESECRATION_HINT) < 1 && ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.HARDMODE)) {
								_firstPlayTutorialFlow = FLOW.DESECRATION_HINT_OPEN;
							} else if (ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.FIRST_DEATH)) {
								_firstPlayTutorialTimer = -1;				// Tutorial already played.
							}
						}
						
						// Entities array should be appropriately sized.
						_elementManager.enlargeArrayTo(_tileData.entity.Count + 200);
						
						_subInitState = 2;
						_subIndex = 0;
						break;
					
					case 2:
						// Spawn entities in groups.
						int tCount = 5;
						while (_subIndex < _tileData.entity.Count) {
							_addEntityData(_tileData.entity[_subIndex]);
							_subIndex++;
							if (tCount-- < 0) return;
						}
						
						_subInitState = 0;
						_initState = INIT_STATE.FILL_CACHES;
						break;
				}
				break;
			
			case INIT_STATE.FILL_CACHES:
				// Fills cache pools over several updates, with 10 passed to processFill per call,
				// until it reports done.
				if (_cacheManager.processFill(10)) {
					_initState = INIT_STATE.EXTRA_INIT;
				}
				break;
			
			case INIT_STATE.EXTRA_INIT:
				// The drop seed comes from a "levelgen" stream seeded from the level seed, so it
				// follows the level seed too.
				SolterexCloud.instance.random.setSeed("levelgen", ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_LEVEL_SEED) + 128);
				ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_DROP_SEED, SolterexCloud.instance.random.getRandomInt(1, 257890, "levelgen"));
				
				Debug.Log("Drop Seed: "+ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DROP_SEED));
				ConstantsEvent.instance.writeDiskLog("");
				ConstantsEvent.instance.writeDiskLog("New Game ******");
				ConstantsEvent.instance.writeDiskLog("Seed: "+ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_LEVEL_SEED) + "\t\tItem: "+ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DROP_SEED));
				
				_background = _elementManager.addElement<BackgroundScroller>(new BackgroundScroller(_tileData.def.baseWorld()));
				
				// Boss worlds start with exits disabled.
				if (_tileData.def.isBossWorld()) {
					ConstantsEvent.instance.exitDisable();
				}
				
				_background.root.layer = 9;
				_background.render();
				
				_initState = INIT_STATE.FINAL;
				break;
			
			case INIT_STATE.FINAL:
				SolterexCloud.instance.setBool(CLOUD.BOOL_LEVEL_GEN_COMPLETE, true);
				_initState = INIT_STATE.COMPLETE;
				// The level seed flag is set to -1 once the level is built.
				ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_LEVEL_SEED, -1);
				break;
			
			case INIT_STATE.COMPLETE:
				// DO NOTHING
				break;
		}
	}
	
	/// <summary>
	/// 180 s scaled by 5% per desecration point, the world's time multiplier and 1.5. Desecration 3
	/// with multiplier 1 gives 180 * 1.15 * 1.5 = 310.5 s.
	/// </summary>
	private float _calculateGameTime(WorldDefinition tDef) {
		return _MAX_LEVEL_TIME * (1 + ConstantsPlayer.instance.gameData.desecration * 0.05f) * tDef.timeLimitMultiplier * 1.5f;
	}
	
	/// <summary>
	/// Shared path into the level for a TileEntity. It gives the entity the current player and the
	/// element tweener, registers it in the quad grid, attaches a cached shadow when it has one,
	/// renders it and adds it to the element manager, returning what addElement returns. It needs
	/// _quadManager, _cacheManager and _elementManager, so it cannot run before BUILD_QUADS.
	/// </summary>
	private T _addEntity<T>(T pTileElement) where T : TileEntity
	{
		pTileElement.setPlayer(_player);
		pTileElement.setTween(_elementTween);
		
		_quadManager.addEntityToQuad(pTileElement);
		if (pTileElement.hasShadow) {
			Shadow tShadow = _cacheManager.requestElement<Shadow>();
			tShadow.init(pTileElement);
			tShadow.render();
			pTileElement.setShadow(tShadow);
			_elementManager.addElement<Shadow>(tShadow);
		}
		pTileElement.render();
		
		return _elementManager.addElement<T>(pTileElement);
	}
	
	/// <summary>
	/// Lays one map layer as static sprite elements, a slice of columns per call, and returns true
	/// when the layer is finished. A _subIndex of -1 starts a new layer and loads its data; any
	/// other value resumes at that column. The finishing call sets _subIndex back to -1 for the
	/// next layer.
	/// </summary>
	private bool _applyLayerData(ProceduralMapData pData, MAP_LAYER pLayerName, string pSortLayer, int pSortOffset, MAP_LAYER pCustomLayerZ = MAP_LAYER.NONE)
	{
		if (_subIndex == -1) {
			_subIndex = 0;
			_subLayerData = pData.layer[pLayerName];
			
			if (pCustomLayerZ != MAP_LAYER.NONE) {
				_subLayerCustomZ = pData.layer[pCustomLayerZ];
			} else {
				_subLayerCustomZ = null;
			}
		}
		
		// tLoops is tested before its decrement, so three columns are laid per call before
		// _subIndex saves the next column and the method returns false.
		int tLoops = 1;
		Element tElement;
		ASSET tAsset;
		SPRITE tSprite;
		int tY = 0;
		int tZ = 0;
		
		for (int i = _subIndex; i < _subLayerData.width; ++i)
		{
			for (int j = 0; j < _subLayerData.height; ++j)
			{
				if (_subLayerData.getTileIndex(i, j) > -1) {
					tSprite = SPRITE.NONE;
					
					// The tile index is appended to the world's filename to look up an ASSET, and
					// failing that a SPRITE; tiles with neither are skipped.
					tAsset = WMUtils.stringToEnum<ASSET>(pData.def.filename+_subLayerData.getTileIndex(i, j));
					if (tAsset == ASSET.NONE) {
						tSprite = WMUtils.stringToEnum<SPRITE>(pData.def.filename+_subLayerData.getTileIndex(i, j));
						
						if (tSprite == SPRITE.NONE) {
							continue;
						}
					}
					
					tY = Mathf.FloorToInt(j*32 + 16);
					tElement = new Element(tAsset, tSprite, "", i*32 + 16, tY);
					tElement.setSortingLayer(pSortLayer);
					
					// Depth is the tile's pixel y, or the CUSTOMZ value when that layer has a tile
					// there, plus 32 * offset + 16. Example: row 4 (y 144) with offset 2 gives 144
					// + 64 + 16 = 224.
					tZ = tY;
					if (_subLayerCustomZ != null && _subLayerCustomZ.getTileIndex(i, j) != -1) {
						tZ = _subLayerCustomZ.getTileIndex(i, j);
					}
					tZ += 32 * pSortOffset + 16;
					tElement.setRenderDepth(tZ);
					
					tElement.render();
					tElement.rootTransform.parent = _worldTransform;
					tElement.root.isStatic = true;
				}
			}
			if (tLoops-- < 0) {
				_subIndex = i + 1;
				return false;
			}
		}
		
		_subIndex = -1;
		return true;
	}
	
	/// <summary>
	/// Handles interact presses during gameplay, ignoring them while paused, while the player is
	/// dead or while a message is open. Otherwise collision runs the player's interaction, which
	/// can reach _onTriggerInteract through the delegates set in GENERATE_WORLD.
	/// </summary>
	protected virtual void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (ConstantsApp.isPaused) return;
		
		switch (_state) {
			case WORLD_STATE._STATE_INITIALIZING:
				break;
			
			case WORLD_STATE._STATE_GAMEPLAY:
				switch (pPhase) {
					case INPUT_PHASE.DOWN:
						switch (pInput) {
							case INPUT_TYPE.PLAYER_INTERACT:
								if (_player.isDead()) return;
								
								if (!SolterexCloud.instance.getBool(CLOUD.BOOL_MESSAGE_OPEN)) {
									_collision.runPlayerInteraction();
								}
								break;
						}
						break;
				}
				break;
		}
	}
	
	
	/// <summary>
	/// Takes a glyph from its pool and initialises it with the world tweener; the caller adds it to
	/// the element manager.
	/// </summary>
	private GroundGlyph _requestGlyph(float pX, float pY, Color pColor, SPRITE pBright, SPRITE pDim, GLYPH_POWER pPower) {
		GroundGlyph tReturn = _cacheManager.requestElement<GroundGlyph>();
		tReturn.init(pX, pY, pColor, _worldTween, pBright, pDim, pPower);
		return tReturn;
	}
	
	/// <summary>
	/// Returns null without touching the cache when the particle type has no prop.
	/// </summary>
	private ParticleBase _requestParticle(WMPoint pSource, PARTICLE_TYPE pType, float pAngle, float pX, float pY, float pDelay, float pOX, float pOY, Color pColor, float pZ) {
		ParticleProp tProp = ConstantsParticle.instance.getProp(pType);
		if (tProp == null) {
			tProp = null;
			return null;
		}
		
		ParticleBase tElement = _cacheManager.requestElement<ParticleBase>();
		tElement.init(pSource, pAngle, pX, pY, pDelay, pOX, pOY, tProp, 0, pColor, pZ);
		tProp = null;
		
		return _addEntity<ParticleBase>(tElement);
	}
	
	/// <summary>
	/// Pickup requests follow one sequence: take a cached element, initialise it, record it in
	/// _livePickups so later drops avoid its tile, and add it to the level.
	/// </summary>
	private PickupDropBase _requestItem(ITEM pType, float pX, float pY)
	{
		PickupDropBase tReturn = _requestCached<PickupDropBase>();
		tReturn.init(pType, pX, pY);
		_livePickups.Add(tReturn);
		return _addEntity<PickupDropBase>(tReturn);
	}
	
	private PickupPotionBase _requestPotion(float pX, float pY, POTION_TYPE pType)
	{
		PickupPotionBase tReturn = _requestCached<PickupPotionBase>();
		tReturn.init(pX, pY, pType);
		_livePickups.Add(tReturn);
		return _addEntity<PickupPotionBase>(tReturn);
	}
	
	private PickupGoldBase _requestGold(float pX, float pY)
	{
		PickupGoldBase tReturn = _requestCached<PickupGoldBase>();
		tReturn.init(pX, pY);
		_livePickups.Add(tReturn);
		return _addEntity<PickupGoldBase>(tReturn);
	}
	
	private PickupHealthGlobe _requestHealthGlobe(float pX, float pY)
	{
		PickupHealthGlobe tReturn = _requestCached<PickupHealthGlobe>();
		tReturn.init(pX, pY);
		_livePickups.Add(tReturn);
		return _addEntity<PickupHealthGlobe>(tReturn);
	}
	
	private PickupHealthGlobeLarge _requestHealthGlobeLarge(float pX, float pY)
	{
		PickupHealthGlobeLarge tReturn = _requestCached<PickupHealthGlobeLarge>();
		tReturn.init(pX, pY);
		_livePickups.Add(tReturn);
		return _addEntity<PickupHealthGlobeLarge>(tReturn);
	}
	
	private PickupMagicGlobe _requestMagicGlobe(float pX, float pY)
	{
		PickupMagicGlobe tReturn = _requestCached<PickupMagicGlobe>();
		tReturn.init(pX, pY);
		_livePickups.Add(tReturn);
		return _addEntity<PickupMagicGlobe>(tReturn);
	}
	
	private PickupMagicGlobeLarge _requestMagicGlobeLarge(float pX, float pY)
	{
		PickupMagicGlobeLarge tReturn = _requestCached<PickupMagicGlobeLarge>();
		tReturn.init(pX, pY);
		_livePickups.Add(tReturn);
		return _addEntity<PickupMagicGlobeLarge>(tReturn);
	}
	
	/// <summary>
	/// Takes a pooled entity and gives it the element tweener before its init runs.
	/// </summary>
	private T _requestCached<T>() where T : TileEntity, ICacheableElement, new()
	{
		T tReturn = _cacheManager.requestElement<T>();
		tReturn.setTween(_elementTween);
		return tReturn;
	}
	
	private Bullet _requestBullet(BulletProp pProp, BulletInfo pInfo) {
		Bullet tElement = _cacheManager.requestElement<Bullet>();
		tElement.init(pProp, pInfo);
		return _addEntity<Bullet>(tElement);
	}
	
	/// <summary>
	/// Takes a pooled laser, initialises it from the caller's arguments and adds it to the level;
	/// ConstantsEvent calls this through the laser delegate.
	/// </summary>
	private Laser _requestLaser(TileEntity pSource, TileEntity pTarget, TARGET_TYPE pTargets, float pDamageOverride, float pDamageMod, LaserProp pProp, bool pManaRegen, bool pAccelerating) {
		Laser tLaser = _cacheManager.requestElement<Laser>();
		tLaser.init(pSource, pTarget, pTargets, pDamageOverride, pDamageMod, pProp, pManaRegen, pAccelerating);
		return _addEntity<Laser>(tLaser);
	}
	
	/// <summary>
	/// Builds a map entity by reflection from its class with an (x, y) constructor. Data without a
	/// class is skipped, and custom data and a positive special status are applied before the
	/// entity enters the level.
	/// </summary>
	private void _addEntityData(EntityData pData) {
		if (pData.entityClass == null) return;
		
		TileEntity tTile = Activator.CreateInstance(pData.entityClass, new object[] { pData.x, pData.y }) as TileEntity;
		if (pData.customData != null) tTile.customInit(pData.customData);
		if (pData.specialStatus > 0) tTile.specialStatusInit(pData.specialStatus);
		_addEntity<TileEntity>(tTile);
		tTile = null;
	}
	
	/// <summary>
	/// Adds the overlay pulse that start plays when gameplay begins.
	/// </summary>
	private void _worldStartPulse()
	{
		OverlayManager.instance.addParams(new OverlayParams(10, 2, 5, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.4f, -999, "", PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
	}
	
	/// <summary>
	/// No trigger names are handled on enter or leave.
	/// </summary>
	private void _onTriggerEnter(string pTrigger, float pX, float pY) {
		switch (pTrigger) {
			default:
				break;
		}
	}
	
	private void _onTriggerLeave(string pTrigger, float pX, float pY) {
		switch (pTrigger) {
			default:
				break;
		}
	}
	
	/// <summary>
	/// Parlor triggers play a book sound, with a click for stats and character info, and open their
	/// screens. special_lam acts while RITUAL_COMPLETE is unset: it sets the flag, spawns four
	/// glyphs 50 px around the player at delays of 0, 0.4, 0.8 and 1.2 s, and shows a message after
	/// 1.6 s.
	/// </summary>
	private void _onTriggerInteract(string pTrigger, float pX, float pY) {
		switch (pTrigger) {
			case "parlor_tutorial":
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 1, true, false);
				ConstantsApp.dispatchFlowEvent(FLOW.TUTORIAL_OPEN);
				break;
				
			case "parlor_stats":
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 1, true, false);
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_buttonclick, 0.5f, true, false);
				ConstantsApp.dispatchFlowEvent(FLOW.OPEN_STAT_SCREEN);
				break;
				
			case "parlor_unlocks":
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 1, true, false);
				ConstantsApp.dispatchFlowEvent(FLOW.UNLOCKS_OPEN);
				break;
				
			case "parlor_bestiary":
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 1, true, false);
				ConstantsApp.dispatchFlowEvent(FLOW.BESTIARY_OPEN);
				break;
				
			case "parlor_items":
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 1, true, false);
				ConstantsApp.dispatchFlowEvent(FLOW.ITEMS_OPEN);
				break;
				
			case "parlor_hardmode_interact":
				ConstantsApp.dispatchFlowEvent(FLOW.GAMEMODE_OPEN);
				break;
				
			case "parlor_char_info":
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_book_open, 1, true, false);
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_buttonclick, 0.5f, true, false);
				ConstantsApp.dispatchFlowEvent(FLOW.CHAR_INFO_SELECT_OPEN);
				break;
				
			// Special World Collision
			case "special_lam":
				if (ConstantsPlayer.instance.gameData.getFlag(FLAG.RITUAL_COMPLETE) > 0) {
					break;
				}
				
				ConstantsPlayer.instance.gameData.setFlag(FLAG.RITUAL_COMPLETE, 1);
				ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_fear1, SPRITE.sprite_effect_ability_glyph_fear2, -50, 0);
				ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_fear1, SPRITE.sprite_effect_ability_glyph_fear2, 0, -50, 0.4f);
				ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_fear1, SPRITE.sprite_effect_ability_glyph_fear2, 50, 0, 0.8f);
				ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_fear1, SPRITE.sprite_effect_ability_glyph_fear2, 0, 50, 1.2f);
				
				_timer(() => {
					
					ConstantsUI.instance.showHudMessage("gameplay_message_rite");
				}, 1.6f);
				break;
		}
	}
	
	/// <summary>
	/// Called while the player stays in a trigger, it sets the prompt with a y offset of -24 for
	/// the tutorial and -48 for the others. update clears the prompt before collision runs, so it
	/// disappears once the player leaves.
	/// </summary>
	private void _onTriggerRemain(string pTrigger, float pX, float pY) {
		switch (pTrigger) {
			case "parlor_tutorial":
				_setInteractText("player_int_view_tutorial", pX, pY, -24, 0);
				break;
				
			case "parlor_stats":
				_setInteractText("player_int_view_stats", pX, pY, -48, 0);
				break;
				
			case "parlor_unlocks":
				_setInteractText("player_int_unlocks", pX, pY, -48, 0);
				break;
				
			case "parlor_bestiary":
				_setInteractText("player_int_bestiary", pX, pY, -48, 0);
				break;
				
			case "parlor_items":
				_setInteractText("player_int_items", pX, pY, -48, 0);
				break;
				
			case "parlor_hardmode_interact":
				_setInteractText("player_int_portal_computer", pX, pY, -48, 0);
				break;
				
			case "parlor_char_info":
				_setInteractText("player_int_parlor_char_info", pX, pY, -48, 0);
				break;
				
			case "special_lam":
				if (ConstantsPlayer.instance.gameData.getFlag(FLAG.RITUAL_COMPLETE) < 1) {
					_setInteractText("player_int_world_rite", pX, pY, -48, 0);
				}
				break;
		}
	}
	
	private void _setInteractText(string pString, float pX, float pY, float pOy, int pSortYMod) {
		_interactText.setTitleInteractText(pString, pX, pY, pOy, pSortYMod);
	}
	
	/// <summary>
	/// Queues story interstitials on a level change in tiers: the main quest chain, then death
	/// milestones, then character dialogue, then random chatter. The last three tiers run only when
	/// nothing is queued yet.
	/// </summary>
	private void _updateInterstitialQueue() {
				
		// A main-quest step fires when QUEST_MAIN equals its index and the depth and world
		// conditions match, then raises QUEST_MAIN by one; the else-if chain lets at most one main
		// step fire per call.
		if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 0, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.NONE, WORLD_DEF.VELVET_ROOM)) {
			// First time leaving the parlor?
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_1);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 1);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 1, SAVE_PROGRESS.NONE, 0, 3)) {
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_2);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 2);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 2, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.WORLD2, WORLD_DEF.WORLD1_BOSS)) {
			// First time arriving world 2 (after its boss)
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_3);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 3);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 3, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.WORLD3, WORLD_DEF.WORLD2_BOSS)) {
			// First time arriving world 3 (after its boss)
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_4);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 4);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 4, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.WORLD6, WORLD_DEF.WORLD3_BOSS)) {
			// First time arriving world 6 (after killing world 3's boss monster)
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_5);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 5);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 5, SAVE_PROGRESS.NONE, 0, 1, WORLD_DEF.WORLD6)) {
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_6);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 6);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 6, SAVE_PROGRESS.NONE, 0, 2, WORLD_DEF.WORLD6)) {
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_7);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 7);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 7, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.WORLD6_BOSS)) {
			// First time arriving at the optimization block?
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_8);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 8);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 8, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.END_GAME, WORLD_DEF.WORLD6_BOSS)) {
			// First time arriving the end game portal?
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_9);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 9);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 9, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.NONE, WORLD_DEF.VELVET_ROOM)) {
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_10);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 10);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 10, SAVE_PROGRESS.NONE, 0, 2, WORLD_DEF.NONE, WORLD_DEF.NONE)) {
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_11);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 11);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 11, SAVE_PROGRESS.NONE, 0, 3, WORLD_DEF.NONE, WORLD_DEF.NONE)) {
			ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_12);
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 12);
		}
		else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_MAIN, 12, SAVE_PROGRESS.NONE, 0, 0, WORLD_DEF.NONE, WORLD_DEF.NONE) && _playlistItem != WORLD_DEF.VELVET_ROOM) {
			if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_MAIN_COUNTER) > 7) {
				ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_MAIN_13);
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN, 14); // don't show this one again!
			} else {
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_MAIN_COUNTER, ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_MAIN_COUNTER)+1);
			}
		}
		
		if (!ConstantsPlayer.instance.slotData.hasQueuedInterstitial()) {
			// Death dialogues fire on leaving the velvet room once losses reach 1, 5, 12 and 22,
			// one step per call.
			if (_checkQuestCondition(SAVE_PROGRESS.QUEST_DIE, 0, SAVE_PROGRESS.LOSSES, 1, 0, WORLD_DEF.NONE, WORLD_DEF.VELVET_ROOM)) {
				// first time dying
				ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_DIE_1);
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_DIE, 1);
			}
			else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_DIE, 1, SAVE_PROGRESS.LOSSES, 5, 0, WORLD_DEF.NONE, WORLD_DEF.VELVET_ROOM)) {
				// fifth death
				ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_DIE_2);
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_DIE, 2);
			}
			else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_DIE, 2, SAVE_PROGRESS.LOSSES, 12, 0, WORLD_DEF.NONE, WORLD_DEF.VELVET_ROOM)) {
				// twelfth death
				ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_DIE_3);
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_DIE, 3);
			}
			else if (_checkQuestCondition(SAVE_PROGRESS.QUEST_DIE, 3, SAVE_PROGRESS.LOSSES, 22, 0, WORLD_DEF.NONE, WORLD_DEF.VELVET_ROOM)) {
				// twenty-second death
				ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.QUEST_DIE_4);
				ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_DIE, 4);
			}
		}
		
		// With higher priority to player unlock than the other conditions:
		if (!ConstantsPlayer.instance.slotData.hasQueuedInterstitial() && _playlistItem != WORLD_DEF.VELVET_ROOM && _lastWorld != WORLD_DEF.VELVET_ROOM) {
			// Character dialogue follows the first cosmetic dropped in this run, and it is skipped
			// on trips into or out of the velvet room.
			switch (ConstantsPlayer.instance.gameData.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC)) {
				case ITEM.COSMETIC_SCAR:
					_updateQuestConditionCharacter(PLAYER_TYPE.SCAR, SAVE_PROGRESS.QUEST_SCAR, INTERSTITIAL_ID.CHARACTER_SCAR);
					break;
				
				case ITEM.COSMETIC_WOMAN:
					_updateQuestConditionCharacter(PLAYER_TYPE.SEEKER, SAVE_PROGRESS.QUEST_SEEKER, INTERSTITIAL_ID.CHARACTER_SEEKER);
					break;
				
				case ITEM.COSMETIC_SCIENTIST:
					_updateQuestConditionCharacter(PLAYER_TYPE.SCIENTIST,SAVE_PROGRESS.QUEST_SCIENTIST, INTERSTITIAL_ID.CHARACTER_SCIENTIST);
					break;
				
				case ITEM.COSMETIC_PRIEST:
					_updateQuestConditionCharacter(PLAYER_TYPE.PRIEST, SAVE_PROGRESS.QUEST_PRIEST, INTERSTITIAL_ID.CHARACTER_PRIEST);
					break;
				
				case ITEM.COSMETIC_STARCREEP:
					_updateQuestConditionCharacter(PLAYER_TYPE.STARCREEP, SAVE_PROGRESS.QUEST_STARCREEP, INTERSTITIAL_ID.CHARACTER_STARCREEP);
					break;
				
				case ITEM.COSMETIC_BRAWLER:
					_updateQuestConditionCharacter(PLAYER_TYPE.BRAWLER, SAVE_PROGRESS.QUEST_BRAWLER, INTERSTITIAL_ID.CHARACTER_BRAWLER);
					break;
				
				case ITEM.COSMETIC_EYE:
					_updateQuestConditionCharacter(PLAYER_TYPE.EYE, SAVE_PROGRESS.QUEST_EYE, INTERSTITIAL_ID.CHARACTER_EYE);
					break;
				
				case ITEM.COSMETIC_HORROR:
					_updateQuestConditionCharacter(PLAYER_TYPE.HORROR, SAVE_PROGRESS.QUEST_HORROR, INTERSTITIAL_ID.CHARACTER_HORROR);
					break;
				
				case ITEM.COSMETIC_SKELETON_KING:
					_updateQuestConditionCharacter(PLAYER_TYPE.SKELETON_KING, SAVE_PROGRESS.QUEST_SKELE_KING, INTERSTITIAL_ID.CHARACTER_SKELE_KING);
					break;
				
				case ITEM.COSMETIC_EMBALMER:
					_updateQuestConditionCharacter(PLAYER_TYPE.EMBALMER, SAVE_PROGRESS.QUEST_EMBALMER, INTERSTITIAL_ID.CHARACTER_EMBALMER);
					break;
			}
		}
		
		// With highest priority to the chances on level skip to queue a chatter watch Interstitial (unless player has unlocked something)
		if (!ConstantsPlayer.instance.slotData.hasQueuedInterstitial() && _playlistItem != WORLD_DEF.VELVET_ROOM && _lastWorld != WORLD_DEF.VELVET_ROOM && _lastWorld != WORLD_DEF.END_GAME) {
			// Counts QUEST_CHATTER down once per qualifying level change. At zero or below it
			// queues a weighted random chatter and restarts the countdown with getRandomInt(2, 4);
			// after three such chatters, CHATTER_ID_EXPO is queued instead. The EXPO branch leaves
			// the countdown at or below zero, so the next qualifying change queues chatter again.
			ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_CHATTER, ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_CHATTER)-1);
			if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_CHATTER) <= 0) {
				if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_CHATTER_EXPO) >= 3) {
					ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_CHATTER_EXPO, 0);
					ConstantsPlayer.instance.slotData.queueInterstitial(INTERSTITIAL_ID.CHATTER_ID_EXPO);
				} else {
					ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_CHATTER_EXPO, ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.QUEST_CHATTER_EXPO)+1);
					ConstantsPlayer.instance.slotData.queueInterstitial(SolterexCloud.instance.random.getWeight<INTERSTITIAL_ID>("chatter"));
					ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.QUEST_CHATTER, SolterexCloud.instance.random.getRandomInt(2, 4));
				}
			}
		}
	}
	
	/// <summary>
	/// Every given filter must pass: the 1-based depth of the target world must be at least
	/// pWorldDepth, the target and previous worlds must match, and the anger level must match. Then
	/// the first progress value must equal pValue1 and, when a second flag is given, the second
	/// must be at least pValue2. Example: pWorldDepth 3 passes when getWorldDepth returns 2 or
	/// more.
	/// </summary>
	private bool _checkQuestCondition(SAVE_PROGRESS pProgressFlag1, int pValue1, SAVE_PROGRESS pProgressFlag2 = SAVE_PROGRESS.NONE, int pValue2 = 0, int pWorldDepth = 0, WORLD_DEF pWorldGoingTo = WORLD_DEF.NONE, WORLD_DEF pWorldLeaving = WORLD_DEF.NONE, int pAngerLevel = -1)
	{
		// Check depth conditions.
		if (pWorldDepth > 0 && ConstantsPlayer.instance.gameData.getWorldDepth(_playlistItem)+1 < pWorldDepth) return false;
		
		// Check world to world conditions.
		if (pWorldGoingTo != WORLD_DEF.NONE && _playlistItem != pWorldGoingTo) return false;
		if (pWorldLeaving != WORLD_DEF.NONE && _lastWorld != pWorldLeaving) return false;
		
		// Anger level condition
		if (pAngerLevel > -1 && pAngerLevel != ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ID_ANGER_LEVEL)) return false;
		
		if (ConstantsPlayer.instance.slotData.getProgress(pProgressFlag1) == pValue1) {
			if (pProgressFlag2 == SAVE_PROGRESS.NONE) {
				return true;
			} else if (ConstantsPlayer.instance.slotData.getProgress(pProgressFlag2) >= pValue2) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Steps a character's quest through five dialogues as floors passed with that character reach
	/// 5, 12, 20, 31 and 42, one state per call. A state of 5 or more means finished. Returns false
	/// only when finished; otherwise true, even when nothing was queued.
	/// </summary>
	private bool _updateQuestConditionCharacter(PLAYER_TYPE pType, SAVE_PROGRESS pProgressFlag, INTERSTITIAL_ID pId)
	{
		int tFloorsPassed = ConstantsPlayer.instance.slotData.getPlayerFloorsPassed(pType);
		int tCurrentState = ConstantsPlayer.instance.slotData.getProgress(pProgressFlag);
		
		// We are currently unlocked so return out.
		if (tCurrentState >= 5) return false;
		
		// Go to each state and determine if we should show the dialog for it.
		if (tCurrentState == 0 && tFloorsPassed >= 5) {
			// first time
			ConstantsPlayer.instance.slotData.setProgress(pProgressFlag, 1);
			ConstantsPlayer.instance.slotData.queueInterstitial(pId);
		} else if (tCurrentState == 1 && tFloorsPassed >= 12) {
			// second time
			ConstantsPlayer.instance.slotData.setProgress(pProgressFlag, 2);
			ConstantsPlayer.instance.slotData.queueInterstitial(pId);
		} else if (tCurrentState == 2 && tFloorsPassed >= 20) {
			// third time
			ConstantsPlayer.instance.slotData.setProgress(pProgressFlag, 3);
			ConstantsPlayer.instance.slotData.queueInterstitial(pId);
		} else if (tCurrentState == 3 && tFloorsPassed >= 31) {
			// fourth time
			ConstantsPlayer.instance.slotData.setProgress(pProgressFlag, 4);
			ConstantsPlayer.instance.slotData.queueInterstitial(pId);
		} else if (tCurrentState == 4 && tFloorsPassed >= 42) {
			// fifth time
			ConstantsPlayer.instance.slotData.setProgress(pProgressFlag, 5);
			ConstantsPlayer.instance.slotData.queueInterstitial(pId);
		}		
		return true;
	}
}
