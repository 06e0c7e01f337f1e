/*
 * A melee enemy whose state machine subclasses extend through virtual hooks for entry work,
 * per-frame updates, asset, ranges, damage, speed and hit handling. It idles until the player is
 * within `_VISION_RANGE` and in tiled line of sight, follows until within attack range, and deals
 * damage on entering ATTACK. After `_getAttackReset` seconds it returns to FOLLOWING. Hits can put
 * it in HIT until `_onHitComplete`, and `doUnearth` holds it in UNEARTH for one second before
 * IDLE.
 */
using UnityEngine;

public class EnemyW1Skeleton : EnemyBase
{
    protected enum SKELETON_STATE
    {
        IDLE,
        FOLLOWING,
        HIT,
        DEAD,
        ATTACK,
        UNEARTH
    }

    protected SKELETON_STATE _state;

    /// <summary>
    /// Countdown shared by ATTACK and UNEARTH; -1 until one of them is entered.
    /// </summary>
    protected float _attackReset;

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_SKELETON;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w1_skeleton, 1, 1000, true, false, 2f, false);
    }

    protected virtual ASSET _baseSkeleton()
    {
        return ASSET.EnemyWorld1Skeleton;
    }
    public EnemyW1Skeleton(float pX, float pY) : base(pX, pY)
    {
        _pickRandomFacing();
        _attackReset = -1f;
        _setState(SKELETON_STATE.IDLE);
        // The `_setState` call above returns early because `_state` already defaults to IDLE, so
        // the idle animation is started here directly.
        animate("idle");
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(_baseSkeleton(), pId, SPRITE.NONE);
    }

    /// <summary>
    /// Only a real change of state runs `_doSetState`. `_state` is updated after it, so overrides
    /// still see the old state.
    /// </summary>
    protected void _setState(SKELETON_STATE pState)
    {
        if (_state == pState) {
            return;
        }
        _doSetState(pState);
        _state = pState;
    }

    protected virtual void _doSetState(SKELETON_STATE pState) {
        
        switch (pState) {
            case SKELETON_STATE.IDLE:
                _targetable = true;
                _onDeaggro();
                animate("idle");
                _velocity.to(0f, 0f, 0f);
                break;
            case SKELETON_STATE.FOLLOWING:
                _activeOffscreen = true;
                _onAggro();
                animate("idle");
                break;
            case SKELETON_STATE.HIT:
                _velocity.to(0f, 0f, 0f);
                break;
            case SKELETON_STATE.DEAD:
                _targetable = false;
                _onDeaggro();
                animate("dead");
                break;
            case SKELETON_STATE.ATTACK:
                _onBeginAttack();
                // Damage is dealt once, on entry. Once _attackReset runs out the update returns
                // to FOLLOWING.
                _attackReset = _getAttackReset();
                animate("idle");
                _velocity.to(0f, 0f, 0f);
                break;

            case SKELETON_STATE.UNEARTH:
                _velocity.to(0f, 0f, 0f);
                // UNEARTH holds the skeleton still for 1 s, then its update moves it to IDLE.
                _attackReset = 1f;
                break;
        }
    }

    protected override int _collisionWidth()
    {
        return 10;
    }

    protected virtual float _getAttackReset()
    {
        return 0.5f;
    }

    protected virtual float _getAttackRange()
    {
        return 24f;
    }

    protected virtual int _getAttackDamage()
    {
        return 1;
    }

    protected override float _getInitialHealth()
    {
        return 2;
    }

    protected virtual float _VISION_RANGE
    {
        get { return 200f; }
    }

    protected virtual bool _doHitInterrupt()
    {
        return true;
    }

    protected virtual bool _doSmartMove()
    {
        return false;
    }

    protected virtual float _movementSpeed
    {
        get { return 37f;  }
    }

    protected override bool _fireDeathBullet
    {
        // Fires the death bullet only at desecration 2 and above.
        get { return ConstantsPlayer.instance.gameData.desecration > 1; }
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        _updateState(dt);
    }

    protected virtual void _updateState(float dt)
    {
        switch (_state)
        {
            case SKELETON_STATE.IDLE:
                if (_quickIsPlayerInRange(_VISION_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f))
                {
                    _setState(EnemyW1Skeleton.SKELETON_STATE.FOLLOWING);
                }
                break;
            case SKELETON_STATE.FOLLOWING:
                // Back in FOLLOWING, a player still within range starts ATTACK again at once, so
                // damage repeats every `_getAttackReset` seconds while the player stays close.
                if (_quickIsPlayerInRange(_getAttackRange()))
                {
                    _setState(EnemyW1Skeleton.SKELETON_STATE.ATTACK);
                }
                else if (_doSmartMove())
                {
                    _smartTrackPlayer(dt, _movementSpeed);
                }
                else
                {
                    _dumbTrackPlayer(dt, _movementSpeed);
                }
                break;
            case SKELETON_STATE.ATTACK:
                _facePlayer = true;
                _attackReset -= dt;
                if (_attackReset < 0f)
                {
                    _setState(EnemyW1Skeleton.SKELETON_STATE.FOLLOWING);
                }
               
                break;

            case SKELETON_STATE.UNEARTH:
                _attackReset -= dt;
                if (_attackReset < 0f)
                {
                    _setState(SKELETON_STATE.IDLE);
                }
                break;
        }
    }

    /// <summary>
    /// Public entry into UNEARTH; a skeleton already in UNEARTH is left as it is.
    /// </summary>
    public void doUnearth()
    {
        _setState(SKELETON_STATE.UNEARTH);
    }

    protected virtual void _onBeginAttack()
    {
        _dealDamageToPlayer(_getAttackDamage());
    }

    protected override void _onFlee()
    {
        _setState(SKELETON_STATE.IDLE);
        base._onFlee();
    }

    protected override void _onDeath()
    {
        _setState(SKELETON_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onRes()
    {
        _setState(SKELETON_STATE.IDLE);
        base._onRes();
    }

    protected override void _onHit()
    {
        // HIT has no update case, so the skeleton stays still until `_onHitComplete` moves it on.
        if (_doHitInterrupt())
        {
            _setState(SKELETON_STATE.HIT);
        }
        base._onHit();
    }

    protected override void _onHitComplete()
    {
        // Any finished hit outside DEAD sends it to FOLLOWING, even from IDLE, so a hit wakes it
        // without the vision check.
        switch (_state)
        {

            case SKELETON_STATE.DEAD:
                break;
            default:
                _setState(SKELETON_STATE.FOLLOWING);
                break;
        }
    }
}
