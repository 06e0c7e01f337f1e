/*
 * Runs the player entity each frame. It reads mouse or gamepad input into a movement vector and
 * turns that into velocity, runs a small dodge state machine, scans for visible enemies in range
 * to feed the attack components, and handles incoming interactions such as damage, pickups,
 * potions and statuses. onChangeStats rebuilds the whole attack whenever stats, abilities or
 * spread shot change: modifiers are refreshed first, then components are created from the owned
 * abilities, and extra bullet types are layered onto component 1 as every-N-shots procs. Knockback
 * and dodging share one path: _doKnockback marks the entity, _getInput turns that into a
 * fixed-direction input, and _applyInput moves at a fixed speed until the landing tween or the
 * duration timer ends it. Buffs live in the list passed to the constructor, and _update ticks and
 * prunes them while moving the player through the IDLE, ATTACK and DEAD states.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;
using SolterexMethod;

public class Player: TileEntity {
    /// <summary>
    /// Shared counter for the RES_ENEMIES potion branch. That branch zeroes it before calling
    /// resWave and reads it afterwards, so the check sees only what happened during that one wave;
    /// 30 or more sets the awaken flag and tests the matching achievement.
    /// </summary>
    public static int enemiesRezzedByPotion = 0;
    /// <summary>
    /// Length in seconds of the cycle that _manaRegenTimer counts down in _update before wrapping
    /// back to this value.
    /// </summary>
    private const float _MANA_REGEN_TIME = 1;
    private const float _TOUCH_DEAD = 10;
    private const float _INPUT_TURN_AMT = 0.15f;
    private const float _MOVE_REFRESH_RATE = 0.15f;
    /// <summary>
    /// Seconds after a dodge ends before the dodge state moves on from COOLDOWN to WAIT_NO_INPUT.
    /// </summary>
    private const float _DODGE_COOLDOWN = 0.12f;
    /// <summary>
    /// Delay between detecting dodge input and calling _doDodge. The dodge direction is therefore
    /// read 0.05 s after the press rather than on the same frame.
    /// </summary>
    private const float _DODGE_INIT = .05f;
    /// <summary>
    /// With the PowerfulMenNeverDodge ability, the player must go this many seconds without dodging
    /// before DAMAGE_BOOST_THIRTY is added. Each dodge resets the count to zero and removes the
    /// buff.
    /// </summary>
    private const float _NO_DODGE_DAMAGE_BOOST_TIME = 6;
    
    /// <summary>
    /// Component 1 is the main attack. Only it plays the firing sound, and the proc abilities
    /// attach to it.
    /// </summary>
    private const int _COMP_ID_MAIN = 1;
    /// <summary>
    /// Extra lasers made for spread shot take ids from pId * 100 upward, so component 1 spawns ids
    /// 100, 101 and so on.
    /// </summary>
    private const int _COMP_ID_SECONDARY_MULTIPLIER = 100;

    /// <summary>
    /// Seconds between trail particles during a knockback. _update spawns as many particles as the
    /// elapsed time covers, so a long frame still gets its full count.
    /// </summary>
    private const float _KNOCKBACK_PARTICLE_TIME = 0.02f;

    /// <summary>
    /// Longest gap in seconds between enemy scans in _handleFiring, used when no other trigger asks
    /// for a scan sooner.
    /// </summary>
    private const float _TIMER_ENEMIES_IN_RANGE_REFRESH = 0.32f;

    /// <summary>
    /// Movement direction for this frame. _getInput rebuilds it every frame and caps its length at
    /// 1 before _applyInput reads it.
    /// </summary>
    private WMPoint _inputVector;
    /// <summary>
    /// Mouse position in world space, updated only by MOUSE input events. It starts at the spawn
    /// point, so the first mouse-controlled frame sees a zero vector, which is inside the 16-unit
    /// dead zone, and no movement.
    /// </summary>
    private WMPoint _worldMousePos;
    /// <summary>
    /// Holds the last non-zero input and is replayed whenever input is zero, so snake movement
    /// keeps its heading instead of stopping.
    /// </summary>
    private WMPoint _prevInputVector; // This is used for MoveLikeSnake

    /// <summary>
    /// Dodge aim. In mouse mode it points toward the mouse only while a dodge button is held; in
    /// gamepad mode it copies the right stick. doBlink can overwrite it with the current velocity.
    /// </summary>
    private WMPoint _rightVector; //This is touch/mouse vector

    /// <summary>
    /// Stick vector captured on the frame gamepad dodge input fires. _doDodge falls back to it when
    /// the aim vector has angle 0, and the end of a knockback zeroes it.
    /// </summary>
    private WMPoint _dodgeVector;

    private Player.PLAYER_STATE _state;
    /// <summary>
    /// Base clip name such as "idle" or "attack", without the direction or cosmetic parts, kept so
    /// a change of direction or cosmetic can replay the same clip.
    /// </summary>
    private string _rawAnim;
    /// <summary>
    /// Result of the last scan, sorted with EnemyComparer. Melee, smite, curse and flash freeze
    /// read it, and it is handed to the attack components as their targets.
    /// </summary>
    private List<TileEntity> _enemiesInRange;

    /// <summary>
    /// The same list object the constructor received, so buffs added or pruned here are also seen
    /// by whoever holds that list.
    /// </summary>
    private List<BuffBase> _buffs;

    /// <summary>
    /// Shared scratch list of fire styles. _getMainBulletFireStyles clears and refills it on each
    /// call, and the laser branch of _refreshAttackComponents writes LASER into it.
    /// </summary>
    private List<FIRE_STYLE> _fireStylesMain;

    /// <summary>
    /// Trail of 20 past positions with the newest at index 0. It shifts only after the player has
    /// moved more than 2.5 units from the newest entry.
    /// </summary>
    private WMPoint[] _moveArray;
    /// <summary>
    /// Multicast delegate. Every listener sees each interaction before the switch in
    /// _handleInteraction runs, including interactions that are then rejected.
    /// </summary>
    private PlayerInteractionListener _interactionListeners;
    private AnimatedElement _image;
    private WMCamera _camera;
    /// <summary>
    /// Marker that _refreshEnemiesInRange points at the first enemy after sorting, or clears when
    /// nothing can be fired at.
    /// </summary>
    private Target _target;
    private List<Laser> _multiLaser;
    private List<LaserSpinTrack> _laserSpin;
    private WMTweener _worldTween;
    private HitBox _hitBox;
    /// <summary>
    /// Guards every use of _effectFireBurst, which exists only after setFireBurst and is deleted
    /// again on death or dispose.
    /// </summary>
    private bool _flagHasFireBurst;
    private EffectPlayerFireBurst _effectFireBurst;
    private ParticleBase _dodgeParticle;
    private float _inputTurnTimer;
    /// <summary>
    /// Facing, using values 1 to 8 as handled by _animateForDir; 5 is the unmirrored down clip.
    /// </summary>
    private int _dir;
    private int _tempDir;
    /// <summary>
    /// Seconds accumulated for the idle bob in _update; _sinAmp sets the bob height.
    /// </summary>
    private float _sin;
    private float _sinAmp;
    /// <summary>
    /// While positive, avoidable DAMAGE is ignored. Hits, teleports and blinks set it, and _update
    /// counts it down.
    /// </summary>
    private float _hitTimer;
    private float _deathTimer;
    /// <summary>
    /// Lockout after a snake wall bounce so the same wall contact cannot retrigger the bounce on
    /// following frames.
    /// </summary>
    private float _wallTimer;
    /// <summary>
    /// Debounce for direction changes; while positive, _setDir refuses to change facing.
    /// </summary>
    private float _flipTimer;
    /// <summary>
    /// Cooldown between touch-damage pulses, counted down in _handleFiring.
    /// </summary>
    private float _meleeTimer;
    private float _timerSinceLastDodge;
    private float _timerMinimumEnemiesInRangeRefresh;
    /// <summary>
    /// True on frames where the trail in _moveArray shifted.
    /// </summary>
    private bool _moveUpdated;
    /// <summary>
    /// Cosmetic prefix for every clip name. It is recomputed each frame so that a cosmetic change
    /// swaps the sprite set.
    /// </summary>
    private string _playerAnim;
    /// <summary>
    /// True while input is driving velocity. When it goes false, the one slowdown tween to zero
    /// speed starts.
    /// </summary>
    private bool _hasInputVelocity;
    private bool _hasExploded;
    /// <summary>
    /// Latches true on the first movement input or through the setter and is never reset, so
    /// _handleFiring does nothing until the player has moved at least once.
    /// </summary>
    private bool _isActive;
    private bool _isFiring;
    private float _firingAngle;
    /// <summary>
    /// Live firing permission, cleared by a bad knockback.
    /// </summary>
    private bool _allowFiring;
    /// <summary>
    /// The hold-fire choice, which _allowFiring returns to when a knockback ends.
    /// </summary>
    private bool _allowFiringDefault;
    private float _manaRegenTimer;
    /// <summary>
    /// Knockback parameters copied in _doKnockback. While _isKnockedback is set, _getInput points
    /// input along _knockbackAngle and _applyInput moves at _knockbackSpeed.
    /// </summary>
    private float _knockbackAngle;
    private bool _knockbackBad;
    private float _knockbackSpeed;
    /// <summary>
    /// Fallback timer, 5% longer than the tweens, that also ends the knockback from _update.
    /// </summary>
    private float _knockbackDuration;
    private PARTICLE_TYPE _knockbackParticle;
    private float _knockbackParticleTime;
    private bool _isKnockedback;
    private float _dodgeTimer;
    private bool _isBadKnockback;
    private bool _insideRay;
    private BulletProp _bulletPropMainRef;
    /// <summary>
    /// Ids of components created with pRejectProcs. Later bullet variants aimed at one of these ids
    /// get their own component instead of being added as a proc.
    /// </summary>
    private List<int> _componentRejectProcsList;
    private Color _colorBullet;
    /// <summary>
    /// Number of _addBulletToComponent calls since the last rebuild. Each call's count becomes the
    /// every-N-shots interval of any proc it adds.
    /// </summary>
    private int _counterBulletMain;
    private bool _ignoreFirstHit;
    private bool _invincible;
    /// <summary>
    /// Number of upcoming avoidable hits that heal 1 instead of hurting.
    /// </summary>
    private int _reverseDamage;
    /// <summary>
    /// Extra spread shots. It feeds bulletsPerShot, the laser fan and the flamethrower bullet
    /// count.
    /// </summary>
    private int _spreadShot;
    /// <summary>
    /// Scales outgoing bullet damage and also multiplies damage taken in the DAMAGE branch. It is
    /// normally 1 + _buffDamageMod, or the BLACK_LIGHT_DAMAGE stat + _buffDamageMod while inside a
    /// ray.
    /// </summary>
    private float _allDamageMod;
    /// <summary>
    /// Sum of the active damage boosts from addBuffDamageBoost, never left below 0 by
    /// reduceBuffDamageBoost.
    /// </summary>
    private float _buffDamageMod;
    /// <summary>
    /// Base speed before the MOVE_SPEED stat and input length scale it. It is 125 normally and
    /// changed by blood fury and setBoostMoveSpeed.
    /// </summary>
    private float _movementSpeed;
    private float _extraDamageMod;
    private int _collisionWidthLocal;
    private DODGE_STATE _dodgeState;
    /// <summary>
    /// Fixed tuning values assigned once in the constructor: flip debounce, scan radius, melee
    /// reach, hit grace time and death delay.
    /// </summary>
    private float _FLIP_RESET;
    private float _ENEMY_ATTACK_RANGE;
    private float _ENEMY_MELEE_RANGE;
    private float _HIT_RESET;
    private float _DEATH_TIMER;

    /// <summary>
    /// Starts idle at (pX, pY) facing down, with the run's buffs list, the world camera (for the
    /// mouse), the target marker and the world tweener, then builds its attack from the current
    /// stats and abilities.
    /// </summary>
    public Player(float pX, float pY, List<BuffBase> pBuffs, WMCamera pCamera, Target pTarget, WMTweener pWorldTween) : base(ENTITY_TYPE.PLAYER, ASSET.NONE, "Player", pX, pY) {
        _FLIP_RESET = 0.1f;
        _ENEMY_ATTACK_RANGE = 200f;
        _ENEMY_MELEE_RANGE = 24f;
        _HIT_RESET = 1f;
        _DEATH_TIMER = 3f;

        _buffs = pBuffs;
        _camera = pCamera;
        _target = pTarget;
        _worldTween = pWorldTween;

        _inputVector = new WMPoint(0, 0, 0);
        _worldMousePos = new WMPoint(pX, pY, 0);
        _prevInputVector = new WMPoint(0, 0, 0);
        _rightVector = new WMPoint(0, 0, 0);
        _dodgeVector = new WMPoint(0, 0, 0);
        _enemiesInRange = new List<TileEntity>();
        _fireStylesMain = new List<FIRE_STYLE>();
        _multiLaser = new List<Laser>();
        _laserSpin = new List<LaserSpinTrack>();
        _componentRejectProcsList = new List<int>();
        // Every trail slot starts at the spawn point, so readers of moveArray never see unset
        // points before the player moves.
        _moveArray = new WMPoint[20];
        for (int i = 0; i < _moveArray.Length; i++) {
            _moveArray[i] = new WMPoint(pX, pY, 0);
        }

        _dir = 5;
        _sinAmp = 1.5f;
        // Muzzle offset from the body. firingOffsetX multiplies X by the sprite's scaleX so the
        // muzzle mirrors with the sprite.
        _firingOffsetX = 7f;
        _firingOffsetY = -4f;
        _collisionWidthLocal = 10;
        // 125 at creation; the MOVE_SPEED stat is applied later, in _applyInput.
        _movementSpeed = baseMovementSpeed();
        _allDamageMod = 1f;
        _buffDamageMod = 0f;
        _extraDamageMod = 1f;
        _allowFiring = _allowFiringDefault = true;
        // The regen timer starts full, so its first wrap comes one whole cycle after spawn.
        _manaRegenTimer = _MANA_REGEN_TIME;

        // Both elements must exist before the calls below, because _animateForDir drives _image
        // and _recalcBulletColor colors _hitBox.
        _image = addElement<AnimatedElement>(new AnimatedElement(ASSET.Player));
        _hitBox = addElement<HitBox>(new HitBox(this));

        // The prefix is set before the first clip, because _doAnimate builds names like
        // "starcreep_idle_down" from it.
        _playerAnim = _updatePlayerAnim();
        _animateForDir("idle");
        // Builds modifiers and attack components from the current stats and abilities; a later
        // stats-change event repeats the same rebuild.
        onChangeStats();
        _recalcBulletColor();
    }

    /// <summary>
    /// Drops references and owned effects, then lets the base finish. The fire burst is only
    /// flagged for deletion, laser spin tracks are disposed directly, and the lasers in _multiLaser
    /// are only dereferenced.
    /// </summary>
    public override void dispose() {
        Debug.Log("Dispose Player");
        _buffs = null;
        _inputVector = null;
        _dodgeVector = null;
        _worldMousePos = null;
        _prevInputVector = null;
        _rawAnim = null;
        _enemiesInRange = null;
        _moveArray = null;
        _interactionListeners = null;
        _rightVector = null;
        _target = null;
        _camera = null;
        _hitBox = null;
        _dodgeParticle = null;
        if (_flagHasFireBurst) {
            _effectFireBurst.doDelete = true;
            _effectFireBurst = null;
            _flagHasFireBurst = false;
        }
        foreach (LaserSpinTrack l in _laserSpin) {
            l.dispose();
        }
        _componentRejectProcsList = null;
        _laserSpin = null;
        _multiLaser = null;
        _worldTween = null;
        _fireStylesMain = null;
        base.dispose();
    }

    //---- Accessors ------------------------
    public bool deathComplete {
        get {
            // True once the player is DEAD and the 3-second death timer has dropped below zero;
            // _update counts that timer down only in the dead state.
            return _state == PLAYER_STATE.DEAD && _deathTimer < 0f;
        }
    }

    public bool isActive {
        get {
            return _isActive;
        }
        set {
            // OR-ing makes the flag a latch: once true it stays true, and assigning false leaves
            // it unchanged.
            _isActive = _isActive || value;
        }
    }

    public WMPoint[] moveArray {
        get {
            // Returns the live trail array rather than a copy, so callers see each shift as it
            // happens.
            return _moveArray;
        }
    }

    public bool moveUpdated {
        get {
            return _moveUpdated;
        }
    }

    public WMPoint rightVector {
        get {
            return _rightVector;
        }
    }

    public List<TileEntity> enemiesInRange {
        get {
            return _enemiesInRange;
        }
    }

    public Color bulletColor {
        get {
            return _colorBullet;
        }
    }

    public bool canFire {
        get {
            // Firing is blocked while the hold-fire input is down or a TIME_STOP buff is active.
            return !SolterexCloud.instance.input.getInput(INPUT_TYPE.PLAYER_HOLD_FIRE) && !hasBuff(BUFF.TIME_STOP);
        }
    }

    public override float timeScale() {
        return ConstantsPlayer.instance.gameData.playerTimeScale;
    }

    //---- Position, angle, distance ------------------------

    protected override int _targetOffsetY() {
        return Mathf.FloorToInt(-20);
    }

    public int targetOffsetY() {
        return _targetOffsetY();
    }

    protected override int _sortY() {
        // After the death explosion has played the player sorts at depth 0; before that, by its
        // floored Y position.
        return _hasExploded ? 0 : Mathf.FloorToInt(_pos.y);
    }

    public override bool hasShadow {
        get {
            return true;
        }
    }

    protected override COLLISION[] _collisionArray() {
        return TileEntity._COLLISION_PLAYER;
    }

    public void addInteractionListener(PlayerInteractionListener pListener) {
        // Listeners are combined into one multicast delegate that _handleInteraction invokes with
        // every packet.
        _interactionListeners += pListener;
    }

    public float allDamageMod {
        get {
            return _allDamageMod;
        }
        set {
            // Every assignment runs the stats-change handler, which rebuilds all attack components
            // so the new damage reaches the bullets.
            _allDamageMod = value;
            _onEventPlayerChangeStats();
        }
    }

    private void _resetAllDamageMod() {
        // Example: _buffDamageMod 0.5 gives allDamageMod 1.5. This does not check whether the
        // player is inside a ray.
        allDamageMod = 1f + _buffDamageMod;
    }

    //---- Buffs ------------------------

    public void addBuff(BUFF pBuff, int pAmt = 1, float pLifetime = -1) {
        // A buff type already in the list only gains stacks and returns at once, so the confuse
        // immunity check below applies only to a new CONFUSE buff.
        foreach (BuffBase buff in _buffs) {
            if (buff.type() == pBuff) {
                buff.addStacks(pAmt);
                return;
            }
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveImmuneConfuse>() && pBuff == BUFF.CONFUSE) {
            return;
        }
        // The factory can return null for an unsupported type, in which case nothing is added.
        BuffBase newBuff = ConstantsGameplay.instance.createBuffClass(pBuff, _worldTween, pLifetime);
        if (newBuff == null) {
            return;
        }
        _buffs.Add(newBuff);
        // With pAmt above 1 the new buff receives pAmt - 1 extra stacks. The activate call and
        // _onAddBuff run only in the other branch, when pAmt is 1 or less.
        if (pAmt > 1) {
            newBuff.addStacks(pAmt - 1);
        } else {
            newBuff.doActivate();
            _onAddBuff(pBuff);
        }
    }

    /// <summary>
    /// Side effects of a newly added buff: CONFUSE shows a heart particle, and TIME_STOP pauses
    /// every attack component. _onRemoveBuff undoes both.
    /// </summary>
    private void _onAddBuff(BUFF pBuff) {
        if (pBuff == BUFF.CONFUSE) {
            _addParticle(PARTICLE_TYPE.HEART, -1f);
        }
        if (pBuff == BUFF.TIME_STOP) {
            _pauseAllComponentAttacks();
        }
    }

    /// <summary>
    /// Runs from _update when a buff flagged for deletion is pruned from the list.
    /// </summary>
    private void _onRemoveBuff(BUFF pBuff) {
        if (pBuff == BUFF.CONFUSE) {
            _removeParticle(PARTICLE_TYPE.HEART);
        }
        if (pBuff == BUFF.TIME_STOP) {
            _unpauseAllComponentAttacks();
        }
    }

    public void removeBuff(BUFF pBuff) {
        // Only asks each matching buff to remove itself. The list entry is pruned, and
        // _onRemoveBuff run, in a later _update pass once the buff reports doDelete.
        foreach (BuffBase buff in _buffs) {
            if (buff.type() == pBuff) {
                buff.remove();
            }
        }
    }

    public bool hasBuff(BUFF pBuff) {
        // Checks only the first buff of the type and reports false once it is flagged for
        // deletion, even before _update prunes it.
        foreach (BuffBase buff in _buffs) {
            if (buff.type() == pBuff) {
                return !buff.doDelete;
            }
        }
        return false;
    }

    public BuffBase getBuff(BUFF pBuff) {
        // Returns the first matching buff even when it is flagged for deletion; returns null when
        // there is none.
        foreach (BuffBase buff in _buffs) {
            if (buff.type() == pBuff) {
                return buff;
            }
        }
        return null;
    }

    //---- Knockback ------------------------

    private void _doKnockback(float pAngle, float pSpeed, float pTime, float pHeight, bool pBad, PARTICLE_TYPE pType = PARTICLE_TYPE.NONE) {
        // A running knockback or dodge cannot be replaced, so a second push is dropped until the
        // first ends.
        if (_isKnockedback) {
            return;
        }
        // Only IDLE and ATTACK accept a knockback, so a dead player is never moved this way.
        switch (_state) {
            case PLAYER_STATE.IDLE:
            case PLAYER_STATE.ATTACK:
                if (pBad) {
                    _allowFiring = false;
                }
                _knockbackParticle = pType;
                _knockbackParticleTime = 0f;
                _knockbackBad = pBad;
                _knockbackAngle = pAngle;
                _knockbackSpeed = pSpeed;
                // Example: a wall bounce with pTime 0.21 gives a duration of 0.2205 s, slightly
                // longer than the two 0.105 s tweens, so the tween callback usually ends it first.
                _knockbackDuration = pTime * 1.05f;
                _isKnockedback = true;
                // A rise to pHeight and a second tween under the same "kb" key back to the offsetY
                // read at call time make one hop; the second tween's completion ends the
                // knockback.
                _tween.tween(this, pTime * 0.5f, new Dictionary<string, float>{
                    {"offsetY", pHeight}
                }, true, EASE.EASE_OUT, 0f, "kb");
                _tween.tween(this, pTime * 0.5f, new Dictionary<string, float>{
                    {"offsetY", offsetY}
                }, false, EASE.EASE_IN, 0f, "kb").onComplete(_onKnockbackComplete);
                break;
        }
    }

    protected override void _clearResponsibilities() {
        base._clearResponsibilities();
    }

    private void _onKnockbackComplete() {
        // Reached from the landing tween or from the duration timer in _update, whichever comes
        // first; this guard turns the second call into a no-op.
        if (!_isKnockedback) {
            return;
        }
        _isKnockedback = false;
        // Restores the hold-fire choice rather than plain true, so holding fire survives a bad
        // knockback.
        _allowFiring = _allowFiringDefault;
        _knockbackDuration = 0f;
        _dodgeVector.to(0f, 0f);
        // A finished dodge moves into COOLDOWN, which blocks the next dodge for _DODGE_COOLDOWN
        // seconds.
        if (_dodgeState == DODGE_STATE.DODGE) {
            _setDodgeState(DODGE_STATE.COOLDOWN);
        }
        if (_dodgeParticle != null) {
            // The dash blur fades out over 0.1 s and is then deleted.
            _tween.tween(_dodgeParticle, 0.1f, new Dictionary<string, float>{
                {"alpha", 0f}
            }, true, EASE.LINEAR, 0f, string.Empty).onComplete(() => {
                _dodgeParticle.doDelete = true;
                _dodgeParticle = null;
            });
        }
    }

    //===================================================================
    //================ INTERNAL - OTHER =================================
    //===================================================================

    private void _recalcBulletColor() {
        // Default color, used when the cosmetic has no case of its own (COSMETIC_EYE and unlisted
        // cosmetics).
        _colorBullet = new Color(1, 0.2f, 0.6f, 1);
        switch (_character) {
            case ITEM.COSMETIC_SCIENTIST:
                _colorBullet = new Color(0.686274529f, 0.0823529437f, 0.686274529f, 1);
                break;
            case ITEM.COSMETIC_STARCREEP:
                _colorBullet = new Color(0.2745098f, 0.2745098f, 0.8235294f, 1f);
                break;
            case ITEM.COSMETIC_BRAWLER:
                _colorBullet = new Color(0.843137264f, 0f, 0f, 1f);
                break;
            case ITEM.COSMETIC_EYE:
                break;
            case ITEM.COSMETIC_PUMPKIN:
                _colorBullet = new Color(1, 0.49803922f, 0.15294118f, 1);
                break;
            case ITEM.COSMETIC_EMBALMER:
                _colorBullet = new Color(0.843137264f, 0.47058824f, 10f/255f, 1);
                break;
            case ITEM.COSMETIC_SKELETON_KING:
                _colorBullet = new Color(1, 0f, 0.8f, 1f);
                break;
            default:
                break;
        }
        // Ability colors are checked after the cosmetic and override it. FireBulletsPerma is
        // checked last, so it wins when both abilities are owned.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerGoldenShots>()) {
            _colorBullet = new Color(1, 200f/255f, 0, 1);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerFireBulletsPerma>()) {
            _colorBullet = new Color(1, 0.2f, 0.2f, 1f);
        }
        // The hit box is tinted to match the bullet color.
        _hitBox.setColor(_colorBullet.r, _colorBullet.g, _colorBullet.b);
    }

    private ITEM _character {
        get {
            // Read from game data on every access rather than cached, so a cosmetic change takes
            // effect at once.
            return  ConstantsPlayer.instance.gameData.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC);
        }
    }

    protected override void _onWallCollision(float pX, float pY) {
        // Wall bounces happen only with the MoveLikeSnake ability and never in VELVET_ROOM.
        if (!ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveMoveLikeSnake>() || ConstantsPlayer.instance.gameData.currentWorld ==  WORLD_DEF.VELVET_ROOM) {
			return;
		}
		if (_wallTimer > 0) {
            return;
        }
        // The 0.6 s lockout stops repeated bounces against the same wall.
        _wallTimer = 0.6f;
        WMPoint newPoint = new WMPoint(pX, pY);
        newPoint.reverse();
        // Reversing the collision vector gives the push angle, for a 70-speed, 0.21 s bad
        // knockback that rises 14 units and blocks firing until it ends.
        _doKnockback(newPoint.angle, 70f, 0.21f, -14f, true);
    }

    public override float hitRadius() {
        // Small fixed radius of 3, independent of _collisionWidthLocal.
        return 3f;
    }

    //===================================================================
    //================ INTERNAL - EVENTS ================================
    //===================================================================

    protected override void _addEventListeners() {
        // Subscribes to raw input for the mouse position and hold-fire, and to PLAYER_CHANGE_STATS
        // for rebuilds; _removeEventListeners mirrors both subscriptions.
        base._addEventListeners();
        SolterexCloud.instance.input.inputEvent += _onEventInput;
        SolterexCloud.instance.dispatcher.addEventListener(EVENT.PLAYER_CHANGE_STATS, _onEventPlayerChangeStats);
    }

    protected override void _removeEventListeners() {
        base._removeEventListeners();
        SolterexCloud.instance.input.inputEvent -= _onEventInput;
        SolterexCloud.instance.dispatcher.removeEventListener(EVENT.PLAYER_CHANGE_STATS, _onEventPlayerChangeStats);
    }

    public void onChangeStats() {
        // Order matters: modifiers come first because _refreshAttackComponents reads _modsAttack
        // while creating components.
        refreshModsAttack();
        _refreshAttackComponents();
        _refreshStatusAndProcInfos();
    }

    private void _onEventPlayerChangeStats(WMEvent pEvent = null) {
        // Ignored once the entity is flagged for deletion. Otherwise it rebuilds the attack and
        // also recolors bullets, which onChangeStats alone does not do.
        if (doDelete) {
            return;
        }
        onChangeStats();
        _recalcBulletColor();
    }

    public void setFireBurst(EffectPlayerFireBurst pFireBurst) {
        _flagHasFireBurst = true;
        _effectFireBurst = pFireBurst;
        // The effect is positioned at the muzzle at once; _postRender and _handleFiring keep it
        // there afterwards.
        _effectFireBurst.setOffset(_firingOffsetX, _firingOffsetY);
    }

    private void _setDodgeState(DODGE_STATE pDodgeState) {
        // Entering WAIT_FOR_ANGLE or COOLDOWN loads _dodgeTimer, which _update counts down to
        // drive the next transition.
        _dodgeState = pDodgeState;
        switch (_dodgeState) {
            case DODGE_STATE.NONE:
                break;

            case DODGE_STATE.WAIT_FOR_ANGLE:
                _dodgeTimer = _DODGE_INIT;
                break;

            case DODGE_STATE.COOLDOWN:
                _dodgeTimer = _DODGE_COOLDOWN;
                break;
        }
    }

    public void changeOverlayType() {
        OverlayManager.instance.rebuildWorldOverlay(ConstantsGameplay.instance.mapData, true);
    }

    public void teleportRandom(bool pGlyph) {
        // The STARCREEP cosmetic records the teleport in a flag and tests its special achievement.
        if (_character == ITEM.COSMETIC_STARCREEP) {
            ConstantsPlayer.instance.gameData.modifyFlag(FLAG.STARCREEP_TELEPORT);
            AchievementManager.instance.testAchievementList(new ACHIEVEMENT[]{ACHIEVEMENT.PLAYER_STAR_CREEP_SPECIAL});
        }
        // Two seconds of hit immunity cover the jump.
        _hitTimer = 2;
        // With TeleportEntropy, doExplodeDot(26, 6) on World.player is called both before and
        // after _teleportRandom.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerTeleportEntropy>()) {
            World.player.doExplodeDot(26, 6, false);
        }
        // Pushes overlay parameters onto the "world_zone" layer.
        OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, 20f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
        _teleportRandom();
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerTeleportEntropy>()) {
            World.player.doExplodeDot(26, 6, false);
        }
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.SMALL, SPRITE.sprite_effect_ability_teleport1, SPRITE.sprite_effect_ability_teleport2);
        }
    }

    public override void teleportTo(float pX, float pY) {
        // Clears responsibilities, spawns warp-out particles at the old spot and warp-in particles
        // at the new one, then snaps the camera straight to the new position.
        _clearResponsibilities();
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.WARP_PINK_OUT, 1f, 1, 0f, 0f, 0f, 6, 0f);
        _pos.to(pX, pY);
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.WARP_PINK_IN, 1f, 1, 0f, 0f, 0f, 6, 0f);
        _addParticle(PARTICLE_TYPE.BLOCK_PINK_3x3, 1f);
        ConstantsEvent.instance.refocusCameraInstant();
    }

    private void _animateForDir(string pAnim) {
        // The base name is stored so that _setDir and cosmetic changes can replay it in a new
        // direction.
        _rawAnim = pAnim;
        _image.scaleX = 1f;
        string animString = _rawAnim;
        // Directions 2 to 4 reuse the clips of 8 to 6 mirrored by scaleX -1; 1 and 5 have their
        // own clips. Example: _dir 3 with "idle" plays "_idle_left" mirrored.
        switch (_dir) {
            case 1:
                animString += "_up";
                break;
            case 2:
                _image.scaleX = -1f;
                animString += "_left_up";
                break;
            case 3:
                _image.scaleX = -1f;
                animString += "_left";
                break;
            case 4:
                _image.scaleX = -1f;
                animString += "_down_left";
                break;
            case 5:
                animString += "_down";
                break;
            case 6:
                animString += "_down_left";
                break;
            case 7:
                animString += "_left";
                break;
            case 8:
                animString += "_left_up";
                break;
            default:
                Debug.Log("WHAT?? " + _dir);
                break;
        }
        _doAnimate(animString);
    }

    private void _setDir(int pDir) {
        // No change means no clip restart.
        if (_dir == pDir) {
            return;
        }
        // While the 0.1 s flip debounce runs, direction changes are dropped, not queued, so
        // _checkDir simply tries again on later frames.
        if (_flipTimer > 0) {
            return;
        }
        _flipTimer = _FLIP_RESET;
        _dir = pDir;
        _animateForDir(_rawAnim);
    }

    private void _setState(PLAYER_STATE pNewState) {
        // Entering the current state again does nothing, so IDLE and ATTACK do not restart their
        // clips every frame.
        if (pNewState == _state) {
            return;
        }
        switch (pNewState) {
            case PLAYER_STATE.IDLE:
                if (_flagHasFireBurst) {
                    _effectFireBurst.hide();
                }
                _animateForDir("idle");
                break;

            case PLAYER_STATE.ATTACK:
                if (_flagHasFireBurst) {
                    _effectFireBurst.show();
                }
                _animateForDir("attack");
                break;

            // Death is final here: game data is deleted, music fades, PLAYER_DIE is dispatched,
            // the shadow and fire burst are removed, the player stops being targetable, and all
            // lasers and spin tracks end.
            case PLAYER_STATE.DEAD:
                if (_flagHasFireBurst) {
                    _effectFireBurst.hide();
                }
                _clearComponentTarget();
                WORLD_DEF world = ConstantsPlayer.instance.gameData.currentWorld;
                Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.PlayerDeath, ConstantsPlayer.instance.gameData.getWorldDepth(world), world + "");
                ConstantsPlayer.instance.deleteGameData();
                SolterexCloud.instance.sound.fadeOutMusic(3f);
                SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_playerdeath, 1, true);
                ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.PLAYER_DEATH, 0, 1);
                ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 8, 0f, 0f, 0f, 6);
                SolterexCloud.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.PLAYER_DIE));
                _image.offsetY = 0;
                _shadow.doDelete = true;
                _shadow = null;
                if (_flagHasFireBurst) {
                    _effectFireBurst.doDelete = true;
                    _effectFireBurst = null;
                    _flagHasFireBurst = false;
                }
                _targetable = false;
                // Gives deathComplete a 3 s delay after death.
                _deathTimer = _DEATH_TIMER;
                _doAnimate("dead");
                _velocity.to(0f, 0f);
                _cleanLaserMax(-1);
                _updateLaserSpin(0f, true, 0f);
                break;
        }
        // The state is assigned after the switch, so code run inside these branches still sees the
        // previous state.
        _state = pNewState;
    }

    protected override int _collisionWidth() {
        return _collisionWidthLocal;
    }

    public static float baseMovementSpeed() {
        // Base movement speed of 125, also the value that blood fury and setBoostMoveSpeed
        // restore.
        return 125f;
    }

    public bool isDead() {
        return _state == PLAYER_STATE.DEAD;
    }

    public bool insideRay() {
        return _insideRay;
    }

    //---- Animation ------------------------

    private void _doAnimate(string pAnim) {
        // Clip names are the cosmetic prefix, an underscore and the rest, for example
        // "brawler_attack_up".
        pAnim = _playerAnim + "_" + pAnim;
        _image.animate(pAnim);
    }

    private string _updatePlayerAnim() {
        // Maps the cosmetic to a clip prefix; any cosmetic not listed falls back to "starcreep".
        switch (_character) {
            case ITEM.COSMETIC_BLUE_DEMON_ASPECT_STONE:
                return "blue";
            case ITEM.COSMETIC_RED_DEMON_ASPECT_STONE:
                return "red";
            case ITEM.COSMETIC_PRIEST:
                return "priest";
            case ITEM.COSMETIC_SCAR:
                return "scar";
            case ITEM.COSMETIC_WOMAN:
                return "woman";
            case ITEM.COSMETIC_BRAWLER:
                return "brawler";
            case ITEM.COSMETIC_EMBALMER:
                return "embalmer";
            case ITEM.COSMETIC_EYE:
                return "eye";
            case ITEM.COSMETIC_HORROR:
                return "horror";
            case ITEM.COSMETIC_SCIENTIST:
                return "scientist";
            case ITEM.COSMETIC_SKELETON_KING:
                return "skeletonking";
            case ITEM.COSMETIC_SLIME:
                return "slime";
            case ITEM.COSMETIC_STARCREEP:
                return "starcreep";
            case ITEM.COSMETIC_SUCCUBUS:
                return "succubus";
            case ITEM.COSMETIC_PUMPKIN:
                return "pumpkin";
            default:
                return "starcreep";
        }
    }

    public override Element setColor(float r = 1, float g = 1, float b = 1, float a = 1) {
        // Applies only to the sprite, not the shadow or hit box, and returns this so calls can be
        // chained.
        _image.red = r;
        _image.green = g;
        _image.blue = b;
        _image.alpha = a;
        return this;
    }

    //===================================================================
    //================ RUNTIME - METHODS ================================
    //===================================================================

    protected override void _update(float dt) {
        // Frame order: timers, the damage line, cosmetic refresh, buffs, hit box visibility,
        // input, base update, ray check, firing, facing and the trail. Only after those does the
        // dead check stop the rest.
        if (_flipTimer >= 0f) {
            _flipTimer -= dt;
        }
        _manaRegenTimer -= dt;
        // The timer wraps back to a full cycle each time it drops below zero.
        if (_manaRegenTimer < 0f) {
            _manaRegenTimer = _MANA_REGEN_TIME;
        }
        // Below the end-level line the player takes 1 damage per frame; the hit timer usually
        // ignores all but one hit per second.
        if (_pos.y > OverlayManager.instance.endLevelDamageLine) {
            takeInteraction(InteractionPacket.pass(INTERACTION.DAMAGE, new object[]{"dmg", 1}));
        }
        string playerAnim = _updatePlayerAnim();
        // A cosmetic change restarts the current clip under the new prefix.
        if (playerAnim != _playerAnim) {
            _playerAnim = playerAnim;
            _animateForDir(_rawAnim);
        }
        // Iterates backwards so RemoveAt does not skip the next buff. Each pruned buff runs its
        // remove hook and is disposed.
        int i = _buffs.Count;
        while (i-- > 0) {
            _buffs[i].update(dt);
            if (_buffs[i].doDelete) {
                _onRemoveBuff(_buffs[i].type());
                _buffs[i].dispose();
                _buffs.RemoveAt(i);
            }
        }
        // The hit box shows only while alive, outside VELVET_ROOM, and when the displayHitBox
        // preference is on.
        if (isDead() || ConstantsPlayer.instance.gameData.currentWorld == WORLD_DEF.VELVET_ROOM || !ConstantsApp.prefs.displayHitBox) {
            _hitBox.alpha = 0f;
        } else {
            _hitBox.alpha = 1f;
        }
        // Input is read and converted to velocity before base._update runs.
        _getInput();
        _applyInput();
        base._update(dt);
        bool isInsideRay = OverlayManager.instance.isInsideRay(this);
        // Acts only on entering or leaving a ray. Entering swaps the base of allDamageMod to the
        // BLACK_LIGHT_DAMAGE stat, and leaving restores 1; both keep _buffDamageMod on top.
        if (isInsideRay && !_insideRay) {
            allDamageMod = ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.BLACK_LIGHT_DAMAGE) + _buffDamageMod;
            _insideRay = true;
        } else if (!isInsideRay && _insideRay) {
            _resetAllDamageMod();
            _insideRay = false;
        }
        _handleFiring(dt);
        _checkDir();
        // Example: moving 3 units from the newest entry shifts every point down one slot, drops
        // the oldest, and stores the current position at index 0.
        if (WMMath.distBetweenPoints(_pos, _moveArray[0]) > 2.5f) {
            _moveUpdated = true;
            for (int k = _moveArray.Length - 1; k >= 0; k--) {
                if (k == 0) {
                    _moveArray[k].toPoint(_pos);
                } else {
                    _moveArray[k].toPoint(_moveArray[k - 1]);
                }
            }
        } else {
            _moveUpdated = false;
        }
        // A dead player only counts down the death timer; knockback, bob and dodge handling stop.
        if (_state == PLAYER_STATE.DEAD) {
            _deathTimer -= dt;
            return;
        }
        // Health at or below zero switches to DEAD here; the death effects run inside _setState.
        if (ConstantsPlayer.instance.gameData.playerHealth <= 0f) {
            _setState(PLAYER_STATE.DEAD);
        }
        if (_isKnockedback) {
            if (_knockbackParticle != PARTICLE_TYPE.NONE) {
                _knockbackParticleTime -= dt;
                // Catches up on missed particles. Example: from 0 with dt 0.05 the timer goes to
                // -0.05, and three additions of 0.02 bring it to 0.01, so 3 particles spawn.
                while (_knockbackParticleTime < 0f) {
                    _knockbackParticleTime += _KNOCKBACK_PARTICLE_TIME;
                    ConstantsEvent.instance.spawnParticle(null, _knockbackParticle, 0f, 1, _pos.x, _pos.y, 0f, -24f, 0f);
                }
            }
            // Fallback end in case the landing tween has not already called _onKnockbackComplete.
            if (_knockbackDuration > 0f) {
                _knockbackDuration -= dt;
                if (_knockbackDuration <= 0f) {
                    _onKnockbackComplete();
                }
            }
        } else {
            _sin += dt;
            // Idle bob: with amplitude 1.5 the sprite offset swings between -4 and -1.
            _image.offsetY = -1f - _sinAmp + Mathf.Sin(_sin) * _sinAmp;
            _hitBox.update(dt);
        }
        switch (_dodgeState) {
            case DODGE_STATE.NONE:
                // The no-dodge timer advances only in NONE. Once it reaches 6 s it stays there,
                // and addBuff is called on every such frame until a dodge.
                if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePowerfulMenNeverDodge>()) {
                    if (_timerSinceLastDodge < _NO_DODGE_DAMAGE_BOOST_TIME) {
                        _timerSinceLastDodge += dt;
                    } else {
                        _timerSinceLastDodge = _NO_DODGE_DAMAGE_BOOST_TIME;
                        addBuff(BUFF.DAMAGE_BOOST_THIRTY);
                    }
                }
                break;

            // After the short wait the dodge fires using whatever aim vector is current by then.
            case DODGE_STATE.WAIT_FOR_ANGLE:
                _dodgeTimer -= dt;
                if (_dodgeTimer < 0f) {
                    _doDodge();
                    _setDodgeState(DODGE_STATE.DODGE);
                }
                break;

            // Cooldown ends in WAIT_NO_INPUT, which _getInput leaves only when no dodge input is
            // present, so a held button cannot chain dodges.
            case DODGE_STATE.COOLDOWN:
                _dodgeTimer -= dt;
                if (_dodgeTimer < 0f) {
                    _setDodgeState(DODGE_STATE.WAIT_NO_INPUT);
                }
                break;
        }
        if (_hitTimer > 0f) {
            _hitTimer -= dt;
        }
        if (_wallTimer > 0f) {
            _wallTimer -= dt;
        }
    }

    private void _checkDir() {
        // Keeps the current facing unless something below chooses another.
        _tempDir = _dir;
        if (_state != PLAYER_STATE.DEAD) {
            _velocity.calculateLength();
            // Firing faces the target, walking faces the direction of travel, and a bad knockback
            // faces opposite to the travel, so a pushed player looks back along the push.
            if (_isFiring) {
                _tempDir = WMMath.angleToFaceMapping(_firingAngle, 8);
            } else if (_velocity.length > 0f) {
                if (_isKnockedback && _knockbackBad) {
                    _tempDir = WMMath.angleToFaceMapping(_velocity.angle + 180f, 8);
                } else {
                    _tempDir = WMMath.angleToFaceMapping(_velocity.angle, 8);
                }
            }
        }
        _setDir(_tempDir);
    }
    
    public override float firingOffsetX {
        get {
            // Mirrors the muzzle X with the sprite, so the muzzle flips sides with facing.
            return _firingOffsetX * _image.scaleX;
        }
    }

    public override float laserSpawnOffsetX {
        get {
            return firingOffsetX;
        }
    }

    public override float laserSpawnOffsetY {
        get {
            // Includes the current bob offset and lifts the spawn point 7 units further.
            return firingOffsetY + _image.offsetY - 7f;
        }
    }

    private void _getInput() {
        // Input is zeroed first, so a dead player produces no movement and none of the dodge
        // handling below runs.
        _inputVector.x = 0f;
        _inputVector.y = 0f;
        if (_state == PLAYER_STATE.DEAD) {
            return;
        }

        // During a knockback or dodge the input is a unit vector along the knockback angle, and
        // steering and dodge checks are skipped.
        if (_isKnockedback) {
            _inputVector.to(1f, 0f);
            _inputVector.rotateTo(_knockbackAngle);
        } else {
            // Mouse control steers toward the cursor with a 16-unit dead zone; inside it the
            // player stops.
            if (ConstantsApp.prefs.mouseControl) {
                _inputVector.to(_worldMousePos.x - _pos.x, _worldMousePos.y - _pos.y);
                if (_inputVector.length < 16f) {
                    _inputVector.x = 0f;
                    _inputVector.y = 0f;
                } else {
                    _inputVector.normalize();
                }
            } else {
                _inputVector.toPoint(SolterexCloud.instance.input.joystickVectorLeft());
            }
            // The stop-moving input overrides any steering.
            if (SolterexCloud.instance.input.getInput(INPUT_TYPE.PLAYER_STOP_MOVING)) {
                _inputVector.to(0f, 0f);
            }
            // Confusion inverts the input.
            if (hasBuff(BUFF.CONFUSE)) {
                _inputVector.multiply(-1);
            }
            // Snake movement replays the previous non-zero input whenever input is zero, so the
            // player keeps moving. VELVET_ROOM is exempt.
            if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveMoveLikeSnake>() && ConstantsPlayer.instance.gameData.currentWorld != WORLD_DEF.VELVET_ROOM) {
                if (_inputVector.x == 0f && _inputVector.y == 0f) {
                    _inputVector.x = _prevInputVector.x;
                    _inputVector.y = _prevInputVector.y;
                } else {
                    _prevInputVector.x = _inputVector.x;
                    _prevInputVector.y = _inputVector.y;
                }
            }

            //Dodging
            _rightVector.to(0f, 0f);
            bool dodgeInput = false;

            // In mouse mode the dodge aims at the cursor and counts only when the cursor is at
            // least 16 units away.
            if (ConstantsApp.prefs.mouseControl) {
                if (SolterexCloud.instance.input.getInput(INPUT_TYPE.PLAYER_ACTIVE_DODGE_MOUSE) || SolterexCloud.instance.input.getInput(INPUT_TYPE.PLAYER_ACTIVE_DODGE)) {
                    _rightVector.to(_worldMousePos.x - _pos.x, _worldMousePos.y - _pos.y);
                    if (_rightVector.length < 16f) {
                        _rightVector.to(0f, 0f);
                    } else {
                        _rightVector.normalize();
                        dodgeInput = true;
                    }
                }
            } else {
                // In gamepad mode the dodge button counts only with the left stick past 0.5 and
                // stores that stick. A right stick past 0.5 alone also counts as dodge input and
                // stores the right stick.
                if (SolterexCloud.instance.input.getInput(INPUT_TYPE.PLAYER_ACTIVE_DODGE) && SolterexCloud.instance.input.joystickVectorLeft().length > 0.5f) {
                    dodgeInput = true;
                    _dodgeVector.toPoint(SolterexCloud.instance.input.joystickVectorLeft());
                } else if (SolterexCloud.instance.input.joystickVectorRight().length > 0.5f) {
                    dodgeInput = true;
                    _dodgeVector.toPoint(SolterexCloud.instance.input.joystickVectorRight());
                }
                _rightVector.toPoint(SolterexCloud.instance.input.joystickVectorRight());
            }

            //Test for dodge state
            switch (_dodgeState) {
                // Only NONE starts a dodge, and only WAIT_NO_INPUT reacts to the input being
                // released; other states ignore input here.
                case DODGE_STATE.NONE:
                    if (dodgeInput) {
                        _setDodgeState(DODGE_STATE.WAIT_FOR_ANGLE);
                    }
                    break;

                case DODGE_STATE.WAIT_NO_INPUT:
                    if (!dodgeInput) {
                        _setDodgeState(DODGE_STATE.NONE);
                    }
                    break;
            }
        }
        // Lengths are refreshed for the readers that follow. Stick input over 1 is normalized, so
        // diagonal overshoot cannot exceed full speed.
        _rightVector.calculateLength();
        _inputVector.calculateLength();
        if (_inputVector.length > 1f) {
            _inputVector.normalize();
        }
    }

    private void _doDodge(bool pRandomDir = false, float pDistanceMod = -1) {
        // Random dodges build the direction from two getRandomInt(-1, 1) results; otherwise the
        // aim vector is used by reference.
        WMPoint dodgeVec = pRandomDir ? new WMPoint(SolterexCloud.instance.random.getRandomInt(-1, 1, string.Empty), SolterexCloud.instance.random.getRandomInt(-1, 1, string.Empty)) : _rightVector;
        // When the chosen vector has angle 0, the direction comes from _dodgeVector.
        if (dodgeVec.angle == 0) {
            dodgeVec.toPoint(_dodgeVector);
        }
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_dodge, 0.7f, true);
        // Default tuning: distance factor 0.9 and 0.216 s duration, giving speed 180 × 0.9 = 162.
        // Starcreep uses 1.83 and 0.18 s (about 329 speed), Priest 0.8, and Embalmer 0.6 with 0.3
        // s.
        float pDistMod = 0.9f;
        float pDodgeSpeed = 0.216f;
        _dodgeParticle = ConstantsEvent.instance.spawnParticleWithColor(_pos, PARTICLE_TYPE.DASH_BLUR, bulletColor, 0f, 1, 0, -1, 0, -22);
        _dodgeParticle.rotation = dodgeVec.angle + 180f;
        _tween.tween(_dodgeParticle, 0.1f, new Dictionary<string, float>{
            {"alpha", 0.75f}
        }, true, EASE.LINEAR, 0.1f, "a");
        switch (_character) {
            case ITEM.COSMETIC_STARCREEP:
                pDistMod = 1.83f;
                pDodgeSpeed = 0.18f;
                break;

            case ITEM.COSMETIC_PRIEST:
                pDistMod = 0.8f;
                break;

            case ITEM.COSMETIC_EMBALMER:
                pDistMod = 0.6f;
                pDodgeSpeed = 0.3f;
                break;
        }
        // An explicit distance factor replaces the cosmetic value and fixes the duration at 0.21
        // s.
        if (pDistanceMod > 0f) {
            pDistMod = pDistanceMod;
            pDodgeSpeed = 0.21f;
        }
        _dodgeParticle.scaleY = 0.8f;
        _tween.tween(_dodgeParticle, pDodgeSpeed, new Dictionary<string, float>{
            {"scaleY", 1f}
        }, true, EASE.LINEAR, 0f, "s");
        // When the buff mapped from the CONFUSE status is active, the distance factor is negated,
        // so the speed passed to knockback is negative.
        if (hasBuff(ConstantsGameplay.instance.getBuffFromStatus(STATUS_TYPE.CONFUSE))) {
            pDistMod *= -1;
        }
        // The dodge itself is a good knockback, so firing stays allowed. It is dropped if another
        // knockback is already running, and avoidable damage and statuses are ignored while it
        // lasts.
        _doKnockback(dodgeVec.angle, 180f * pDistMod, pDodgeSpeed, 0f, false, PARTICLE_TYPE.PINK_SQUARE_DODGE);
        // The alpha dips to 0.4 and back over the dodge, half the duration each way.
        _tween.tween(this, pDodgeSpeed * 0.5f, new Dictionary<string, float>{
            {"alpha", 0.4f}
        }, true, EASE.EASE_OUT, 0f, "dodge_alpha");
        _tween.tween(this, pDodgeSpeed * 0.5f, new Dictionary<string, float>{
            {"alpha", 1f}
        }, false, EASE.EASE_IN, 0f, "dodge_alpha");
        // Dodging resets the no-dodge timer and takes away its damage boost.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePowerfulMenNeverDodge>()) {
            _timerSinceLastDodge = 0;
            removeBuff(BUFF.DAMAGE_BOOST_THIRTY);
        }
    }

    //===================================================================
    //================ RUNTIME - EVENTS =================================
    //===================================================================

    //===================================================================
    //================ EVENTS - CUSTOM ==================================
    //===================================================================

    protected virtual void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
        switch (pInput) {
            case INPUT_TYPE.MOUSE:
                // Each mouse event converts the pointer to a world position through the camera;
                // the pointer phase is not used.
                _worldMousePos.toPoint(_camera.UIToWorldPosition(pPointer.viewportAtZ(0f).vector3));
                switch (pPhase) {
                    case INPUT_PHASE.DOWN:
                        break;
                    case INPUT_PHASE.MOVE:
                        break;
                    case INPUT_PHASE.UP:
                        break;
                }
                break;

            // Hold-fire sets both the live flag and its default, so the choice survives the
            // restore at the end of a knockback.
            case INPUT_TYPE.PLAYER_HOLD_FIRE:
                switch (pPhase) {
                    case INPUT_PHASE.DOWN:
                        _allowFiring = _allowFiringDefault = false;
                        break;

                    case INPUT_PHASE.UP:
                        _allowFiring = _allowFiringDefault = true;
                        break;
                }
                break;
        }
    }

    private void _applyInput() {
        // A dead player is held at zero velocity.
        if (_state == PLAYER_STATE.DEAD) {
            _velocity.to(0f, 0f);
            return;
        }
        if (_inputVector.length > 0f) {
            // The first movement input activates firing for good through the isActive latch.
            _isActive = true;
            // Stops the "def" velocity tween before velocity is set directly from input.
            _tween.stop(_velocity, "def");
            _velocity.to(1f, 0f);
            _velocity.rotateTo(_inputVector.angle);
            if (_isKnockedback) {
                // A knockback moves at its own fixed speed, ignoring stats.
                _velocity.normalizeTo(_knockbackSpeed);
            } else { 
                float inputLength = _inputVector.length;
                // Snake movement always moves at full speed, whatever the stick length.
                if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveMoveLikeSnake>()) {
                    inputLength = 1;
                }
                // Example: speed 125, MOVE_SPEED stat 1.2 and half stick 0.5 give a velocity
                // length of 75.
                _velocity.normalizeTo(_movementSpeed * ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.MOVE_SPEED) * inputLength);
            }
            _hasInputVelocity = true;
        } else { 
            // When input stops, velocity eases to zero over 0.25 s. This starts once per release,
            // because the flag is cleared here.
            if (_hasInputVelocity) {
                _hasInputVelocity = false;
                _tween.tween(_velocity, 0.25f, new Dictionary<string, float>{
                    {"length", 0}
                });
            }
        }
    }

    //----- Attacking ---------------

    private BulletProp _bulletPropMain {
        get {
            return _bulletPropMainRef;
        }
        set {
            _bulletPropMainRef = value;
        }
    }
    private BulletProp _bulletPropSecondary {
        get {
            // Always the pink secondary bullet; this value cannot be set.
            return ConstantsBullet.playerPinkSecondary;
        }
    }

    /// <summary>
    /// Builds one attack component from fire styles and modifiers. A -1 in any custom argument
    /// means unset; the styles fill some of them. Styles are applied in a fixed order (shotgun,
    /// spray, burst, slow, circle), so later ones overwrite values set by earlier ones.
    /// </summary>
    private CompAttackBase _createAttackComponent(int pId, ModsAttackInfo pMod = null, BulletProp pBulletProp = null, float pCustomTimeBetweenShots = -1, float pCustomTimeBetweenVolleys = -1, int pCustomBulletsPerShot = -1, int pCustomShotsPerVolley = -1, float pCustomDamageMod = -1, int pTargetIndex = 0, bool pRejectProcs = false, bool pForceNoSpread = false, List<FIRE_STYLE> pFireStyles = null) {
        float pDamageMod = pCustomDamageMod == -1 ? 1f : pCustomDamageMod;
        COMPONENTS_ATTACK pType = COMPONENTS_ATTACK.COMP_ATTACK_AIMED;
        CompAttackBase component;
        float velocityMod = 1;
        if (pFireStyles == null) {
            pFireStyles = new List<FIRE_STYLE>();
            pFireStyles.Add(FIRE_STYLE.NONE);
        }
        if (pMod == null) {
            // Missing modifiers and bullet default to the player's current ones.
            pMod = _modsAttack;
        }
        if (pBulletProp == null) {
            pBulletProp = _bulletPropMain;
        }
        int pPen = 0;
        if (pCustomTimeBetweenVolleys == -1) {
            // A non-negative fireRate leaves the volley gap unset. Only a negative one, such as
            // the -20 used for extra components when a laser is owned, yields a value here.
            pCustomTimeBetweenVolleys = pMod.fireRate < 0 ? (pMod.fireRate * 0.25f) : -1;
        }
        // Shotgun switches to the shotgun component with triple damage and one shot per volley
        // unless one was given.
        if (pFireStyles.IndexOf(FIRE_STYLE.SHOTGUN) > -1) {
            pType = COMPONENTS_ATTACK.COMP_ATTACK_SHOTGUN;
            pDamageMod *= 3f;
            if (pCustomShotsPerVolley == -1) {
                pCustomShotsPerVolley = 1;
            }
            if (pCustomTimeBetweenShots == -1) {
                pCustomTimeBetweenShots = pMod.fireRate < 0 ? (Mathf.Abs(pMod.fireRate * 0.2f)) : -1;
            }
        }

        // Spray: with a fireRate of 4 and no spread, bulletsPerShot = 1 + 1 = 2, shotsPerVolley =
        // 4, and volley gap = 0.68 - 0.16 + 0.16 = 0.68 s. Damage is multiplied by 1.4 only while
        // it is below 1.8, so shotgun's 3 is left as is.
        if (pFireStyles.IndexOf(FIRE_STYLE.SPRAY) > -1) {
            if (pType == COMPONENTS_ATTACK.COMP_ATTACK_AIMED) {
                pType = COMPONENTS_ATTACK.COMP_ATTACK_SPRAY;
            }
            if (pDamageMod < 1.8f) {
                pDamageMod *= 1.4f;
            }
            velocityMod = 0.75f;
            pCustomBulletsPerShot = 1 + pMod.bulletsPerShot;
            pCustomShotsPerVolley = 4 + pMod.shotsPerVolley * 2;
            pCustomTimeBetweenVolleys = 0.68f - pMod.fireRate * 0.04f + (pCustomShotsPerVolley > 0 ? pCustomShotsPerVolley * 0.04f : 0);
            if (pCustomTimeBetweenShots == -1) {
                pCustomTimeBetweenShots = pMod.fireRate < 0 ? (Mathf.Abs(pMod.fireRate * 0.3f)) : -1;
            }
        }

        // Burst triple with a fireRate of 4: volleys every 0.58 s, 0.058 s between shots, 3 shots.
        // Damage is multiplied by 2.2 while below 3.
        if (pFireStyles.IndexOf(FIRE_STYLE.BURST_TRIPLE) > -1) {
            pCustomTimeBetweenVolleys = 0.8f - pMod.fireRate * 0.055f;
            pCustomTimeBetweenShots = 0.07f - pMod.fireRate * 0.003f;
            pCustomShotsPerVolley = 3;
            if (pDamageMod < 3f) {
                pDamageMod *= 2.2f;
            }
        }

        // Slow shots are 1.5 times faster bullets with damage of at least 4. The volley gap with
        // one shot and a fireRate of 4 is 0.5 - 0.2 + 0.06 = 0.36 s, floored at 0.
        if (pFireStyles.IndexOf(FIRE_STYLE.SLOW) > -1) {
            if (pCustomShotsPerVolley == -1) {
                pCustomShotsPerVolley = 1;
            }
            velocityMod = 1.5f;
            pCustomTimeBetweenVolleys = Mathf.Max(0.5f - pMod.fireRate * 0.05f + (pCustomShotsPerVolley > 0 ? pCustomShotsPerVolley * 0.06f: 0), 0f);
            if (pDamageMod < 4f) {
                pDamageMod = 4f;
            }
            // Slow gives 3 penetration, minus 1 with burst; shotgun sets it to 1 and spray to 0,
            // checked in that order.
            pPen+= 3;

            if (pFireStyles.IndexOf(FIRE_STYLE.BURST_TRIPLE) > -1) {
                pPen--;
            }
            if (pFireStyles.IndexOf(FIRE_STYLE.SHOTGUN) > -1) {
                pPen = 1;
            }
            if (pFireStyles.IndexOf(FIRE_STYLE.SPRAY) > -1) {
                pPen = 0;
            }
            if (pPen < 0) {
                pPen = 0;
            }
        }

        // Circle overrides every earlier component type.
        if (pFireStyles.IndexOf(FIRE_STYLE.CIRCLE) > -1) {
            pType = COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE;
        }

        // Plain fire sets a shot gap only for a negative fireRate, for example 1.6 s at -20.
        if (pFireStyles.IndexOf(FIRE_STYLE.NONE) > -1 && pCustomTimeBetweenShots == -1) {
            pCustomTimeBetweenShots = pMod.fireRate < 0 ? (Mathf.Abs(pMod.fireRate * 0.08f)) : -1;
        }

        // The bullet's own penetration raises the count. A negative bullet penetration sets it to
        // 0 instead, cancelling what slow added.
        if (pPen < pBulletProp.penetration) {
            pPen = pBulletProp.penetration;
        } else if (pBulletProp.penetration < 0) {
            pPen = 0;
        }
        int laserId = pId * _COMP_ID_SECONDARY_MULTIPLIER;
        int laserCount,
            i,
            pTarget;
        LaserProp pLaserProp;
        int pBullets;
        float pDamage;
        bool pSound;
        // Laser damage is 0.96, or 1.32 with more than one laser ability, which also switches to
        // the big laser prop; the style damage changes above do not apply.
        if (pFireStyles.IndexOf(FIRE_STYLE.LASER) > -1) {
            laserCount = ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassivePlayerLaser>().Count;
            pDamageMod = (0.96f) + (laserCount > 1 ? 0.36f : 0f);
            // With spread, one main laser is created on pId, plus one extra laser per spread shot
            // with ids from pId * 100 and target index pTargetIndex + i.
            if (!pForceNoSpread && (_spreadShot > 0 || pCustomBulletsPerShot > 0)) {
                pTarget = pId;
                pLaserProp = laserCount > 1 ? ConstantsBullet.playerLaserBig : ConstantsBullet.playerLaserSmall;
                pBullets = pTargetIndex;
                pDamage = pDamageMod;
                pSound = pId == _COMP_ID_MAIN;
                component = addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_LASER, pMod, null, -1, -1, -1, -1, 0, 0, 0, false, pTarget, pLaserProp, pBullets, pDamage, 1f, 0, pSound);
                for (i = 0; i < _spreadShot; i++) {
                    pBullets = laserId;
                    pLaserProp = laserCount > 1 ? ConstantsBullet.playerLaserBig : ConstantsBullet.playerLaserSmall;
                    pTarget = pTargetIndex + i;
                    pDamage = pDamageMod;
                    pSound = pId == _COMP_ID_MAIN;
                    addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_LASER, pMod, null, -1, -1, -1, -1, 0, 0, 0, false, pBullets, pLaserProp, pTarget, pDamage, 1f, 0, pSound);
                    laserId++;
                }
            } else {
                pTarget = pId;
                pLaserProp = laserCount > 1 ? ConstantsBullet.playerLaserBig : ConstantsBullet.playerLaserSmall;
                pBullets = pTargetIndex;
                pDamage = pDamageMod;
                pSound = pId == _COMP_ID_MAIN;
                component = addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_LASER, pMod, null, -1, -1, -1, -1, 0, 0, 0, false, pTarget, pLaserProp, pBullets, pDamage, 1f, 0, pSound);
            }
        } else {
            // Without a laser, spread or a custom bullet count turns an aimed component into a
            // spread component; other types stay as they are.
            if (!pForceNoSpread && (_spreadShot > 0 || pCustomBulletsPerShot > 0)) {
                if (pType ==      COMPONENTS_ATTACK.COMP_ATTACK_AIMED) {
                    pType = COMPONENTS_ATTACK.COMP_ATTACK_SPREAD;
                }
            }
            pTarget = pId;
            pBullets = pTargetIndex;
            pDamage = pDamageMod;
            pSound = pId == _COMP_ID_MAIN;
            component = addComponentAttack(pType, pMod, pBulletProp, pCustomTimeBetweenShots, pCustomTimeBetweenVolleys, pCustomBulletsPerShot, pCustomShotsPerVolley, 0, 0, 0, false, pTarget, null, pBullets, pDamage, velocityMod, pPen, pSound);
        }
        // The id is recorded so that later bullet variants create their own component instead of
        // adding a proc here.
        if (pRejectProcs) {
            _componentRejectProcsList.Add(pId);
        }
        
        return component;
    }
    
    /// <summary>
    /// Full rebuild: all components and the proc reject list are cleared, the main bullet resets to
    /// pink, and the proc counter restarts before the abilities are applied in a fixed order.
    /// </summary>
    private void _refreshAttackComponents() {
        _removeComponentsAttack();
        _componentRejectProcsList.Clear();
        _bulletPropMain = ConstantsBullet.playerPinkMain;
        _fireStylesMain.Clear();
        _counterBulletMain = 0;
        int compId = 1;
        ModsAttackInfo mods = _modsAttack;
        // A laser takes id 1 and rejects procs. Later bullet variants move to id 2 with a copy of
        // the modifiers whose fireRate is -20, so the negative-rate branches of
        // _createAttackComponent apply to them.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerLaser>()) {
            _fireStylesMain.Add(FIRE_STYLE.LASER);
            _addBulletToComponent(_bulletPropMain, compId, false, mods, -1, -1, -1, -1, -1, 0, true, false, _fireStylesMain);
            compId ++;
            mods = _modsAttack.Copy();
            mods.fireRate = -20f;
        }

        // Without a laser the bullet id is 1, so the extra components get ids 2, 3, and so on;
        // with a laser they start at 3.
        int compIdMax = compId + 1;
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerFlameThrower>()) {
            // Flamethrower always gets its own component with the ability's bullet count plus 6
            // per spread shot. Example: spread 1 and a fireRate of 4 give num + 6 bullets, 0.16 -
            // 0.02 = 0.14 s between shots, and damage 1.8.
            int bulletsPerShot = ((AbilityDataPassivePlayerFlameThrower)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassivePlayerFlameThrower>()[0]).num + _spreadShot * 6;
            _addBulletToComponent(ConstantsBullet.playerFlameThrower, compId, false, mods, _spreadShot > 0 ? 0.16f - _modsAttack.fireRate * 0.005f: -1, -1, bulletsPerShot, -1, _spreadShot > 0 ? 1.8f: -1, 0, true, true, _getMainBulletFireStyles());
        }

        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFireball>()) {
            _addBulletToComponent(ConstantsBullet.playerFireball, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }
        // The bubble variant also adds a random-angle component firing the huge bubble.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerBubbleDeepOne>()) {
            _addBulletToComponent(ConstantsBullet.bubbleHugePlayer, compId, true, mods, 0.37f - _modsAttack.fireRate * 0.017f, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
            // Components that are not bullet variants take ids from a second counter starting
            // just above the bullet id.
            addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_RANDOM_ANGLE, _modsAttack, ConstantsBullet.bubbleHugePlayer, -1, 0.8f, 1, 2, 0, 0, 0, false, compIdMax++, null, 0, 1.8f, 1f, 0, false);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerPlague>()) {
            _addBulletToComponent(ConstantsBullet.playerPlague, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerIceSlow>()) {
            _addBulletToComponent(ConstantsBullet.playerIceSlow, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerIceRoot>()) {
            _addBulletToComponent(ConstantsBullet.playerIceRoot, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerFireball>()) {
            _addBulletToComponent(ConstantsBullet.playerFireball, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerBulletsFear>()) {
            _addBulletToComponent(ConstantsBullet.playerFear, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerBulletsKnockback>()) {
            _addBulletToComponent(ConstantsBullet.playerKnockback, compId, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }

        // If no ability claimed id 1, the pink main bullet is created there so there is always a
        // main component.
        if (!_hasComponentAttack(1)) {
            _addBulletToComponent(_bulletPropMain, 1, true, mods, -1, -1, -1, -1, -1, 0, false, false, _getMainBulletFireStyles());
        }

        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerSpiral>()) {
            addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, _modsAttack, ConstantsBullet.playerSpiral, -1, -1, 1, 1, 0, 0, 0, false, compIdMax++, null, 0, 1f, 1f, 0, false);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerFireCrash>()) {
            addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, _modsAttack, ConstantsBullet.playerFireCrash, -1, -1, 6, 1, 0, 0, 0, false, compIdMax++, null, 0, 1f, 1f, 0, false);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerMissile>()) {
            int glyphTotal = ((AbilityDataPassivePlayerMissile)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassivePlayerMissile>()[0]).num;
            addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, _modsAttack, ConstantsBullet.playerMissile, -1, 1.4f - _modsAttack.fireRate * 0.02f, glyphTotal, 1, 0, 0, 0, false, compIdMax++, null, 0, 0.9f, 1f, 0, false);
        }
        // Mortar with two or more mortar abilities fires 5 bullets and 3 shots instead of 3 and 2.
        // The empowered version uses the bouncing meteor bullet with its own timing and damage.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerMortar>()) {
            int glyphCount = ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassivePlayerMortar>().Count;
            if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerEmpoweredMortars>()) {
                addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, _modsAttack, ConstantsBullet.mortarMeteorBounce, -1, 1.5f - _modsAttack.fireRate * 0.03f, 3 + (glyphCount > 1 ? 2 : 0), 2 + (glyphCount > 1 ? 1 : 0), 0, 0, 0, false, compIdMax++, null, 0, 0.8f, 1f, 0, false);
            } else {
                addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, _modsAttack, ConstantsBullet.playerMortar, -1, 1.3f - _modsAttack.fireRate * 0.042f, 3 + (glyphCount > 1 ? 2 : 0), 2 + (glyphCount > 1 ? 1 : 0), 0, 0, 0, false, compIdMax++, null, 0, 1.5f, 1f, 0, false);
            }
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerAoEPulse>()) {
            addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_SPRAY, _modsAttack, ConstantsBullet.bubbleSmallSpawnOnDeath, -1, 2.2f - _modsAttack.fireRate * 0.05f, 3, 2, 0, 0, 0, false, compIdMax++, null, 0, 1f, 1f, 0, false);
        }
        // Spiral shot with a laser becomes a laser spin of 4 + spread lasers; otherwise it is a
        // spiral component of the main bullet.
        if (hasBuff(BUFF.SPIRAL_SHOT)) {
            if (_fireStylesMain.IndexOf(FIRE_STYLE.LASER) > -1) {
                doLaserSpin(4 + _spreadShot, 3, 2, false);
            } else {
                addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_SPIRAL, _modsAttack, _bulletPropMain, -1, 0.1f, 4 + _spreadShot, 6, 0, 0, 0, false, compIdMax++, null, 0, 1f, 1f, 0, false);
            }
        }
        if (hasBuff(BUFF.FIRE_CRASHER)) {
            addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_SPIRAL, _modsAttack, ConstantsBullet.playerFireCrash, 0.5f, -1, 8, 8, 0, 0, 0, false, compIdMax++, null, 0, 1f, 1f, 0, false);
        }

        // Each proc ability attaches its bullet to component 1, firing every procRateNumBullets
        // shots.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveProcPlagueCommon>()) {
            _getComponentAttack(1).addProc(new ProcBase(PROC_TYPE.EVERY_X_SHOTS, ((AbilityDataPassiveProcPlagueCommon)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassiveProcPlagueCommon>()[0]).procRateNumBullets, null, ConstantsBullet.playerPlague));
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveProcFearCommon>()) {
            _getComponentAttack(1).addProc(new ProcBase(PROC_TYPE.EVERY_X_SHOTS, ((AbilityDataPassiveProcFearCommon)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassiveProcFearCommon>()[0]).procRateNumBullets, null, ConstantsBullet.playerFear));
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveProcKnockbackCommon>()) {
            _getComponentAttack(1).addProc(new ProcBase(PROC_TYPE.EVERY_X_SHOTS, ((AbilityDataPassiveProcKnockbackCommon)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassiveProcKnockbackCommon>()[0]).procRateNumBullets, null, ConstantsBullet.playerKnockback));
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveProcIceSlowCommon>()) {
            _getComponentAttack(1).addProc(new ProcBase(PROC_TYPE.EVERY_X_SHOTS, ((AbilityDataPassiveProcIceSlowCommon)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassiveProcIceSlowCommon>()[0]).procRateNumBullets, null, ConstantsBullet.playerIceSlow));
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveProcExplosionRare>()) {
            _getComponentAttack(1).addProc(new ProcBase(PROC_TYPE.EVERY_X_SHOTS, ((AbilityDataPassiveProcExplosionRare)ConstantsPlayer.instance.gameData.getAbilitiesOfType<AbilityDataPassiveProcExplosionRare>()[0]).procRateNumBullets, null, ConstantsBullet.playerBulletExplosionOnDeath));
        }
        mods = null;
        // Rebuilt components are unpaused except under TIME_STOP, so a rebuild during time stop
        // keeps attacks paused.
        if (!hasBuff(BUFF.TIME_STOP)) {
            _unpauseAllComponentAttacks();
        }
    }
    
    //Can/Should also be used to let the game know to change the bullet type
    private void _addBulletToComponent(BulletProp pProp, int pId, bool pAddAsProc = true, ModsAttackInfo pMods = null, float pCustomTimeBetweenShots = -1, float pCustomTimeBetweenVolleys = -1, int pCustomBulletsPerShot = -1, int pCustomShotsPerVolley = -1, float pCustomDamageMod = -1, int pTargetIndex = 0, bool pRejectProcs = false, bool pForceNoSpread = false, List<FIRE_STYLE> pFireStyles = null) {
        // The counter sets the proc interval. Example without a laser: plague first takes id 1 as
        // the main bullet, then ice slow becomes an every-2-shots proc and fear an every-3-shots
        // proc.
        _counterBulletMain ++;
        if (_hasComponentAttack(pId)) {
            // A variant becomes a proc only if asked to and the component accepts procs; otherwise
            // it gets a new component at a free id derived from pId.
            if (pAddAsProc && !_testProcRejectList(pId)) {
                _getComponentAttack(pId).addProc(new ProcBase(PROC_TYPE.EVERY_X_SHOTS, _counterBulletMain, null, pProp));
            } else {
                _createAttackComponent(_getFreeComponentAttackId(pId), pMods, pProp, pCustomTimeBetweenShots, pCustomTimeBetweenVolleys, pCustomBulletsPerShot, pCustomShotsPerVolley, pCustomDamageMod, pTargetIndex, pRejectProcs, pForceNoSpread, pFireStyles);
            }
        } else {
            // The first bullet on an empty id becomes the main bullet, which later spiral shots
            // reuse.
            _bulletPropMain = pProp;
            _createAttackComponent(pId, pMods, pProp, pCustomTimeBetweenShots, pCustomTimeBetweenVolleys, pCustomBulletsPerShot, pCustomShotsPerVolley, pCustomDamageMod, pTargetIndex, pRejectProcs, pForceNoSpread, pFireStyles);
        }
    }

    private List<FIRE_STYLE> _getMainBulletFireStyles() {
        // Returns the shared list, not a copy, so each call overwrites the styles handed out by
        // the previous call.
        _fireStylesMain.Clear();
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFireStyleBurstTriple>()) {
            _fireStylesMain.Add(FIRE_STYLE.BURST_TRIPLE);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFireStyleShotgun>()) {
            _fireStylesMain.Add(FIRE_STYLE.SHOTGUN);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFireStyleSlow>()) {
            _fireStylesMain.Add(FIRE_STYLE.SLOW);
        }
        // Flurry and spray both map to the spray style.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFireStyleSpray>() || ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFireStyleFlurry>()) {
            _fireStylesMain.Add(FIRE_STYLE.SPRAY);
        }
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerFlameThrower>() && _spreadShot >= 1) {
            _fireStylesMain.Add(FIRE_STYLE.CIRCLE);
        }
        // NONE marks plain fire so _createAttackComponent can set its shot gap.
        if (_fireStylesMain.Count == 0) {
            _fireStylesMain.Add(FIRE_STYLE.NONE);
        }
        return _fireStylesMain;
    }

    private bool _testProcRejectList(int pId) {
        // Linear search; the list holds at most a few ids per rebuild.
        foreach (int id in _componentRejectProcsList) {
            if (id == pId) {
                return true;
            }
        }
        return false;
    }

    public override void refreshModsAttack() {
        base.refreshModsAttack();
        // Fixed player values: bulletsPerShot is spread + 1, and fireRate is 4 times the
        // FIRE_SPEED stat, for example 4.8 at a stat of 1.2.
        _modsAttack.magnitude = 0;
        _modsAttack.shotsPerVolley = 0;
        _modsAttack.bulletsPerShot = _spreadShot + 1;
        _modsAttack.fireRate = 4f * ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.FIRE_SPEED);
        // With the low-health ability, _onHealthChange sets damage and tint; otherwise damage is
        // the DAMAGE stat times allDamageMod.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveLowHealthPowerUp>()) {
            _onHealthChange();
        } else {
            _modsAttack.damagePerBullet = ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * _allDamageMod;
        }
        _modsAttack.isPlayer = true;
    }

    private void _onHealthChange() {
        // Tint green and blue are 2 - powerMod: a mod of 1 leaves the sprite white, and 1.5 gives
        // 0.5, a red tint that deepens as the mod grows.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveLowHealthPowerUp>()) {
            _modsAttack.damagePerBullet = ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * _allDamageMod * _calculateLowHealthPowerMod();
            float powerMod = _calculateLowHealthPowerMod();
            _setTintBase(new Color(1, 1f * (1-(powerMod-1)), 1f * (1-(powerMod-1))));
        }
    }

    private float _calculateLowHealthPowerMod() {
        return ConstantsPlayer.instance.gameData.getLowHealthPowerMod();
    }

    private void _refreshStatusAndProcInfos() {
        // Looks up component 1 and logs when it is missing.
        CompAttackBase main = _getComponentAttack(1);
        if (main == null) {
            Debug.Log("[Player](_refreshStatusAndProcInfos) Main component is null? Returning.");
            return;
        }
    }

    private void _handleFiring(float dt) {
        // Nothing fires until the player has moved once.
        if (!_isActive) {
            return;
        }
        // Dead: firing stops, the target marker clears, and the enemy list is emptied.
        if (_state == PLAYER_STATE.DEAD) {
            _isFiring = false;
            _target.setTarget(null);
            while (_enemiesInRange.Count > 0) {
                _enemiesInRange.RemoveAt(_enemiesInRange.Count - 1);
            }
            return;
        }
        
        // Scans run only when needed: a component is ready, a touch-damage pulse is due, or the
        // 0.32 s cap has passed. With the touch ability, a ready melee timer forces a scan every
        // frame, so the melee check uses current distances.
        _timerMinimumEnemiesInRangeRefresh -= dt;
        if (_isAnyComponentReadyToFire(dt)) {
            _refreshEnemiesInRange();
        } else if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveDamageOnTouch>() && _meleeTimer <= 0) {
            _refreshEnemiesInRange();
        } else if (_timerMinimumEnemiesInRangeRefresh <= 0) {
            _refreshEnemiesInRange();
        }

        bool showFireBurst = false;
        // _isFiring comes from the last scan. Firing switches to ATTACK, aims at the marker and
        // hands the enemy list to the components; otherwise the targets clear, the components run
        // without firing, and the state goes back to IDLE.
        if (_isFiring) {
            _setState(PLAYER_STATE.ATTACK);
            _firingAngle = _calcEntityAngle(_target);
            
            if (_state != PLAYER_STATE.DEAD) {
                _setComponentTarget(_enemiesInRange);
            }
            showFireBurst = _runComponentAttacks(dt);
        } else {
            _clearComponentTarget();
            showFireBurst = _runComponentAttacks(dt, false);
            _setState(PLAYER_STATE.IDLE);
        }
        // Removes all lasers left in _multiLaser and advances the laser spin tracks.
        _cleanLaserMax(-1);
        _updateLaserSpin(dt, false, firingOffsetY);
        // The fire burst plays only on frames where a component reported a shot.
        if (showFireBurst && _flagHasFireBurst) {
            _effectFireBurst.onPlayerFire();
            _effectFireBurst.setOffset(_firingOffsetX, _firingOffsetY + _image.offsetY - 11f);
        }

        // Touch damage: when the timer is ready and the player is not knocked back, every scanned
        // enemy within 24 units takes 3 × DAMAGE × 1.25, or 1.75 with BoostPunch. Example: DAMAGE
        // 2 gives 7.5 per punch; the timer then resets to 0.2 s, or 0.1 s while invincible.
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveDamageOnTouch>()) {
            if (_meleeTimer > 0f) {
                _meleeTimer -= dt;
            } else if (!_isKnockedback) {
                float pPowerful = 1.25f;

                if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerBoostPunch>()) {
                    pPowerful = 1.75f;
                }
                for (int i = 0; i < _enemiesInRange.Count; i ++) {
                    if (_enemiesInRange[i].rangeFromPlayer <= _ENEMY_MELEE_RANGE) {
                        ConstantsEvent.instance.spawnParticle(_enemiesInRange[i].pos, PARTICLE_TYPE.MELEE_PUNCH, 0f, 1, 0f, 0f, 0f, _enemiesInRange[i].offsetY - 20, 0f);
                        _dealDamageToEntity(_enemiesInRange[i], ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * 3 * pPowerful, WMMath.angleBetweenPoints(_pos, _enemiesInRange[i].pos), false);
                        _meleeTimer = _invincible ? 0.1f : 0.2f;
                    }
                }
            }
        }
    }

    private bool _refreshEnemiesInRange() {
        // Each scan resets the refresh cap and rebuilds the list and the firing flag from scratch.
        _timerMinimumEnemiesInRangeRefresh = _TIMER_ENEMIES_IN_RANGE_REFRESH;
        _enemiesInRange.Clear();
        _isFiring = false;
        // Quads are fetched around the muzzle point within the 200-unit attack range.
        WorldQuad[] quads = _quadManager.getQuadsInRange(_pos.x + firingOffsetX, _pos.y + firingOffsetY, _ENEMY_ATTACK_RANGE);
        for (int i = 0; i < quads.Length; i++) {
            TileEntity[] entities = quads[i].getEntityForType(ENTITY_TYPE.ENEMY);
            for (int k = 0; k < entities.Length; k++) {
                TileEntity entity = entities[k];
                // Null, deleted, untargetable and invisible enemies are skipped.
                if (entity == null || entity.doDelete || !entity.targetable || !entity.isVisible) {
                    continue;
                }
                WMPoint targetPoint = entity.targetPoint;
                float dist = WMMath.distBetweenPoints(_pos, targetPoint);
                dist -= entity.radius();
                // Distance is measured to the target point minus the enemy radius, so large
                // enemies count as in range sooner. Line of sight from either the body or the
                // muzzle is enough.
                if (dist < _ENEMY_ATTACK_RANGE) {
                    if (_checkTiledLineOfSight(_pos.x, _pos.y, targetPoint) || _checkTiledLineOfSight(_pos.x + firingOffsetX, _pos.y + _firingOffsetY, targetPoint)) {
                        entity.rangeFromPlayer = dist;
                        _enemiesInRange.Add(entity);
                    }
                }
            }
        }
        // Firing needs both an enemy and permission, so a bad knockback or hold-fire still updates
        // the list while clearing the marker.
        if (_enemiesInRange.Count > 0 && _allowFiring) {
            _enemiesInRange.Sort(EnemyComparer.comparer);
            _target.setTarget(_enemiesInRange[0]);
            _isFiring = true;
        } else {
            _target.setTarget(null);
        }
        return _isFiring;
    }

    protected override void _postRender() {
        base._postRender();
        // Render depth follows _sortY, which drops to 0 after the death explosion.
        _image.setRenderDepth(_sortY());
        if (_flagHasFireBurst) {
            _effectFireBurst.setOffset(_firingOffsetX, _firingOffsetY + _image.offsetY - 11f);
            _effectFireBurst.updatePos(_image.scaleX);
        }
    }

    protected override void _handleInteraction(InteractionPacket pData) {
        // A dead player ignores every interaction, including listeners.
        if (_state == PLAYER_STATE.DEAD) {
            return;
        }

        //Allow any listener to check for any interaction
        if (_interactionListeners != null) {
            _interactionListeners(pData);
        }

        float knockbackAmt;
        StatusBase status;
        switch (pData.type) {
            case INTERACTION.GOLD:
                // Gold amounts are floored to whole units.
                ConstantsPlayer.instance.gameData.modifyPlayerMoney(Mathf.FloorToInt(pData.data.getFloat("amt")));
                break;

            case INTERACTION.HEALTH:
                ConstantsPlayer.instance.gameData.modifyPlayerHealth(pData.data.getFloat("amt"), true);
                _onHealthChange();
                break;

            case INTERACTION.MAGIC:
                ConstantsPlayer.instance.gameData.modifyPlayerMagic(pData.data.getFloat("amt"));
                break;

            case INTERACTION.KILL_COUNT:
                break;

            case INTERACTION.KNOCKBACK:
                knockbackAmt = pData.data.getFloat("amt");
                // Knockback duration scales with strength: an amount of 100 gives 0.4 s and a rise
                // of 20 units.
                _doKnockback(pData.data.getFloat("angle"), knockbackAmt, knockbackAmt / 250f, -20f, true);
                break;

            case INTERACTION.POTION:
                // With AllPotionsExplode every potion first triggers an explosion, 40 bullets at
                // damage 40 for an explosion potion or a random ring otherwise. An explosion
                // potion then explodes again below.
                if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerAllPotionsExplode>()) {
                    if (pData.data.getValue<POTION_TYPE>("type") == POTION_TYPE.EXPLOSION) {
                        doExplode(40, 40, false, true, false);
                    } else {
                        doExplode(-1, -1, false, true, false);
                    }
                }
                switch (pData.data.getValue<POTION_TYPE>("type")) {
                    case POTION_TYPE.SMALL_HEAL:
                        ConstantsPlayer.instance.gameData.modifyPlayerHealth(2f, true);
                        _onHealthChange();
                        break;
                    case POTION_TYPE.FULL_HEAL:
                        ConstantsPlayer.instance.gameData.modifyPlayerHealth(9999, true);
                        _onHealthChange();
                        break;
                    case POTION_TYPE.POISON:
                        // Reverse damage turns poison into +1 health without using up a charge.
                        if (_reverseDamage > 0) {
                            ConstantsPlayer.instance.gameData.modifyPlayerHealth(1);
                        } else {
                            ConstantsPlayer.instance.gameData.modifyPlayerHealth(-2, false);
                        }
                        _onHealthChange();
                        break;
                    case POTION_TYPE.SPELL_POWER:
                        break;
                    case POTION_TYPE.SPELL_DRAIN:
                        break;
                    case POTION_TYPE.HALLUCINATE:
                        break;
                    case POTION_TYPE.SEE_MORE:
                        addBuff(BUFF.ZOOM_OUT);
                        break;
                    case POTION_TYPE.SEE_LESS:
                        addBuff(BUFF.ZOOM_IN);
                        break;
                    case POTION_TYPE.SLOW:
                        addBuff(BUFF.SLOW);
                        break;
                    case POTION_TYPE.SPEED:
                        addBuff(BUFF.SPEED);
                        break;
                    case POTION_TYPE.EXPLOSION:
                        doExplode(-1, -1, true, true, true);
                        break;
                    case POTION_TYPE.MAGIC_AND_COOLDOWN:
                        ConstantsPlayer.instance.gameData.modifyPlayerMagic(9999);
                        ConstantsPlayer.instance.gameData.resetAbilityCooldowns();
                        break;
					case POTION_TYPE.RES_ENEMIES:
						// Zeroed before the wave so the check afterwards counts only this wave.
						enemiesRezzedByPotion = 0;
						ConstantsEvent.instance.resWave(_pos, 125);
                        if (enemiesRezzedByPotion >= 30) {
                            ConstantsPlayer.instance.gameData.setFlag(FLAG.RAISE_30_AWAKEN, 1);
                            AchievementManager.instance.testAchievementList(new ACHIEVEMENT[]{ACHIEVEMENT.POTION_AWAKEN});
                        }
						break;
                    case POTION_TYPE.DIZZY:
                        addBuff(BUFF.DIZZY);
                        break;
				}
                break;

            case INTERACTION.FIXTURE:
                switch (pData.data.getValue<FIXTURE_TYPE>("fix")) {
                    case FIXTURE_TYPE.BOOK:
                        _addDrop(pData.data.getValue<ITEM>("item"));
                        break;
                    case FIXTURE_TYPE.EXIT:
                        SolterexCloud.instance.setBool(CLOUD.BOOL_LEVEL_WIN, true);
                        break;
                }
                break;

            case INTERACTION.DROP:
                _addDrop(pData.data.getValue<ITEM>("item"), true);
                break;

            case INTERACTION.DAMAGE:
                // Packets flagged unavoidable skip the hit timer, invincibility and knockback
                // checks; any other hit during those is dropped before any effect.
                if (pData.data.getInt("unavoidable") == 1) {
                    //Just don't allow it to be prevented
                } else if (_hitTimer > 0 || _invincible || _isKnockedback) {
                    return;
                }
                // Each reverse-damage charge turns a hit into +1 health. Spending the last charge
                // starts a 0.28 s grace period.
                if (_reverseDamage > 0) {
                    ConstantsPlayer.instance.gameData.modifyPlayerHealth(1);
                    refreshModsAttack();
                    _reverseDamage --;
                    if (_reverseDamage <= 0) {
                        _hitTimer = 0.28f;
                    }
                    return;
                }
                // A one-time shield: the hit only shakes the screen and plays the pickup sound.
                if (_ignoreFirstHit) {
                    if (!float.IsPositiveInfinity(pData.data.getFloat("angle"))) {
                        ConstantsEvent.instance.screenShake(pData.data.getFloat("angle"), 0.8f, 15f, 55f, true);
                    } else {
                        ConstantsEvent.instance.screenShake(90f, 0.8f, 15f, 55f, true);
                    }
                    _ignoreFirstHit = false;
                    SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_healthpip_pickup_revised2, 0.7f, true);
                    return;
                }
                // An angle of positive infinity means no direction, so no shake is applied here.
                if (!float.IsPositiveInfinity(pData.data.getFloat("angle"))) {
                    ConstantsEvent.instance.screenShake(pData.data.getFloat("angle"), 0.8f, 15f, 55f, true);
                }
                SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_playerhurt, 0.7f, true);
                // Damage taken is scaled by allDamageMod, so damage boosts also increase incoming
                // damage. Example: 1 damage with blood fury's +2.5 costs 3.5 health.
                ConstantsPlayer.instance.gameData.modifyPlayerHealth (- pData.data.getFloat("dmg") * _allDamageMod * _extraDamageMod);
                refreshModsAttack();
                if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveSlowmoOnDamage>()) {
                    addBuff(BUFF.SPEED, 1, 1.5f);
                }
                _hitTimer = _HIT_RESET;
                // Starcreep takes a random-direction dodge after being hit, with its own 1 s hit
                // timer.
                switch (_character) {
                    case ITEM.COSMETIC_STARCREEP:
                        _hitTimer = 1f;
                        OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, 10f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
                        _doDodge(true);
                        break;
                }
                break;

            case INTERACTION.STATUS:
                // Invincibility and knockbacks, dodges included, block statuses too.
                if (_invincible || _isKnockedback) {
                    return;
                }
                status = (StatusBase)pData.data.getObject("status");
                if (status != null) {
                    // The status becomes the matching buff, lasting the status's total duration.
                    this.addBuff(ConstantsGameplay.instance.getBuffFromStatus(status.type), 1, status.durationTotal);
                }
                status = null;
                break;
        }
    }

    public void doBlink(bool pRandomDirection = true, float pDistanceMod = -1) {
        // A random blink gets 1 s of hit immunity; a directed blink dodges along the current
        // velocity with 0.5 s.
        if (pRandomDirection) {
            _hitTimer = 1;
            OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, 10f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
            _doDodge(true, pDistanceMod);
        } else {
            _hitTimer = 0.5f;
            OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, 10f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
            _rightVector.toPoint(_velocity);
            _doDodge(false, pDistanceMod);
        }
    }

    private void _spawnPotionParticle(POTION_TYPE pPotType) {
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.POTION_DRINK, float.NegativeInfinity, 1, 0, 0, 0, -40);
    }

    private void _addDrop(ITEM pDropId, bool pSound = false) {
        // Only a newly equipped item gets the glow, zoom and message; equipment slots count it
        // once, any other slot counts it every time, and the item always goes into the inventory.
        ItemDef def = ConstantsItems.instance.getItemDef(pDropId);
        bool alreadyEquipped = ConstantsPlayer.instance.gameData.hasEquippedItem(pDropId);
        if (!alreadyEquipped) {
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.ITEM_PICKUP_GLOW, 0f, 1, 0f, -5f, 0f, offsetY, 0f);
            ConstantsEvent.instance.setZoom(0.9f, 0.3f, 1.25f);
            ConstantsUI.instance.showHudMessage("gameplay_message_find_item", def.id(), SPRITE.NONE, SolterexCloud.instance.localization.getLocalizationString(def.name()));
        }
        switch (def.slot()) {
            case CHARACTER_SLOT.COSMETIC:
            case CHARACTER_SLOT.EQUIP_RELIC:
            case CHARACTER_SLOT.EQUIP_GRIMOIRE:
            case CHARACTER_SLOT.EQUIP_WEAPON:
            case CHARACTER_SLOT.EQUIP_FOLLOWER:
                if (!alreadyEquipped) {
                    ConstantsPlayer.instance.gameData.incrementItemCount();
                }
                break;
            default:
                ConstantsPlayer.instance.gameData.incrementOrganCount();
                break;
        }
        ConstantsPlayer.instance.gameData.addDropToInventory(def);
    }

    protected override void _onAnimationEvent() {
        // While dead, the animation event plays the death explosion, flags a screenshot if
        // allowed, and sets the flag that moves the sort depth to 0.
        if (_state == PLAYER_STATE.DEAD) {
            if (SolterexCloud.instance.getBool(CLOUD.BOOL_ALLOW_SCREENSHOT)) {
                SolterexCloud.instance.setBool(CLOUD.BOOL_TAKE_SCREENSHOT_NEXT_FRAME, true);
            }
            ConstantsUI.instance.showHudMessage("gameplay_message_death", ITEM.NONE, SPRITE.NONE);
            _hasExploded = true;
            doExplode(-1, -1, false, true, false);
        }
    }

    public void doExplodeDot(int pNumBullets, float pDamage, bool pGlyph) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_entropy1, SPRITE.sprite_effect_ability_glyph_entropy2);
        }
        // Ring of pink dots at the given damage, with random jitter and screen shake.
        fireBulletRing(ConstantsBullet.playerPinkDot, pNumBullets, pDamage, SOUND.NONE, true, true);
    }

    public void doExplodePlague(int pNumBullets, float pDamage, bool pGlyph, bool pIsSuper) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_plague1, SPRITE.sprite_effect_ability_plague2);
        }
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_plague, 0.6f, true);
        fireBulletRing(pIsSuper ? ConstantsBullet.playerPlagueSuper : ConstantsBullet.playerPlague, pNumBullets, pDamage, SOUND.NONE, true, true);
    }

    public void doExplodeIceRoot(int pNumBullets, float pDamage, bool pGlyph, bool pIsIntense, bool pSound) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_ice1, SPRITE.sprite_effect_ability_ice2);
        }
        fireBulletRing(ConstantsBullet.playerIceRootPowerful, pNumBullets, pDamage, pSound ? SOUND.deathstate_sfx_gameplay_bulletexplosion: SOUND.NONE, true, true);
    }

    /// <summary>
    /// The overlay flash plays even when no enemy is in range, before the early return.
    /// </summary>
    public void doSmite(int pNumTargets, float pDamage, bool pGlyph, bool pRandomTarget, bool pScreenshake) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.SMALL, SPRITE.sprite_effect_ability_fire1, SPRITE.sprite_effect_ability_fire2);
        }
        OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, -999f, 10f, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
        if (_enemiesInRange.Count <= 0) {
            return;
        }
        List<TileEntity> targets = _getRandomEntitiesInRange(pNumTargets);
        // Damage is pDamage × DAMAGE × allDamageMod × the low-health mod; for example 3 × 2 × 1 ×
        // 1 = 6 on each chosen target.
        float dmg = pDamage * ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * _allDamageMod * _calculateLowHealthPowerMod();
        for (int i = 0; i < targets.Count; i++) {
            _dealDamageToEntity(targets[i], dmg, float.PositiveInfinity, false);
            ConstantsEvent.instance.spawnParticle(targets[i].pos, PARTICLE_TYPE.SMITE_STRIKE, float.NegativeInfinity, 1, 0, offsetY + SolterexCloud.instance.random.getRandomFloat(0, 0), SolterexCloud.instance.random.getRandomFloat(0, 0), 6);
        }
        if (pScreenshake) {
            ConstantsEvent.instance.screenShake(90, 0.75f, 15, 70, true);
        }
        targets = null;	
    }

    /// <summary>
    /// Each target gets slow, entropy and plague statuses plus DAMAGE-scaled damage multiplied by
    /// pBoostDamage.
    /// </summary>
    public void doCurse(int pNumTargets, int pNumAfflictions, bool pGlyph, bool pRandomTarget, float pBoostDamage, bool pSelfHarm) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_fear1, SPRITE.sprite_effect_ability_glyph_fear2);
        }
        OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, 0.5f, 1, 0.7f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.06f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, 0.25f, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
        if (_enemiesInRange.Count <= 0) {
            return;
        }
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_curse, 0.7f, true);
        List<TileEntity> targets = _getRandomEntitiesInRange(pNumTargets);
        float dmg = 1 * ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * _allDamageMod * _calculateLowHealthPowerMod() * pBoostDamage;
        for (int i = 0; i < targets.Count; i++) {
            ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.GIB_SKULL, float.NegativeInfinity, 10, targets[i].pos.x, targets[i].pos.y, 0, 0, -45f);
            targets[i].takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[]{"status", new StatusBase(STATUS_TYPE.SLOW_ICE, 3, 3, DEATH_PROC.NONE, 1, 0, 0.5f)}));
            targets[i].takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[]{"status", new StatusBase(STATUS_TYPE.DOT_ENTROPY, 4, 18, DEATH_PROC.NONE, 1, 0, 0.5f)}));
            targets[i].takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[]{"status", new StatusBase(STATUS_TYPE.DOT_PLAGUE, 6, 3, DEATH_PROC.NONE, 1, 0, 0.5f)}));
            _dealDamageToEntity(targets[i], dmg, float.PositiveInfinity, false);
        }
        // Self harm uses an unavoidable 1-damage packet, so hit immunity cannot block it.
        if (pSelfHarm) {
            takeInteraction(InteractionPacket.pass(INTERACTION.DAMAGE, new object[]{"dmg", 1, "unavoidable", 1}));
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 3, 0, offsetY + SolterexCloud.instance.random.getRandomFloat(-10, 10f), SolterexCloud.instance.random.getRandomFloat(-10, 10f), 6);
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 1, 0, offsetY + SolterexCloud.instance.random.getRandomFloat(-10, 10f), SolterexCloud.instance.random.getRandomFloat(-10, 10f), 6);
        }
        targets = null;
    }

    public void doFlashFreeze(bool pGlyph) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_ice1, SPRITE.sprite_effect_ability_ice2);
        }
        OverlayManager.instance.addParams(new OverlayParams(-999, -999, -999, -999, -999, -999, 2, -999, -999, -999, -999, 0.1f, 0.1f, 1, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999), "world_zone", true);
        if (_enemiesInRange.Count <= 0) {
            return;
        }
        // Flash freeze roots every scanned enemy for half the usual damage, further multiplied by
        // the BOOST_ICE stat with the permanent ice ability.
        float dmg = 1 * ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * _allDamageMod * _calculateLowHealthPowerMod() / 2;
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerIceBulletsPerma>()) {
            dmg *= ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.BOOST_ICE);
        }
        for (int i = 0; i < _enemiesInRange.Count; i++) {
            _enemiesInRange[i].takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[]{"status", new StatusBase(STATUS_TYPE.ROOT_ICE, 4, 2, DEATH_PROC.NONE, 1, 0, 0.5f)}));
            _dealDamageToEntity(_enemiesInRange[i], dmg, float.PositiveInfinity, false);
        }
    }

    public void doExplode(int pNumBullets, float pDamage, bool pGlpyh, bool pIntensity, bool pSound, BulletProp pProp = null) {
        if (pGlpyh) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_explosion1, SPRITE.sprite_effect_ability_glyph_explosion2);
        }
        // -1 asks for a random count from getRandomInt(24, 32).
        if (pNumBullets == -1) {
            pNumBullets =  SolterexCloud.instance.random.getRandomInt(24, 32);
        }
        if (pIntensity) {
            OverlayManager.instance.addExplosionShockwave(_pos, 0.01f);
        }
        // A default prop means the orange explosion; the range-up ability swaps to the long-range
        // version and adds 14 bullets.
        if (pProp == null) {
            if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerExplosionRangeUp>()) {
                pProp = ConstantsBullet.orangeExplodeLongRange;
                pNumBullets += 14;
            } else {
                pProp = ConstantsBullet.orangeExplode;
            }
        }
        // Intensity adds a shockwave at once and passes extra overlay parameters to the ring.
        fireBulletRing(pProp, pNumBullets, pDamage, pSound ? SOUND.deathstate_sfx_gameplay_bulletexplosion : SOUND.NONE, true, true, pIntensity ? new OverlayParams(8, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.2f, -999, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.NONE, -999, -999, -999) : null);
    }

    public void doLaserSpin(int pNumLasers, float pLifetime, float pDamage, bool pGlyph) {
        if (pGlyph) {
            ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_laserspin1, SPRITE.sprite_effect_ability_laserspin2);
        }
        // Spin tracks are advanced and pruned by _updateLaserSpin.
        _laserSpin.Add(new LaserSpinTrack(pNumLasers, pDamage, pLifetime, this));
    }

    public void fireBulletRing(BulletProp pProp, int pNumRing, float pDamage = -1, SOUND pSound = SOUND.NONE, bool pRandomOffset = false, bool pScreenShake = true, OverlayParams pParams = null) {
        // The first bullet sits one increment from 0. With 4 bullets the angles are 90, 180, 270
        // and 360. Jitter adds to the running angle, so it carries forward. Damage passes through
        // with allDamageMod.
        float increment = 360f / pNumRing;
        float angle = 0f;
        for (int i = 0; i < pNumRing; i ++) {
            angle += increment;
            if (pRandomOffset) {
                angle += SolterexCloud.instance.random.getRandomFloat(-2.5f, 2.5f);
            }
            _fireBulletAngle(pProp, angle, 0, -36, TARGET_TYPE.ENEMY, _allDamageMod, pDamage);
        }
        if (pScreenShake) {
            ConstantsEvent.instance.screenShake(90f, 0.5f, 12f, 70f, true);
        }
        if (pSound != SOUND.NONE) {
            SolterexCloud.instance.sound.playClip(pSound, 0.7f, true);
        }
        if (pParams != null) {
            OverlayManager.instance.addParams(pParams, "world_zone", false);
        }
    }
    private List<TileEntity> _getRandomEntitiesInRange(int pNum) {
        // Asking for more than exist returns every enemy in range in list order.
        if (pNum > _enemiesInRange.Count) {
            pNum = _enemiesInRange.Count;
        }
        List<TileEntity> returnList = new List<TileEntity>(pNum);
        if (pNum == _enemiesInRange.Count) {
            for (int i = 0; i < _enemiesInRange.Count; i ++) {
                returnList.Add(_enemiesInRange[i]);
            }
            return returnList;
        }
        int[] indexes = new int[pNum];
        int rand = 0;
        int superCount = 0;
        bool isDuplicate = false;
        // Picks distinct indexes. A duplicate steps i back so the same slot is drawn again, and
        // after more than 100 duplicates the loop gives up.
        for (int i = 0; i < pNum; i ++) {
            isDuplicate = false;
            if (superCount > 100) {
                i = pNum + 1;
                continue;
            }
            rand = SolterexCloud.instance.random.getRandomInt(0, _enemiesInRange.Count - 1);
            for (int k = 0; k < i; k++) {
                if (indexes[k] == rand) {
                    i--;
                    k = i;
                    superCount ++;
                    isDuplicate = true;
                }
            }
            if (!isDuplicate) {
                indexes[i] = rand;
            }
        }
        // Slots left unfilled after giving up keep their default of 0 and so select the first
        // enemy in range.
        for (int i = 0; i < indexes.Length; i ++) {
            returnList.Add(_enemiesInRange[indexes[i]]);
        }
        indexes = null;

        return returnList;
    }

    public void setInvincible(bool pInvincbile) {
        _invincible = pInvincbile;
    }

    public void setBloodFury(bool pActivate) {
        if (pActivate) {
            // Blood fury costs one avoidable hit, slows movement to 20, adds +2.5 damage boost and
            // tints red; turning it off restores speed and tint and takes the boost back.
            takeInteraction(InteractionPacket.pass(INTERACTION.DAMAGE, new object[]{"dmg", 1}));
            _movementSpeed = 20f;
            addBuffDamageBoost(2.5f, false);
            _setTintBase(new Color(1, 0.2f, 0.2f));
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 3, 0f, offsetY + SolterexCloud.instance.random.getRandomFloat(-10, 10f), SolterexCloud.instance.random.getRandomFloat(-10, 10f), 6);
            ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 1, 0f, offsetY + SolterexCloud.instance.random.getRandomFloat(-10, 10f), SolterexCloud.instance.random.getRandomFloat(-10, 10f), 6);
        } else { 
            _clearTintBase();
            _movementSpeed = baseMovementSpeed();
            reduceBuffDamageBoost(2.5f);
            _resetAllDamageMod();
        }
    }

    public void addBuffDamageBoost(float pBoostPercent, bool pUpdateTint = true, bool pShowParticles = false) {
        // Boosts add up, and allDamageMod is recalculated at once.
        _buffDamageMod += pBoostPercent;
        _resetAllDamageMod();
        if (pUpdateTint) {
            _refreshBuffDamageModTint();
        }
        if (pShowParticles) {
            _addParticle(PARTICLE_TYPE.DUST_POOF, 0.4f);
        }
    }

    public void reduceBuffDamageBoost(float pBoostPercent, bool pUpdateTint = true) {
        // The total is clamped at 0 only after allDamageMod has been recalculated.
        _buffDamageMod -= pBoostPercent;
        _resetAllDamageMod();
        if (_buffDamageMod < 0) {
            _buffDamageMod = 0;
        }
        if (pUpdateTint) {
            _refreshBuffDamageModTint();
        }
    }

    public void clearBuffDamageBoost(float pBoostPercent) {
        // Clears every boost at once; the argument is not used.
        _buffDamageMod = 0;
        _resetAllDamageMod();
        _refreshBuffDamageModTint();
    }

    public void setBoostMoveSpeed(bool pActivate, float pBoost = 0) {
        if (pActivate) {
            // Speed becomes base × pBoost, so 1.5 gives 187.5, with a green tint.
            _movementSpeed = baseMovementSpeed() * pBoost;
            _setTintBase(new Color(100f / 255f, 1f, 100f / 255f));
        } else {
            _clearTintBase();
            _movementSpeed = baseMovementSpeed();
        }
    }

    private void _refreshBuffDamageModTint() {
        // Green and blue are (255 - min(2b, 1) × 200) / 255: a boost of 0 gives white, 0.25 gives
        // about 0.61, and 0.5 or more gives 55/255.
        _setTintBase(new Color(1f, (255 - Mathf.Min(_buffDamageMod * 2, 1) * 200f)/255f, (255 - Mathf.Min(_buffDamageMod * 2, 1) * 200f)/255f));
    }

    public void setReverseDamage(bool pReverseDamage, int pNumHits = 1) {
        // Turning it off clears any remaining charges.
        _reverseDamage = pReverseDamage ? pNumHits : 0;
    }

    public void modifySpreadShot(int pSpreadShot) {
        // Changing spread rebuilds the whole attack.
        _spreadShot = pSpreadShot;
        _onEventPlayerChangeStats();
    }

    private void _cleanLaserMax(int pMax) {
        // Keeps indexes 0 to pMax, so -1 removes every laser.
        for (int i = _multiLaser.Count - 1; i > pMax; i--) {
            _multiLaser[i].doDelete = true;
            _multiLaser.RemoveAt(i);
        }
    }

    private void _updateLaserSpin(float dt, bool pForceEnd, float tOffsetY) {
        // Iterates backwards so disposing and removing a track does not skip the next one. A
        // forced end marks every track deleted first.
        int i = _laserSpin.Count;
        while (i-- > 0) {
            if (pForceEnd) {
                _laserSpin[i].doDelete = true;
            } else {
                _laserSpin[i].update(dt, tOffsetY);
            }
            if (_laserSpin[i].doDelete) {
                _laserSpin[i].dispose();
                _laserSpin.RemoveAt(i);
            }
        }
    }

    public delegate void PlayerInteractionListener(InteractionPacket pInteraction);

    /// <summary>
    /// Cycle: NONE → WAIT_FOR_ANGLE → DODGE → COOLDOWN → WAIT_NO_INPUT → NONE. _getInput starts it
    /// and clears the last step, _update runs the timers, and the end of the knockback moves DODGE
    /// on.
    /// </summary>
    private enum DODGE_STATE {
        NONE, // Not dodging
        WAIT_FOR_ANGLE, // We're waiting for the player to start an angle
        DODGE, // We're dodging
        COOLDOWN, // We need to wait for a dodge the next pressed input
        WAIT_NO_INPUT, // We need to wait for there to be no input
    }

    /// <summary>
    /// IDLE and ATTACK alternate with firing; DEAD is entered only by health reaching zero and is
    /// never left.
    /// </summary>
    private enum PLAYER_STATE {
        IDLE,
        ATTACK,
        DEAD
    }
}
