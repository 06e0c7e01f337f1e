/*
 * Runs a boss fight in which a face model with two eyes, a nose and a mouth wakes when the player
 * comes within range, then moves through a one-way chain of health-triggered states. In the two
 * FOLLOW states, _updatePhase alternates between a weighted random attack phase and a short
 * breather. In the two BULLET states, _updateEnemy fires fixed rotating volleys from the face
 * parts until the next health threshold is crossed. On the first update, the model is re-parented
 * under a lazily created wrapper. That wrapper carries the scale and the turning toward
 * _targetPos, and the tweened wrapperScale property resizes it between states and on death.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyW6BossTheIdInsane : EnemyBossBase
{
    /// <summary>
    /// Phases BRACE, SPIRAL_CENTER, GAZE_CIRCLE and BARF are drawn only in FOLLOW_1, and the next
    /// four only in FOLLOW_2. BREATHER separates every pair of draws, and BREATHER_LONG is set only
    /// on entering FOLLOW_2.
    /// </summary>
    private enum PHASE
    {
        BRACE, // 0
        SPIRAL_CENTER, // 1
        BREATHER, // 2
        GAZE_CIRCLE, // 3
        BARF, // 4

        GAZE_CIRCLE_LASER, // 5
        SMITE_RANDOM, // 6

        BRACE2, // 7
        SPIRAL_CENTER2, // 8

        BREATHER_LONG, // 9
    }

    /// <summary>
    /// States advance one way in the order listed: PRE to FOLLOW_1 on aggro, then BULLET_1,
    /// FOLLOW_2 and BULLET_2 as health falls below 75%, 65% and 15% of _baseHealth; nothing leaves
    /// BULLET_2.
    /// </summary>
    private enum STATE
    {
        PRE,
        FOLLOW_1,
        BULLET_1,
        FOLLOW_2,
        BULLET_2,
    }

    /// <summary>
    /// Distance passed to _quickIsPlayerInRange while in PRE; the fight does not start until the
    /// player is this close.
    /// </summary>
    private const float _AGGRO_RANGE = 350f;
    private const string _ATTACK_WEIGHT_ID = "boss6theidinsaneweight";
    /// <summary>
    /// Keys of the two weighted phase tables filled in the constructor and read by _pickNewPhase,
    /// one table per FOLLOW state.
    /// </summary>
    private const string _PHASE_WEIGHT_FOLLOW_1 = "boss6theidinsane_phase_weight_follow1";
    private const string _PHASE_WEIGHT_FOLLOW_2 = "boss6theidinsane_phase_weight_follow2";

    private Transform _leftEye;
    private Transform _rightEye;
    private Transform _nose;
    private Transform _mouth;
    private GameObject _light;
    private GameObject _wrapper;
    private Transform _wrapperTransform;

    /// <summary>
    /// Fixed order left eye, right eye, mouth, nose, which SMITE_RANDOM cycles through with
    /// _transformIndex.
    /// </summary>
    private List<Transform> _allTransforms;

    /// <summary>
    /// One fire-burst effect per face part; every fire helper pulses the entry for its transform,
    /// so only the four parts added in the constructor can be used as sources.
    /// </summary>
    private Dictionary<Transform, TransformFireBurst> _firingParticles;
    /// <summary>
    /// At most one live laser per face part, created on first fire and removed by
    /// _stopLaserFromTransform, so a later fire builds a fresh one.
    /// </summary>
    private Dictionary<Transform, Laser> _lasers;

    private PHASE _phase;
    private STATE _state;

    private Vector3 _positionOrigin;
    private Vector3 _rotationOrigin;
    /// <summary>
    /// Point the wrapper turns toward in the FOLLOW states; Vector3.zero, set during BREATHER, is
    /// treated as "hold the current rotation".
    /// </summary>
    private Vector3 _targetPos;

    /// <summary>
    /// Two countdowns shared by every phase and BULLET state; each phase or state seeds them on
    /// entry, and a value of -1 makes the first shot happen on the next update.
    /// </summary>
    private float _attackResetFast;
    private float _attackResetSlow;

    /// <summary>
    /// Counts down only inside _updatePhase, so it is frozen during PRE and the BULLET states.
    /// </summary>
    private float _phaseTimer;

    /// <summary>
    /// Running aim angle in degrees used by the spiral and gaze phases; each of those phases seeds
    /// it in _setPhase and then advances it per second.
    /// </summary>
    private float _angle;

    private float _wrapperScale;

    /// <summary>
    /// Makes sure the boss music is queued only once, on the first phase that is not BREATHER.
    /// </summary>
    private bool _musicQueued;

    /// <summary>
    /// Index into _allTransforms for SMITE_RANDOM, wrapped with the list count.
    /// </summary>
    private int _transformIndex;
    /// <summary>
    /// Cycle counter for the BULLET states, taken mod 3 in BULLET_1 and mod 9 in BULLET_2.
    /// </summary>
    private int _offset;

    /// <summary>
    /// Starts untargetable and sleeping, with scale 75 and a fixed tilt, and looks the face parts
    /// up by scene object name. _lasers must exist before _setState runs, because _setState calls
    /// _stopAllLasers.
    /// </summary>
    public EnemyW6BossTheIdInsane(float pX, float pY) : base(pX, pY + 75f)
    {
        _activeOffscreen = true;
        _targetable = false;

        _wrapper = null;

        _rotationOrigin = new Vector3(-70f, 180f, 0f);

        _musicQueued = false;

        _specialDeathDuration = 4f;

        SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);

        _wrapperScale = 75f;
        rootTransform.localScale = new Vector3(_wrapperScale, _wrapperScale, _wrapperScale);
        rootTransform.localRotation = Quaternion.Euler(_rotationOrigin);
        _positionOrigin = new Vector3(pX, -pY - 175f, 400f);
        rootTransform.localPosition = _positionOrigin;

        _leftEye = GameObject.Find("left_eye").transform;
        _rightEye = GameObject.Find("right_eye").transform;
        _nose = GameObject.Find("nose").transform;
        _mouth = GameObject.Find("mouth").transform;

        _allTransforms = new List<Transform>()
        {
            _leftEye,
            _rightEye,
            _mouth,
            _nose,
        };

        _lasers = new Dictionary<Transform, Laser>();

        _firingParticles = new Dictionary<Transform, TransformFireBurst>();
        _firingParticles.Add(_leftEye, ConstantsEvent.instance.spawnTransformBurst(_leftEye));
        _firingParticles.Add(_rightEye, ConstantsEvent.instance.spawnTransformBurst(_rightEye));
        _firingParticles.Add(_nose, ConstantsEvent.instance.spawnTransformBurst(_nose));
        _firingParticles.Add(_mouth, ConstantsEvent.instance.spawnTransformBurst(_mouth));

        _light = SolterexCloud.instance.assets.getAsset(ASSET.FillLight);
        _light.transform.localRotation = Quaternion.Euler(-20f, 0f, 0f);

        // Four phases per table, each with weight 10, so each draw is one in four within the
        // current FOLLOW state.
        SolterexCloud.instance.random.startWeight(_PHASE_WEIGHT_FOLLOW_1);
        SolterexCloud.instance.random.addWeight(PHASE.BRACE, 10d, _PHASE_WEIGHT_FOLLOW_1);
        SolterexCloud.instance.random.addWeight(PHASE.SPIRAL_CENTER, 10d, _PHASE_WEIGHT_FOLLOW_1);
        SolterexCloud.instance.random.addWeight(PHASE.GAZE_CIRCLE, 10d, _PHASE_WEIGHT_FOLLOW_1);
        SolterexCloud.instance.random.addWeight(PHASE.BARF, 10d, _PHASE_WEIGHT_FOLLOW_1);

        SolterexCloud.instance.random.startWeight(_PHASE_WEIGHT_FOLLOW_2);
        SolterexCloud.instance.random.addWeight(PHASE.GAZE_CIRCLE_LASER, 10d, _PHASE_WEIGHT_FOLLOW_2);
        SolterexCloud.instance.random.addWeight(PHASE.SMITE_RANDOM, 10d, _PHASE_WEIGHT_FOLLOW_2);
        SolterexCloud.instance.random.addWeight(PHASE.BRACE2, 10d, _PHASE_WEIGHT_FOLLOW_2);
        SolterexCloud.instance.random.addWeight(PHASE.SPIRAL_CENTER2, 10d, _PHASE_WEIGHT_FOLLOW_2);

        // PRE comes first so _setState clears lasers, then BREATHER sets a 0.5 s timer. That timer
        // does not run until FOLLOW_1, so the first attack is drawn half a second after waking.
        _setState(STATE.PRE);
        _setPhase(PHASE.BREATHER);
    }

    /// <summary>
    /// Drops references only after base.dispose has run; none of these fields may be used
    /// afterward.
    /// </summary>
    public override void dispose()
    {
        base.dispose();

        _wrapper = null;
        _wrapperTransform = null;

        _light = null;

        _leftEye = null;
        _rightEye = null;
        _nose = null;
        _mouth = null;

        _firingParticles = null;

        _lasers = null;

        _allTransforms = null;
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID_INSANE;
    }

    protected override bool _doBossAggroSound
    {
        get { return false; }
    }

    protected override bool _doBossAggroMusic
    {
        get { return false; }
    }

    /// <summary>
    /// Phase length in seconds: 3 in FOLLOW_2, otherwise 5. GAZE_CIRCLE, GAZE_CIRCLE_LASER and
    /// SPIRAL_CENTER2 also divide by it to set their turn rate.
    /// </summary>
    private float _PHASE_TIMER
    {
        get
        {
            switch (_state)
            {
                case STATE.FOLLOW_1: return 5f;
                case STATE.FOLLOW_2: return 3f;
                default: return 5f;
            }
        }
    }

    #region AUDIO 

    private void _doRoar()
    {
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_boss_skull_laugh, 1f, true, false, false, 0.8f);
    }

    #endregion

    protected override int _targetOffsetY()
    {
        return -15;
    }

    public override string textTitle()
    {
        return "boss_title_w6theid_insane";
    }

    public override string textDesc()
    {
        return "boss_desc_w6theid_insane";
    }

    protected override SOUND _bossAggroSound()
    {
        return SOUND.deathstate_VO_boss_skull_laugh;
    }

    protected override bool _offscreenActivityOnDeath
    {
        get { return true; }
    }

    protected override SOUND _bossDeathSound()
    {
        return SOUND.deathstate_VO_boss_skull_death;
    }

    /// <summary>
    /// Draws each entry of _children and nothing else, without calling base.render.
    /// </summary>
    public override void render()
    {
        for (int i = 0; i < _children.Count; i++)
        {
            _children[i].render();
        }
    }

    public override BestiaryData bestiaryData()
    {
        bool boss = _isBoss();
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_id_insane, 1, 2, false, false, 2f, boss);
    }

    protected override DROP_TABLE _dropTable()
    {
        return DROP_TABLE.LOTS_OF_GOLD;
    }

    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
    {
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15, 0f, 0f, 0f, -16f);
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6, 0f, 0f, 0f, -16f);
        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f);
    }

    /// <summary>
    /// Every phase starts with the state's _PHASE_TIMER length; BREATHER and BREATHER_LONG then
    /// override it with 0.5 s and 3 s.
    /// </summary>
    private void _setPhase(PHASE pPhase)
    {
        _phase = pPhase;

        _phaseTimer = _PHASE_TIMER;

        // Boss music comes from here, not from the aggro hook, whose _doBossAggroMusic is false;
        // it starts with the first real attack phase.
        if (_phase != PHASE.BREATHER && !_musicQueued)
        {
            _musicQueued = true;
            SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_finalboss, true);
        }

        switch (_phase)
        {
            case PHASE.BREATHER:
                // Leaving any phase passes through BREATHER, so this is where GAZE_CIRCLE_LASER's
                // lasers are removed.
                _stopAllLasers();
                _phaseTimer = 0.5f;
                break;

            // With -1 on both timers, the first burst fires on the next update rather than after a
            // delay.
            case PHASE.BRACE:
                _attackResetFast = -1f;
                _attackResetSlow = -1f;
                break;

            case PHASE.BRACE2:
                _attackResetFast = -1f;
                _attackResetSlow = -1f;
                break;

            case PHASE.SPIRAL_CENTER:

                _attackResetFast = _attackResetSlow = 0.5f;
                _angle = 0f;
                break;

            case PHASE.GAZE_CIRCLE:
                _attackResetFast = 0.5f;
                _attackResetSlow = 0.55f;

                // Starts 120 degrees to one side of the player. At 72 degrees per second over the
                // 5 s FOLLOW_1 phase, the gaze sweeps one full turn.
                _angle = _calcPlayerAngle() - 120f;
                break;

            case PHASE.BARF:
                _attackResetFast = 0.5f;
                _attackResetSlow = 0.8f;

                _angle = _calcPlayerAngle();
                break;

            case PHASE.GAZE_CIRCLE_LASER:

                // Starts 120 degrees off the player and turns the other way at 60 degrees per
                // second. Over the 3 s FOLLOW_2 phase, that is half a turn.
                _angle = _calcPlayerAngle() + 120f;
                _attackResetSlow = _attackResetFast = 0.5f;
                break;

            // Hazards wait 0.5 s, but the first face-part spread fires at once.
            case PHASE.SMITE_RANDOM:
                _attackResetSlow = 0.5f;
                _attackResetFast = -1f;

                _transformIndex = 0;
                break;

            case PHASE.SPIRAL_CENTER2:
                _attackResetFast = _attackResetSlow = 0.5f;
                _angle = 0f;
                break;

            // No timers are reset here, so FOLLOW_2 keeps whatever BULLET_1 left in them; no phase
            // case uses them, and the next phase reseeds them.
            case PHASE.BREATHER_LONG:
                _phaseTimer = 3f;
                break;
        }
    }

    /// <summary>
    /// Clears all lasers on every state change, then tweens the wrapper scale over 1 s where
    /// needed. The tween goes through the wrapperScale setter, so it needs the wrapper that the
    /// first _updateEnemy builds.
    /// </summary>
    private void _setState(STATE pState)
    {
        _state = pState;

        _stopAllLasers();

        switch (_state)
        {
            case STATE.FOLLOW_1:
                _tween.tween(this, 1f, new Dictionary<string, float>() { { "wrapperScale", 75f } }, true, EASE.EASE);
                break;
            case STATE.FOLLOW_2:
                // Sets the phase before the scale tween. _PHASE_TIMER now reads 3 because _state
                // already changed, and BREATHER_LONG overrides it with its own 3 s.
                _setPhase(PHASE.BREATHER_LONG);
                _tween.tween(this, 1f, new Dictionary<string, float>() { { "wrapperScale", 112.5f } }, true, EASE.EASE);
                break;
            case STATE.BULLET_1:
                _attackResetFast = 2f;
                _attackResetSlow = 4f;
                // 86.25 and 112.5 are 1.15 and 1.5 times the starting scale of 75.
                _tween.tween(this, 1f, new Dictionary<string, float>() { { "wrapperScale", 86.25f } }, true, EASE.EASE);
                _offset = 0;
                break;
            case STATE.BULLET_2:
                _attackResetFast = 2f;
                _attackResetSlow = 4f;
                // The bullet-state update never calls _updatePhase, so this timer does not count
                // down during BULLET_2.
                _phaseTimer = 7f;
                _offset = 0;
                break;
        }
    }

    #region READ_ONLY

    protected override int _collisionWidth()
    {
        return 80;
    }

    protected override int _collisionHeight()
    {
        return 50;
    }

    protected override float _getInitialHealth()
    {
        return 2000f;
    }

    protected override float _desecrationHealthMultiplier
    {
        get { return 60f; }
    }

    protected override bool _allowRes()
    {
        return false;
    }

    protected override bool _allowFlee()
    {
        return false;
    }

    protected override bool _allowKnockback()
    {
        return false;
    }

    protected override bool _allowRoot()
    {
        return false;
    }

    protected override bool _allowSlow()
    {
        return false;
    }

    /// <summary>
    /// Doubles while in FOLLOW_2, in step with the wrapper being scaled to 1.5 times.
    /// </summary>
    public override float radius()
    {
        switch (_state)
        {
            case STATE.FOLLOW_2:
                return 80;
            default:
                return 40;
        }
    }

    #endregion

    /// <summary>
    /// Ignores the requested asset and sprite and always builds ASSET.id_insanity with SPRITE.NONE,
    /// keeping only pId.
    /// </summary>
    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.id_insanity, pId, SPRITE.NONE);
    }

    /// <summary>
    /// Tween target named "wrapperScale". The setter writes straight to _wrapperTransform, so
    /// setting it before the first update would hit a null transform.
    /// </summary>
    public float wrapperScale
    {
        get { return _wrapperScale; }
        set
        {
            _wrapperScale = value;
            _wrapperTransform.localScale = new Vector3(_wrapperScale, _wrapperScale, _wrapperScale);
        }
    }

    /// <summary>
    /// Called once, from PRE. It does not change state itself; the caller switches to FOLLOW_1
    /// right after, and the boss only becomes targetable here.
    /// </summary>
    protected void _onAwaken()
    {
        SolterexCloud.instance.sound.fadeOutMusic(1f);
        _doRoar();
        _onAggro();

        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f);

        _pauseAllComponentAttacks();

        _targetable = true;
    }

    /// <summary>
    /// Runs when the boss is disposed after death. It spawns the gold drop 32 units below pos,
    /// reopens the exit and clears the secondary camera focus if the boss camera was used.
    /// </summary>
    protected override void _onDispose()
    {
        ConstantsEvent.instance.spawnDrop(_pos.x, _pos.y + 32, DROP_TABLE.LOTS_OF_GOLD, _uniqueIndex);
        ConstantsEvent.instance.exitEnable();
        OverlayManager.instance.addExplosionShockwave(pos, 0.05f);
        SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_WeaponFireballExplode, 0.85f);

        _doDeathSparkEffect();
        ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f);

        if (_useBossCamera)
        {
            SolterexCloud.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.CLEAR_CAMERA_SECONDARY_FOCUS));
        }
    }

    /// <summary>
    /// Death shrinks the wrapper from its current scale to 1 over 4 s, which matches both the
    /// dispose timer and _specialDeathDuration.
    /// </summary>
    protected override void _onDeath()
    {
        _targetable = false;
        _disposeTimer = 4f;

        _doDeathSparkEffect();

        _tween.tween(this, 4f, new Dictionary<string, float>() { { "wrapperScale", 1f } }, true, EASE.EASE);

        // Clears the batch id after decrementing, so a repeated death call cannot count this enemy
        // out of the batch twice.
        if (_batchId != string.Empty)
        {
            ConstantsGameplay.instance.modifyEnemyBatch(_batchId, -1);
            _batchId = string.Empty;
        }
    }

    /// <summary>
    /// Pushes one overlay parameter set to the "world_zone" layer, with three random values in 0 to
    /// 1 and one in 0.12 to 0.22. It is used both at death and again at dispose.
    /// </summary>
    private void _doDeathSparkEffect()
    {
        OverlayManager.instance.addParams(new OverlayParams(2.5f, -999f, 10f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            -999f, SolterexCloud.instance.random.getRandomFloat(0f, 1f), SolterexCloud.instance.random.getRandomFloat(0f, 1f), SolterexCloud.instance.random.getRandomFloat(0f, 1f),
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f,
            0.12f + SolterexCloud.instance.random.getRandomFloat(0f, 0.1f), -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f), "world_zone", true);
    }

    /// <summary>
    /// Calls base first. It then builds the wrapper once and runs the current state; FOLLOW states
    /// hand off to _updatePhase, and BULLET states fire their own volleys here.
    /// </summary>
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        // safe wrapper setups
        if (_wrapper == null)
        {
            // The wrapper is placed at the boss position and parented beside the model, keeping
            // its world position. It takes over the model's scale while the model is set back to
            // one, so later scaling and rotation act on the wrapper alone.
            _wrapper = new GameObject("RotationWrapper");
            _wrapperTransform = _wrapper.transform;
            _wrapperTransform.localPosition = new Vector3(x, -y, 400f);
            _wrapperTransform.SetParent(_rootTransform.parent, true);
            _wrapperTransform.localScale = _rootTransform.localScale;
            _rootTransform.parent = _wrapperTransform;
            _rootTransform.localScale = Vector3.one;

            // Moves the fill light out of the model's hierarchy to the wrapper's parent, so it
            // does not turn or scale with the face.
            _light.transform.parent = _wrapperTransform.parent;
        }

        switch (_state)
        {
            case STATE.PRE:

                // The state change must come after _onAwaken so _stopAllLasers and the scale tween
                // run on an aggroed boss.
                if (_quickIsPlayerInRange(_AGGRO_RANGE))
                {
                    _onAwaken();
                    _setState(STATE.FOLLOW_1);
                }
                break;

            case STATE.FOLLOW_1:
                _updatePhase(dt);

                // Turns at most 40 degrees per second. LookRotation uses the vector from
                // _targetPos to the wrapper, and the zero check keeps the face still during
                // BREATHER.
                if (_targetPos != Vector3.zero)
                {
                    _wrapperTransform.localRotation = Quaternion.RotateTowards(_wrapperTransform.localRotation, Quaternion.LookRotation(_wrapperTransform.position - _targetPos), 40f * dt);
                }

                // With a _baseHealth of 2000 this triggers below 1500. The roar plays once because
                // the state leaves FOLLOW_1 right away.
                if (_health < _baseHealth * 0.75f)
                {
                    _doRoar();
                    _setState(STATE.BULLET_1);
                }
                break;

            case STATE.FOLLOW_2:
                _updatePhase(dt);

                if (_targetPos != Vector3.zero)
                {
                    _wrapperTransform.localRotation = Quaternion.RotateTowards(_wrapperTransform.localRotation, Quaternion.LookRotation(_wrapperTransform.position - _targetPos), 90f * dt);
                }

                if (_health < _baseHealth * 0.15f)
                {
                    _doRoar();
                    _setState(STATE.BULLET_2);
                }
                break;

            case STATE.BULLET_1:
                // The aim point is fixed, so the wrapper settles toward a single pose while the
                // volleys rotate on their own.
                _calcFacingAngle(90f);

                _wrapperTransform.localRotation = Quaternion.RotateTowards(_wrapperTransform.localRotation, Quaternion.LookRotation(_wrapperTransform.position - _targetPos), 90f * dt);

                _attackResetSlow -= dt;
                if (_attackResetSlow < 0f)
                {
                    _attackResetSlow = 0.5f;
                    // Each face part fires a 9-bullet fan 30 degrees apart every 0.5 s. The right
                    // eye aims at 210, the left eye at 330 and the mouth at 90, so the three fans
                    // sit 120 degrees apart.
                    float angle = 120f;
                    float baseAngle = 0f;
                    int NUM = 8;
                    float SPREAD = 30f;

                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenOblong, _rightEye, baseAngle + 90f + angle, NUM, SPREAD);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenOblong, _leftEye, baseAngle + 90f + (angle * 2f), NUM, SPREAD);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenOblong, _mouth, baseAngle + 90f, NUM, SPREAD);
                }

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.3f;
                    float angle = 120f;
                    // With _offset cycling 0, 1, 2, baseAngle steps -60, 0, 60. Every 0.3 s the
                    // three 6-bullet fans jump by half of their 120 degree spacing.
                    float baseAngle = (angle / 2f) * (_offset - 1);
                    _offset = (_offset + 1) % 3;

                    int num = 5;
                    float spread = 20f;

                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyVerySlowShort, _rightEye, baseAngle + 90f + angle, num, spread);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyVerySlowShort, _leftEye, baseAngle + 90f + (angle * 2f), num, spread);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyVerySlowShort, _mouth, baseAngle + 90f, num, spread);
                }

                // Checked every update, so heavy damage can skip most of the 10% band in one hit
                // and go straight to FOLLOW_2.
                if (_health < _baseHealth * 0.65f)
                {
                    _setState(STATE.FOLLOW_2);
                }
                break;

            case STATE.BULLET_2:
                _calcFacingAngle(90f);

                _wrapperTransform.localRotation = Quaternion.RotateTowards(_wrapperTransform.localRotation, Quaternion.LookRotation(_wrapperTransform.position - _targetPos), 90f * dt);

                _attackResetSlow -= dt;
                if (_attackResetSlow < 0f)
                {
                    _attackResetSlow = 0.1f;

                    float angle = 120f;
                    // The slow timer reads _offset without advancing it. The +10 puts these shots
                    // halfway between the 20 degree steps of the fast stream, which owns the
                    // counter.
                    float baseAngle = ((_offset - 4) * 20) + 10;

                    _fireBulletFromTransform(ConstantsBullet.enemyVerySlowShort, _rightEye, baseAngle + 90f + angle);
                    _fireBulletFromTransform(ConstantsBullet.enemyVerySlowShort, _leftEye, baseAngle + 90f + (angle * 2f));
                    _fireBulletFromTransform(ConstantsBullet.enemyVerySlowShort, _mouth, baseAngle + 90f);

                    // Three 4-bullet nose fans at -90, 30 and 150, 5 degrees apart, fire every 0.1
                    // s.
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenOblong, _nose, -90f + angle, 3, 5f);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenOblong, _nose, -90f + (angle * 2f), 3, 5f);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenOblong, _nose, -90f, 3, 5f);
                }

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.05f;
                    float angle = 120f;
                    // _offset 0 through 8 gives baseAngle -80 to 80 in steps of 20. At one step
                    // per 0.05 s, each source sweeps a 160 degree arc every 0.45 s.
                    float baseAngle = ((_offset - 4) * 20);
                    _offset = (_offset + 1) % 9;

                    _fireBulletFromTransform(ConstantsBullet.enemyVerySlowShort, _rightEye, baseAngle + 90f + angle);
                    _fireBulletFromTransform(ConstantsBullet.enemyVerySlowShort, _leftEye, baseAngle + 90f + (angle * 2f));
                    _fireBulletFromTransform(ConstantsBullet.enemyVerySlowShort, _mouth, baseAngle + 90f);
                }
                break;
        }
    }

    /// <summary>
    /// Only the FOLLOW states have a phase table. In any other state the phase is left as it is,
    /// which cannot happen because only FOLLOW states call _updatePhase.
    /// </summary>
    private void _pickNewPhase()
    {
        switch (_state)
        {
            case STATE.FOLLOW_1: _setPhase(SolterexCloud.instance.random.getWeight<PHASE>(_PHASE_WEIGHT_FOLLOW_1)); break;
            case STATE.FOLLOW_2: _setPhase(SolterexCloud.instance.random.getWeight<PHASE>(_PHASE_WEIGHT_FOLLOW_2)); break;
        }
    }

    /// <summary>
    /// When the timer runs out, any attack phase, including BREATHER_LONG, goes to BREATHER, and
    /// BREATHER draws the next attack. The new phase's attacks then run in the same update.
    /// </summary>
    private void _updatePhase(float dt)
    {
        _phaseTimer -= dt;

        if (_phaseTimer < 0f)
        {
            switch (_phase)
            {
                default:
                    _setPhase(PHASE.BREATHER);
                    break;
                case PHASE.BREATHER:
                    _pickNewPhase();
                    break;
            }
        }

        switch (_phase)
        {
            case PHASE.BRACE:

                _calcPlayerTargetAngle();

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    // Every 0.1 s each eye fires a 4-bullet fan 3 degrees apart, 30 degrees to
                    // either side of the player, and the mouth adds one shot within 30 degrees of
                    // the player.
                    _attackResetFast = 0.1f;
                    float angle = 30f;
                    _fireBulletSpreadFromTransformAtPlayer(ConstantsBullet.enemyGreenPulse, _leftEye, -angle, 3, 3f);
                    _fireBulletSpreadFromTransformAtPlayer(ConstantsBullet.enemyGreenPulse, _rightEye, angle, 3, 3f);
                    _fireBulletFromTransformAtPlayer(ConstantsBullet.enemyGreenVeryShort, _mouth, SolterexCloud.instance.random.getRandomFloat(-30f, 30f));
                }

                _attackResetSlow -= dt;
                if (_attackResetSlow < 0f)
                {
                    _attackResetSlow = 0.5f;
                    _fireBulletFromTransformAtPlayer(ConstantsBullet.enemyGreenOblong, _mouth, 0f);
                }
                break;
            case PHASE.BRACE2:

                _calcPlayerTargetAngle();

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.1f;
                    float angle = 30f;
                    // The same timing as BRACE, but with 11-bullet fans and no mouth shots. The
                    // slow timer only counts down.
                    _fireBulletSpreadFromTransformAtPlayer(ConstantsBullet.enemyGreenVeryFast, _leftEye, -angle, 10, 3f);
                    _fireBulletSpreadFromTransformAtPlayer(ConstantsBullet.enemyGreenVeryFast, _rightEye, angle, 10, 3f);
                }

                _attackResetSlow -= dt;
                break;

            case PHASE.SPIRAL_CENTER:
                _calcFacingAngle(90f);

                // The spiral turns at 60 degrees per second, with the two eyes always firing in
                // opposite directions.
                _angle += 60f * dt;

                _attackResetSlow -= dt;
                if (_attackResetSlow < 0f)
                {
                    _attackResetSlow = 0.3f;
                    // Each oblong pair resets the fast timer to 0.2 s. The pulse fans fall between
                    // the pairs instead of running on their own 0.1 s cycle.
                    _attackResetFast = 0.2f;
                    _fireBulletFromTransform(ConstantsBullet.enemyGreenOblong, _leftEye, _angle);
                    _fireBulletFromTransform(ConstantsBullet.enemyGreenOblong, _rightEye, _angle + 180f);
                }

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.1f;
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenPulse, _leftEye, _angle, 4, 5f);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenPulse, _rightEye, _angle + 180f, 4, 5f);
                }
                break;
            case PHASE.BREATHER:
                // Clearing the target stops the FOLLOW states from turning the face during the
                // pause.
                _targetPos = Vector3.zero;
                break;
            case PHASE.GAZE_CIRCLE:
                // 360 divided by the phase length makes the sweep one full turn per phase; the
                // eyes fire along the same running angle the face is turned toward.
                _angle += (360f / _PHASE_TIMER) * dt;
                _calcFacingAngle(_angle);

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.1f;
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenVeryFast, _leftEye, _angle, 3, 3f);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenVeryFast, _rightEye, _angle, 3, 3f);
                }

                // Both streams fire every 0.1 s. The 0.05 s gap in their starting values keeps the
                // 3-bullet and 4-bullet fans offset in time.
                _attackResetSlow -= dt;
                if (_attackResetSlow < 0f)
                {
                    _attackResetSlow = 0.1f;
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenVeryFast, _leftEye, _angle, 2, 3f);
                    _fireBulletSpreadFromTransform(ConstantsBullet.enemyGreenVeryFast, _rightEye, _angle, 2, 3f);
                }
                break;

            case PHASE.BARF:

                _calcPlayerTargetAngle();

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.3f;
                    // Fires one huge bubble at the player every 0.3 s, within 40 degrees either
                    // side.
                    _fireBulletFromTransformAtPlayer(ConstantsBullet.bubbleHugePlayer, _mouth, SolterexCloud.instance.random.getRandomFloat(-40f, 40f));
                }

                _attackResetSlow -= dt;
                break;

            case PHASE.GAZE_CIRCLE_LASER:

                _calcFacingAngle(_angle);

                // The face follows the angle set before this update's decrement, so it trails the
                // lasers by one frame's turn.
                _angle -= (360f / (_PHASE_TIMER * 2f)) * dt;

                _attackResetSlow -= dt;
                // This timer is never reset. After the first 0.5 s, every update moves the three
                // lasers to the current angle, creating them on the first pass.
                if (_attackResetSlow <= 0f)
                {
                    _fireLaserFromTransform(ConstantsBullet.enemyLaserHuge, _leftEye, _angle);
                    _fireLaserFromTransform(ConstantsBullet.enemyLaserHuge, _rightEye, _angle);
                    _fireLaserFromTransform(ConstantsBullet.enemyLaserHuge, _mouth, _angle);
                }

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.1f;
                    float RANGE = 360f;
                    _fireBulletFromTransform(ConstantsBullet.enemyGreenVeryShort, _leftEye, SolterexCloud.instance.random.getRandomFloat(0f, RANGE));
                    _fireBulletFromTransform(ConstantsBullet.enemyGreenVeryShort, _rightEye, SolterexCloud.instance.random.getRandomFloat(0f, RANGE));
                    _fireBulletFromTransform(ConstantsBullet.enemyGreenVeryShort, _mouth, SolterexCloud.instance.random.getRandomFloat(0f, RANGE));
                }
                break;

            case PHASE.SMITE_RANDOM:

                _calcFacingAngle(90f);

                _attackResetSlow -= dt;
                if (_attackResetSlow < 0f)
                {
                    _attackResetSlow = 0.5f;

                    // Spawns a hazard enemy at the player's position every 0.5 s.
                    ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_SINGULARITY, _player.pos.x, _player.pos.y, PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, 1, 0f, 0f, 0f, 0f), string.Empty);
                }

                _attackResetFast -= dt;
                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.4f;
                    // Fires a 6-bullet fan at the player every 0.4 s, from one face part in turn:
                    // left eye, right eye, mouth, then nose.
                    _fireBulletSpreadFromTransformAtPlayer(ConstantsBullet.enemyGreenPulse, _allTransforms[_transformIndex], 0f, 5, 5f);
                    _transformIndex = (_transformIndex + 1) % _allTransforms.Count;
                }
                break;

            case PHASE.SPIRAL_CENTER2:
            {
                _calcFacingAngle(90f);

                _attackResetFast -= dt;
                // In FOLLOW_2 this is 60 degrees per second, so the pattern makes half a turn over
                // the 3 s phase.
                _angle += dt * (360f / (_PHASE_TIMER * 2f));

                if (_attackResetFast < 0f)
                {
                    _attackResetFast = 0.5f;

                    int NUM = 3;
                    // Each of the three parts fires three 4-bullet fans, 6 degrees apart, at
                    // directions 120 degrees apart, every 0.5 s.
                    float ANGLE_DIST = 360f / NUM;

                    for (int i = 0; i < NUM; i++)
                    {
                            _fireBulletSpreadFromTransform(ConstantsBullet.enemyVerySlowShort, _leftEye, _angle + (i * ANGLE_DIST), 3, 6f);
                            _fireBulletSpreadFromTransform(ConstantsBullet.enemyVerySlowShort, _mouth, _angle + (i * ANGLE_DIST), 3, 6f);
                            _fireBulletSpreadFromTransform(ConstantsBullet.enemyVerySlowShort, _rightEye, _angle + (i * ANGLE_DIST), 3, 6f);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Aims at the player's model position raised by 75 units.
    /// </summary>
    private void _calcPlayerTargetAngle()
    {
        _targetPos = _player.rootTransform.localPosition;
        _targetPos.y += 75f;
    }

    /// <summary>
    /// Builds a point 100 units from the boss along pAngle, with sine subtracted because world y is
    /// the negated game y. For example, 90 degrees gives (x, -y + 75 - 100).
    /// </summary>
    private void _calcFacingAngle(float pAngle)
    {
        float dist = 100f;
        _targetPos = new Vector3(x + (Mathf.Cos(pAngle * Mathf.Deg2Rad) * dist), (-y) + 75f - (Mathf.Sin(pAngle * Mathf.Deg2Rad) * dist), 0);
    }

    /// <summary>
    /// Every call repositions the same laser for that part to the part's current spawn offset and
    /// to pAngle. The angle that _getSpawnPos returns toward the player is ignored here.
    /// </summary>
    private void _fireLaserFromTransform(LaserProp pProp, Transform pTransform, float pAngle)
    {
        _firingParticles[pTransform].pulseVisible();

        if (!_lasers.ContainsKey(pTransform))
        {
            _lasers.Add(pTransform, _fireCustomLaser(null, TARGET_TYPE.PLAYER, pProp, -1f, 1f));
        }

        float angle;
        Vector3 start = _getSpawnPos(pTransform, out angle);

        _lasers[pTransform].setOffset(start.x, start.y);
        _lasers[pTransform].setAngle(null, pAngle);
    }

    /// <summary>
    /// Adds pAngle to the angle that _getSpawnPos computes between the player's aim point and the
    /// part.
    /// </summary>
    private void _fireLaserFromTransformAtPlayer(LaserProp pProp, Transform pTransform, float pAngle)
    {
        float angle;
        _getSpawnPos(pTransform, out angle);

        _fireLaserFromTransform(pProp, pTransform, angle + pAngle);
    }

    /// <summary>
    /// Clears all four parts, including the nose, which the laser phase never uses.
    /// </summary>
    private void _stopAllLasers()
    {
        _stopLaserFromTransform(_leftEye);
        _stopLaserFromTransform(_rightEye);
        _stopLaserFromTransform(_nose);
        _stopLaserFromTransform(_mouth);
    }

    private void _stopLaserFromTransform(Transform pTransform)
    {
        if (!_lasers.ContainsKey(pTransform))
        {
            return;
        }
        // The laser is flagged for deletion and dropped from the map, so a later fire creates a
        // new one rather than reusing it.
        _lasers[pTransform].doDelete = true;
        _lasers.Remove(pTransform);
    }

    private void _fireBulletFromTransform(BulletProp pProp, Transform pTransform, float pAngle)
    {
        _firingParticles[pTransform].pulseVisible();

        float pUnused;
        Vector3 start = _getSpawnPos(pTransform, out pUnused);
        _fireBulletAngle(pProp, pAngle, start.x, start.y, TARGET_TYPE.PLAYER);
    }

    /// <summary>
    /// Aims relative to the player: the angle from _getSpawnPos plus pAngle, so 0 shoots along that
    /// line.
    /// </summary>
    private void _fireBulletFromTransformAtPlayer(BulletProp pProp, Transform pTransform, float pAngle)
    {
        float finalAngle;
        _getSpawnPos(pTransform, out finalAngle);

        _fireBulletFromTransform(pProp, pTransform, finalAngle + pAngle);
    }

    /// <summary>
    /// Fires pNum + 1 bullets centred on pAngle. For example, pNum 3 with spread 3 gives an offset
    /// of 4.5 and shots at -4.5, -1.5, 1.5 and 4.5 degrees from pAngle.
    /// </summary>
    private void _fireBulletSpreadFromTransform(BulletProp pProp, Transform pTransform, float pAngle, int pNum, float pSpread)
    {
        _firingParticles[pTransform].pulseVisible();

        float pUnused;
        Vector3 start = _getSpawnPos(pTransform, out pUnused);

        float offsetAngle = (pNum * pSpread) * 0.5f;
        for (int i = 0; i <= pNum; i++)
        {
            _fireBulletAngle(pProp, pAngle - offsetAngle + (pSpread * i), start.x, start.y, TARGET_TYPE.PLAYER);
        }
    }

    private void _fireBulletSpreadFromTransformAtPlayer(BulletProp pProp, Transform pTransform, float pAngle, int pNum, float pSpread)
    {
        float finalAngle;
        _getSpawnPos(pTransform, out finalAngle);

        _fireBulletSpreadFromTransform(pProp, pTransform, finalAngle + pAngle, pNum, pSpread);
    }

    /// <summary>
    /// Takes the part's world position and flips y into game space. It measures the angle from the
    /// player's targeting point, then returns the position relative to the boss's x and y with z
    /// cleared.
    /// </summary>
    private Vector3 _getSpawnPos(Transform pTransform, out float pAngle)
    {
        Vector3 finalPos = pTransform.position;
        finalPos.y *= -1f;

        pAngle = WMMath.angleBetweenPoints(_player.x, _player.y + _player.targetOffsetY(), finalPos.x, finalPos.y);

        finalPos.x -= x;
        finalPos.y -= y;
        finalPos.z = 0f;

        return finalPos;
    }

    /// <summary>
    /// Before the normal hit handling, a hit taken while the brawler cosmetic is in the cosmetic
    /// slot and the player is within 32 units sets the punch flag and checks the special
    /// achievement.
    /// </summary>
    protected override void _onHit()
    {
        if (ConstantsPlayer.instance.gameData.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_BRAWLER)
        {
            if (_quickIsPlayerInRange(32))
            {
                ConstantsPlayer.instance.gameData.setFlag(FLAG.BRAWLER_PUNCH_ID, 1);
                AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.PLAYER_BRAWLER_SPECIAL });
            }
        }

        base._onHit();
    }

    /// <summary>
    /// Whatever the base computes, this boss always ends up with 2 bullets per shot.
    /// </summary>
    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        _modsAttack.bulletsPerShot = 2;
    }
}
