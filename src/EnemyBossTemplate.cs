/*
 * Lays out a boss on three state values (waiting, aggro, dead) and three phases. While waiting it
 * wakes once the player is within 150 units, in tiled line of sight and the boss is visible.
 * Waking shakes the screen, enters aggro (and phase 1) and pauses component attacks for one
 * second. In aggro it tracks the player between volleys and stands still while firing aimed
 * bullets. The next attack is chosen through a named random weight set that is built in the
 * constructor. Below half of base health phase 2 starts, with shorter cooldowns and more bullets
 * per volley.
 */
using WMDebug;
using UnityEngine;

public class EnemyBossTemplate : EnemyBossBase
{
    private enum BOSSX_STATE { WAIT, AGGRO, DEAD }
    private enum BOSS_ATTACK { NONE, AIMED }
    private enum BOSS_PHASE { PHASE_0, PHASE_1, PHASE_2 }

    private const float _AGGRO_RANGE = 150;

    /// <summary>
    /// Key for this boss's weighted attack table in the shared random service; startWeight and
    /// addWeight in the constructor must run before getWeight uses it.
    /// </summary>
    private const string _ATTACK_WEIGHT_ID = "bossXNAMEHEREweight";
    /// <summary>
    /// Delay between aimed shots: 0.25 s, or 0.18 s in phase 2.
    /// </summary>
    private float _ATTACK_COOLDOWN
    {
        get
        {
            switch (_phase)
            {
                default: return .25f;
                case BOSS_PHASE.PHASE_2: return .18f;
            }
        }
    }
    /// <summary>
    /// Idle time before the next attack roll: 0.25 s, or 0.18 s in phase 2.
    /// </summary>
    private float _VOLLEY_COOLDOWN
    {
        get
        {
            switch (_phase)
            {
                default: return .25f;
                case BOSS_PHASE.PHASE_2: return .18f;
            }
        }
    }
    /// <summary>
    /// Sets _attackCount. Because _runAttack checks the count with a post-decrement, a count of 6
    /// fires 7 shots and 10 fires 11.
    /// </summary>
    private int _BULLETS_PER_VOLLEY_AIMED
    {
        get
        {
            switch (_phase)
            {
                default:
                    return 6;
                case BOSS_PHASE.PHASE_2:
                    return 10;
            }
        }
    }
    private BulletProp _BULLET_TYPE_AIMED
    {
        get
        {
            return ConstantsBullet.enemyGreenOblong;
        }
    }

    private const float _MOVEMENT_SPEED = 22f;

    private BOSS_PHASE _phase;
    private BOSS_ATTACK _attack;
    private BOSSX_STATE _state;

    private float _timerAwaken;
    /// <summary>
    /// Becomes true once the one-second wake timer runs out and component attacks are unpaused; it
    /// is never reset.
    /// </summary>
    private bool _isAwake;

    private float _attackCooldown;
    private int _attackCount;

    private float _rootAngle;

