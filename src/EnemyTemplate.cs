/*
 * Sets up a basic melee enemy with four states. It waits idle until the player is within 150
 * units, follows at speed 50 until within 20, then deals 1 damage once on entering the attack
 * state. After a 0.3 s recovery it returns to idle, where it leaves aggro and checks range again.
 * Death makes it untargetable and stops its update logic; resurrection puts it back in idle as
 * targetable.
 */
using UnityEngine;

public class EnemyTemplate : EnemyBase
{
    protected enum _ENEMY_STATE { IDLE, FOLLOW, ATTACK, DEAD }

    protected const float _AGGRO_RANGE = 150;
    protected const float _ATTACK_RANGE = 20;

    protected const float _MOVE_SPEED = 50;

    protected const float _ATTACK_RESET = .3f;

    protected _ENEMY_STATE _state;

    protected float _attackTimer;

    public EnemyTemplate(float pX, float pY) : base(pX, pY)
    {
        _pickRandomFacing();
        _setState(_ENEMY_STATE.IDLE);
    }

    public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.NONE; }

    public override BestiaryData bestiaryData() { return new BestiaryData(enemyType(), ANIM.NONE, -1, -1, true, false, 2f); }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.NONE, string.Empty, SPRITE.NONE);
    }

    protected override float _getInitialHealth() { return 2; }

    /// <summary>
    /// There is no same-state guard, so each call runs the entry action again; entering ATTACK
    /// always deals damage and resets the timer.
    /// </summary>
    protected virtual void _setState(_ENEMY_STATE pState)
    {
        _state = pState;

        switch (_state)
        {
            case _ENEMY_STATE.IDLE:
                _onDeaggro();
                _targetable = true;
                break;
            case _ENEMY_STATE.FOLLOW:
                _onAggro();
                break;
            case _ENEMY_STATE.ATTACK:
                _dealDamageToPlayer(1, float.NegativeInfinity);
                _attackTimer = _ATTACK_RESET;
                break;
            case _ENEMY_STATE.DEAD:
                _targetable = false;
                break;
        }
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        switch (_state)
        {
            case _ENEMY_STATE.IDLE:
                if (_quickIsPlayerInRange(_AGGRO_RANGE))
                {
                    _setState(_ENEMY_STATE.FOLLOW);
                }
                break;
            case _ENEMY_STATE.FOLLOW:
                if (_quickIsPlayerInRange(_ATTACK_RANGE))
                {
                    _setState(_ENEMY_STATE.ATTACK);
                }
                else
                {
                    _dumbTrackPlayer(dt, _MOVE_SPEED);

                    _facePlayer = true;
                }
                break;
            case _ENEMY_STATE.ATTACK:
                // The enemy keeps facing the player during recovery but does not move; once the
                // timer drops below zero it goes back to IDLE, and IDLE can move it to FOLLOW on
                // the next update if the player is still close.
                _attackTimer -= dt;
                _facePlayer = true;
                if (_attackTimer < 0)
                {
                    _setState(_ENEMY_STATE.IDLE);
                }
                break;
            case _ENEMY_STATE.DEAD:
                break;
        }
    }

    protected override void _onDeath()
    {
        _setState(_ENEMY_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onRes()
    {
        _setState(_ENEMY_STATE.IDLE);
        base._onRes();
    }

    protected override void _onHit()
    {
        base._onHit();
    }
}
