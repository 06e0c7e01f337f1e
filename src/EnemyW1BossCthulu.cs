/*
 * Runs a four-phase boss that waits until the player is within 190 units, in tiled line of sight
 * and visible. Once aggroed, it alternates between resting while walking toward the player and
 * standing still to fire one of three weighted-random attacks. _phase only moves forward through
 * health thresholds, and the property getters read it to set volley cooldown, volley counts, and
 * circle speed and spread. Each phase change marks a ring of minion spawn points that
 * _finishSpawnAdds fills after a short delay. Higher desecration shortens the timings and adds
 * minions.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyW1BossCthulu : EnemyBossBase
{
    /// <summary>
    /// Ordered so that _updateEnemy can step forward once per update as health falls below 75%, 50%
    /// and 25% of _initialHealth.
    /// </summary>
    private enum BOSS_PHASE
    {
        PHASE_FULL_HEALTH = 0,
        PHASE_3_4_HEALTH = 1,
        PHASE_HALF_HEALTH = 2,
        PHASE_1_4_HEALTH = 3
    }

    private enum BOSS1_STATE
    {
        WAIT = 0,
        AGGRO = 1,
        DEAD = 2
    }

    private enum BOSS_ATTACK
    {
        NONE = 0,
        CIRCLE = 1,
        BURST = 2,
        TARGET = 3
    }

    /// <summary>
    /// Seconds between volleys inside an attack. Desecration above 2 overrides every phase with
    /// 0.1; otherwise half and quarter health use 0.18, and earlier phases use 0.25.
    /// </summary>
    private float _ATTACK_COOLDOWN
    {
        get
        {
            if (ConstantsPlayer.instance.gameData.desecration > 2)
            {
                return 0.1f;
            }
            switch (_phase)
            {
                case BOSS_PHASE.PHASE_HALF_HEALTH:
                case BOSS_PHASE.PHASE_1_4_HEALTH:
                    return 0.18f;
            }
            return 0.25f;
        }
    }

    /// <summary>
    /// Copied into _attackCount when a burst starts, so this sets how many 12-bullet rings follow,
    /// not the bullets per ring.
    /// </summary>
    private int _BURST_NUM_BULLETS
    {
        get
        {
            switch (_phase)
            {
                case BOSS_PHASE.PHASE_HALF_HEALTH:
                    return 4;
                case BOSS_PHASE.PHASE_1_4_HEALTH:
                    return 8;
            }
            return 2;
        }
    }

    private int _TARGET_NUM_BULLETS
    {
        get
        {
            // Half health fires 10 aimed shots and quarter health fires 12.
            switch (_phase)
            {
                case BOSS_PHASE.PHASE_HALF_HEALTH:
                    return 10;
                case BOSS_PHASE.PHASE_1_4_HEALTH:
                    return 12;
            }
            return 6;
        }
    }

    private BulletProp _TARGET_BULLET_TYPE
    {
        get
        {
            return ConstantsBullet.enemyGreenPulse;
        }
    }

    /// <summary>
    /// Degrees per second. _runAttack subtracts this times dt from _rootAngle, so 40 turns it by
    /// -10 over a 0.25 s frame, and the later phases' -60 spins it the other way, faster.
    /// </summary>
    private float _CIRCLE_ROT_RATE
    {
        get
        {
            switch (_phase)
            {
                case BOSS_PHASE.PHASE_HALF_HEALTH:
                case BOSS_PHASE.PHASE_1_4_HEALTH:
                    return -60f;
            }
            return 40f;
        }
    }

    /// <summary>
    /// Bullets per circle volley, spaced 360 / count degrees apart: 90 at 4, 60 at 6 and 45 at 8.
    /// These are whole numbers, so the integer division loses nothing.
    /// </summary>
    private int _CIRCLE_NUM_ANGLES
    {
        get
        {
            switch (_phase)
            {
                case BOSS_PHASE.PHASE_HALF_HEALTH:
                    return 6;
                case BOSS_PHASE.PHASE_1_4_HEALTH:
                    return 8;
            }
            return 4;
        }
    }

    private const float _AGGRO_RANGE = 190f;
    private const float _ATTACK_WAIT = 2f;
    private const int _BURST_NUM_ANGLES = 12;
    private const int _CIRCLE_NUM_BULLETS = 10;
    private const float _RES_DISTANCE = 150f;
    /// <summary>
    /// Key of the random weight table, which is started in the constructor and ended in dispose;
    /// both must use this same id.
    /// </summary>
    private const string _ATTACK_WEIGHT_ID = "boss1cthuluweight";
    private const float _MOVEMENT_SPEED = 22f;
    private const float _SPAWN_TIMER = 1f;
    private const float _SPAWN_RADIUS = 100f;

    /// <summary>
    /// Looping markers for a pending minion batch, emptied and flagged for deletion when the batch
    /// spawns.
    /// </summary>
    private List<ParticleBase> _spawnParticles;
    private BOSS_PHASE _phase;
    private BOSS_ATTACK _attack;
    private BOSS1_STATE _state;
    private float _attackCooldown;
    private int _attackCount;
    /// <summary>
    /// Base angle of the circle pattern. It is reset to 0 when a circle attack starts, but
    /// _runAttack turns it on every AGGRO update, so each volley comes out rotated from the last.
    /// </summary>
    private float _rootAngle;

    private float _initialHealth;
    /// <summary>
    /// Centre for both the markers and the minions, stored so that a boss that moves during the
    /// delay still fills the marked spots.
    /// </summary>
    private float _spawnRootX;
    private float _spawnRootY;
    /// <summary>
    /// Seconds until the pending batch spawns; a negative value means no batch is pending.
    /// </summary>
    private float _spawnTimer;
    private int _spawnNum;
    
    public EnemyW1BossCthulu(float pX, float pY) : base(pX, pY)
    {
        _pickRandomFacing();
        _animator.speed = 1f;

        // _attack starts as NONE, so once aggro begins, _runAttack waits these 2 seconds before
        // picking the first attack.
        _attackCooldown = _ATTACK_WAIT;
        // _state already holds its default WAIT value, so this call returns at the equality check
        // and runs none of the WAIT entry steps.
        _setState(BOSS1_STATE.WAIT);
        _phase = BOSS_PHASE.PHASE_FULL_HEALTH;
        _initialHealth = _health;

        _spawnTimer = -1f;
        _spawnParticles = new List<ParticleBase>();
        
        // Registers the three attacks with equal weight 1; NONE is not among the choices.
        SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.BURST, 1, _ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.CIRCLE, 1, _ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.TARGET, 1, _ATTACK_WEIGHT_ID);
    }

    public override void dispose()
    {
        _spawnParticles = null;
        SolterexCloud.instance.random.endWeight(_ATTACK_WEIGHT_ID);
        base.dispose();
    }

    protected override SOUND _bossAggroSound()
    {
        return SOUND.deathstate_VO_boss_fish_laugh;
    }

    protected override SOUND _bossDeathSound()
    {
        return SOUND.deathstate_VO_boss_fish_death;
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_BOSS_CTHULU;
    }

    public override BestiaryData bestiaryData()
    {
        bool isBoss = _isBoss();
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_boss_cthulu, 1, 10, false, false, 2f, isBoss);
    }

    public override string textTitle()
    {
        return "boss_title_w5cthulu";
    }

    public override string textDesc()
    {
        return "boss_desc_w5cthulu";
    }

    protected override DROP_TABLE _dropTable()
    {
        return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
    }

    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
    {
        _doRoar();
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15);
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6);
        ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1Boss, pId, SPRITE.NONE);
    }

    private void _doRoar()
    {
    }

    /// <summary>
    /// Sets the attack and its volley count. A cooldown of -1 makes the first volley fire on the
    /// next _runAttack, while NONE instead gets a rest of 2 seconds, or 1 second above desecration
    /// 1.
    /// </summary>
    private void _setBossAttack(BOSS_ATTACK pMode)
    {
        _attack = pMode;
        _attackCooldown = -1f;
        switch (pMode)
        {
            case BOSS_ATTACK.NONE:
                _attackCooldown = _ATTACK_WAIT;
                if (ConstantsPlayer.instance.gameData.desecration > 1)
                {
                    _attackCooldown *= 0.5f;
                }
                break;
            case BOSS_ATTACK.BURST:
                _attackCount = _BURST_NUM_BULLETS;
                break;
            case BOSS_ATTACK.CIRCLE:
                _attackCount = _CIRCLE_NUM_BULLETS;
                _rootAngle = 0f;
                break;
            case BOSS_ATTACK.TARGET:
                _attackCount = _TARGET_NUM_BULLETS;
                break;
        }
    }

    private void _setState(BOSS1_STATE pState)
    {
        if (_state == pState)
        {
            return;
        }
        switch (pState)
        {
            case BOSS1_STATE.WAIT:
                _onDeaggro();
                animate("idle");
                _velocity.to(0f, 0f, 0f);
                break;
            case BOSS1_STATE.AGGRO:
                _onAggro();
                break;
            case BOSS1_STATE.DEAD:
                _onDeaggro();
                _targetable = false;
                animate("dead");
                break;
        }
        _state = pState;
    }

    /// <summary>
    /// Each phase change shakes the screen and, for every phase except full health, starts a minion
    /// batch of 3, 4 and 3.
    /// </summary>
    private void _setBossPhase(BOSS_PHASE pPhase)
    {
        _phase = pPhase;
        _doRoar();
        ConstantsEvent.instance.screenShake(0, 1, 10, 50, true);
        switch (_phase)
        {
            case BOSS_PHASE.PHASE_FULL_HEALTH:
                break;
            case BOSS_PHASE.PHASE_3_4_HEALTH:
                _doSpawnAdds(3);
                break;
            case BOSS_PHASE.PHASE_HALF_HEALTH:
                _doSpawnAdds(4);
                break;
            case BOSS_PHASE.PHASE_1_4_HEALTH:
                _doSpawnAdds(3);
                break;
        }
    }

    /// <summary>
    /// Marks spawn points with looping particles on a 100-unit circle. Minions appear when
    /// _spawnTimer runs out, or at once when the next batch is marked first.
    /// </summary>
    private void _doSpawnAdds(int pNum)
    {
        // A batch that is still pending spawns at once, because the lines below overwrite the
        // centre and count it needs.
        if (_spawnTimer > 0)
        {
            _finishSpawnAdds();
        }
        _spawnTimer = _SPAWN_TIMER;
        _spawnNum = pNum;
        // Desecration above 0 doubles the batch and cuts the delay to 0.75 s; for example, 4
        // markers become 8, spaced 45 degrees apart.
        if(ConstantsPlayer.instance.gameData.desecration > 0)
        {
            _spawnNum *= 2;
            _spawnTimer *= 0.75f;
        }
        _spawnRootX = _pos.x;
        _spawnRootY = _pos.y;
        // Spacing is in radians for Mathf.Cos and Sin. _finishSpawnAdds rebuilds the same angles
        // from _spawnNum, so each minion lands on its marker.
        float modAngle = 2 * Mathf.PI / _spawnNum;
        for (int i = 0; i < _spawnNum; i++)
        {
            _spawnParticles.Add(ConstantsEvent.instance.spawnParticle
                (
                    null, 
                    PARTICLE_TYPE.FIRE_GREEN_LOOP, 
                    0, 
                    1, 
                    _spawnRootX + Mathf.Cos(i * modAngle) * _SPAWN_RADIUS, 
                    _spawnRootY + Mathf.Sin(i * modAngle) * _SPAWN_RADIUS));
        }
       
    }

    private void _finishSpawnAdds()
    {
        while(_spawnParticles.Count > 0)
        {
            _spawnParticles[_spawnParticles.Count - 1].doDelete = true;
            _spawnParticles.RemoveAt(_spawnParticles.Count - 1);
        }
        float modAngle = 2 * Mathf.PI / _spawnNum;
        int eliteIndex = -1;
        // Above desecration 1, one random index is chosen, and that minion alone gets true as the
        // last spawn argument; -1 matches no index.
        if (ConstantsPlayer.instance.gameData.desecration > 1)
        {
            eliteIndex = SolterexCloud.instance.random.getRandomInt(0, _spawnNum - 1);
        }
        for (int i = 0; i < _spawnNum; i++)
        {            
            ConstantsEvent.instance.spawnEnemyUnsafe
                (
                    ENEMY_TYPE.ENEMY_W5_STARCHILD_POLYP,
                    _spawnRootX + Mathf.Cos(i * modAngle) * _SPAWN_RADIUS,
                    _spawnRootY + Mathf.Sin(i * modAngle) * _SPAWN_RADIUS,
                    PARTICLE_TYPE.WARP_GREEN_IN,
                    false,
                    eliteIndex == i
                );
        }
    }

    protected override int _collisionWidth()
    {
        return 72;
    }

    protected override float _getInitialHealth()
    {
        return 550f;
    }

    /// <summary>
    /// Runs the spawn timer, then at most one phase step, then the state machine. With 550 starting
    /// health the steps fall at 412.5, 275 and 137.5. A hit from full health down to 100 advances
    /// one phase per update, and each new batch spawns the pending one at once.
    /// </summary>
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        if(_spawnTimer > 0)
        {
            _spawnTimer -= dt;
            if(_spawnTimer < 0)
            {
                _finishSpawnAdds();
            }
        }

        switch (_phase)
        {
            case BOSS_PHASE.PHASE_FULL_HEALTH:
                if (_health < (_initialHealth * 0.75f))
                {
                    _setBossPhase(BOSS_PHASE.PHASE_3_4_HEALTH);
                }
                break;
            case BOSS_PHASE.PHASE_3_4_HEALTH:
                if (_health < (_initialHealth * 0.50f))
                {
                    _setBossPhase(BOSS_PHASE.PHASE_HALF_HEALTH);
                }
                break;
            case BOSS_PHASE.PHASE_HALF_HEALTH:
                if (_health < (_initialHealth * 0.25f))
                {
                    _setBossPhase(BOSS_PHASE.PHASE_1_4_HEALTH);
                }
                break;
        }

        switch (_state)
        {
            case BOSS1_STATE.WAIT:
                // Aggro needs range, line of sight and visibility together, and nothing in this
                // switch returns the boss to WAIT.
                if (_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos) && _isVisible())
                {
                    _doRoar();
                    ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
                    _setState(BOSS1_STATE.AGGRO);
                }
                break;
            case BOSS1_STATE.AGGRO:
                _facePlayer = true;
                _runAttack(dt);
                // The boss walks toward the player only while resting between attacks and holds
                // still while firing.
                switch (_attack)
                {
                    case BOSS_ATTACK.NONE:
                        _dumbTrackPlayer(dt, _MOVEMENT_SPEED);
                        break;
                    default:
                        _velocity.to(0, 0, 0);
                        break;
                }
                break;
        }
    }

    private void _runAttack(float dt)
    {
        // The circle base angle turns on every update, even during rest or other attacks, and %
        // keeps it between -360 and 360.
        _rootAngle = (_rootAngle - (_CIRCLE_ROT_RATE) * dt) % 360f;
        _attackCooldown -= dt;
        if (_attackCooldown >= 0)
        {
            return;
        }
        _attackCooldown = _ATTACK_COOLDOWN;
        float modAngle = 360;
        float rootAngle = 0;
        switch (_attack)
        {
            case BOSS_ATTACK.NONE:
                // Picking an attack fires nothing; because _setBossAttack sets the cooldown to -1,
                // its first volley comes on the next update.
                _setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT_ID));
                return;
            case BOSS_ATTACK.BURST:
                rootAngle = 0;
                // Fires 12 bullets 30 degrees apart. The angle is raised before each shot, so they
                // fly at 30, 60 and so on up to 360.
                modAngle = 360 / _BURST_NUM_ANGLES;
                for (int i = 0; i < _BURST_NUM_ANGLES; i++)
                {
                    rootAngle += modAngle;
                    _fireBulletAngle(ConstantsBullet.enemyGreenPulse, rootAngle, -12f * scaleX, -28f);
                }
                break;
            case BOSS_ATTACK.TARGET:
                _fireBulletAngle(_TARGET_BULLET_TYPE, _calcPlayerAngleLead(), -12f * scaleX, -28f);
                break;
            case BOSS_ATTACK.CIRCLE:
                // Starts from the rotating _rootAngle, so with 4 angles and _rootAngle at -10, the
                // bullets go to 80, 170, 260 and 350.
                rootAngle = _rootAngle;
                modAngle = 360 / _CIRCLE_NUM_ANGLES;
                for (int i = 0; i < _CIRCLE_NUM_ANGLES; i++)
                {
                    rootAngle += modAngle;
                    _fireBulletAngle(ConstantsBullet.enemyGreenOblong, rootAngle, -12f * scaleX, -28f);
                }
                break;
        }
        // The check uses a post-decrement, so a count of N gives N + 1 volleys. For example, a
        // burst at count 2 fires with 2, 1 and 0 left, then returns to NONE for a rest.
        if (_attackCount-- <= 0)
        {
            _setBossAttack(BOSS_ATTACK.NONE);
            return;
        }
    }

    /// <summary>
    /// Enters DEAD, which deaggroes, clears _targetable and plays the dead animation before the
    /// base death handling runs.
    /// </summary>
    protected override void _onDeath()
    {
        _setState(BOSS1_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onAnimationEvent()
    {
    }
}