    public EnemyBossTemplate(float pX, float pY) : base(pX, pY)
    {
        _pickRandomFacing();
        _animator.speed = 1f;

        _attackCooldown = _VOLLEY_COOLDOWN;
        // _state starts at its default, WAIT, so the same-state guard in _setState returns here
        // without running the WAIT branch.
        _setState(BOSSX_STATE.WAIT);
        _setBossPhase(BOSS_PHASE.PHASE_0);

        _activeOffscreen = true;

        _timerAwaken = 0f;
        _isAwake = false;

        // Only AIMED is weighted, so every roll from this table picks AIMED.
        SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.AIMED, 1, _ATTACK_WEIGHT_ID);
    }

    public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.ENEMY_BOSS_TEMPLATE; }
    protected override DROP_TABLE _dropTable() { return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable(); }

    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
    {
        _doRoar();
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15, 0, 0, 0, -16, 0);
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6, 0, 0, 0, -16, 0);
        ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
    }

    protected override int _collisionWidth() { return 52; }

    protected override float _getInitialHealth() { return 550; }
    protected override float _tetherRange { get { return 100; } }
    protected override bool _allowRes() { return false; }
    protected override bool _allowFlee() { return false; }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld3BossAnim, pId, SPRITE.NONE);
    }

    public override BestiaryData bestiaryData()
    {
        return null;
    }

    private void _doRoar()
    {

    }

    /// <summary>
    /// The cooldown of -1 means an AIMED volley fires its first shot on the next _runAttack. NONE
    /// puts the volley cooldown back before the next roll.
    /// </summary>
    private void _setBossAttack(BOSS_ATTACK pMode)
    {
        _attack = pMode;
        _attackCooldown = -1;
        switch (pMode)
        {
            case BOSS_ATTACK.NONE:
                _attackCooldown = _VOLLEY_COOLDOWN;
                break;
            case BOSS_ATTACK.AIMED:
                _attackCount = _BULLETS_PER_VOLLEY_AIMED;
                break;
        }
    }

    protected override void _onDeath()
    {
        _setState(BOSSX_STATE.DEAD);
        base._onDeath();
    }

    /// <summary>
    /// _timerAwaken is set before the AGGRO switch, which runs _onAggro and the boss camera and
    /// music setup. Component attacks stay paused until the AGGRO update counts the timer down.
    /// </summary>
    protected virtual void _onAwaken()
    {
        _doRoar();
        ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
        _timerAwaken = 1f;
        _setState(BOSSX_STATE.AGGRO);
        _pauseAllComponentAttacks();
    }

    /// <summary>
    /// Transitions into the current state are ignored, so each branch runs once per entry.
    /// </summary>
    private void _setState(BOSSX_STATE pState)
    {
        if (_state == pState)
        {
            return;
        }

        switch (pState)
        {
            case BOSSX_STATE.WAIT:
                _onDeaggro();
                animate("idle");
                _velocity.to(0, 0, 0);
                break;
            case BOSSX_STATE.AGGRO:
                _onAggro();
                _setBossPhase(BOSS_PHASE.PHASE_1);
                break;
            case BOSSX_STATE.DEAD:
                _onDeaggro();
                _targetable = false;
                animate("dead");
                break;
        }

        _state = pState;
    }

    private void _setBossPhase(BOSS_PHASE pPhase)
    {
        _phase = pPhase;
        switch (_phase)
        {
            case BOSS_PHASE.PHASE_0:
                break;
            case BOSS_PHASE.PHASE_1:
                break;
            case BOSS_PHASE.PHASE_2:
                _doRoar();
                ConstantsEvent.instance.screenShake(0f, 1f, 10, 50, true);
                break;
        }
    }

    /// <summary>
    /// The phase check comes before the state logic, so a drop below half health uses phase 2
    /// cooldowns on the same frame. Example: with base health 550, health 274 switches to phase 2
    /// but 275 does not.
    /// </summary>
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        switch (_phase)
        {
            case BOSS_PHASE.PHASE_0:
                break;
            case BOSS_PHASE.PHASE_1:
                if (_health < (_baseHealth * .5f))
                {
                    _setBossPhase(BOSS_PHASE.PHASE_2);
                }
                break;
            case BOSS_PHASE.PHASE_2:
                break;
        }

        switch (_state)
        {
            case BOSSX_STATE.WAIT:
                if (_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
                {
                    if (_isVisible())
                    {
                        _onAwaken();
                    }
                }
                break;
            case BOSSX_STATE.AGGRO:
                // While the wake timer is running, the break skips attacks and movement; on the
                // frame it expires, attacks are unpaused and this frame's attack runs.
                if (_timerAwaken > 0 && !_isAwake)
                {
                    _timerAwaken -= dt;
                    if (_timerAwaken <= 0)
                    {
                        _isAwake = true;
                        _unpauseAllComponentAttacks();
                    }
                    else
                    {
                        break;
                    }
                }
                _runAttack(dt);
                switch (_attack)
                {
                    case BOSS_ATTACK.NONE:
                        _dumbTrackPlayer(dt, _MOVEMENT_SPEED);

                        _facePlayer = true;
                        break;
                    default:
                        _velocity.to(0, 0, 0);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Example in phase 1: the roll picks AIMED and returns, and the next frame fires at once. Then
    /// a shot comes every 0.25 s until the count passes zero, after which NONE waits 0.25 s and
    /// rolls again.
    /// </summary>
    private void _runAttack(float dt)
    {
        _attackCooldown -= dt;
        if (_attackCooldown < 0)
        {
            _attackCooldown = _ATTACK_COOLDOWN;
            switch (_attack)
            {
                case BOSS_ATTACK.NONE:
                    _setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT_ID));
                    return;
                case BOSS_ATTACK.AIMED:
                    _fireBulletAtTarget(_BULLET_TYPE_AIMED, _player, projectileSpawnOffsetX, projectileSpawnOffsetY);
                    break;
            }
            if (_attackCount-- <= 0)
            {
                _setBossAttack(BOSS_ATTACK.NONE);
            }
        }
    }

    protected override void _onAnimationEvent()
    {
        switch (_state)
        {
            case BOSSX_STATE.DEAD:
                break;
        }
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        // Set after the base refresh, which has already zeroed magnitude for bosses.
        _modsAttack.bulletsPerShot = 2;
    }
}
