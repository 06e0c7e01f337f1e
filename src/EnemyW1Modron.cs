/*
 * A small enemy that fires rings of large green bullets while the player is within 190 and in
 * tiled line of sight, on a fixed cooldown. Within 150 it also steps toward the player. Bullet
 * count and cooldown are set from the desecration level at construction. Its state machine has
 * only IDLE and DEAD, and both flee and resurrection send it back to IDLE.
 */
using UnityEngine;

public class EnemyW1Modron : EnemyBase
{
    enum MODRON_STATE
    {
        IDLE,
        DEAD
    }

    private const float _ATTACK_RANGE = 190f;

    private const float _CLOSE_RANGE = 150f;

    private const float _MOVEMENT_SPEED = 35f;
    
    private MODRON_STATE _state;
    
    private float _attackTime;

    /// <summary>
    /// Its parity alternates each ring between a half-step offset and none.
    /// </summary>
    private int _attackCount;

    private float _ATTACK_RESET;

    private int _NUM_BULLETS;

    public override ENEMY_TYPE enemyType() 
    {
        return ENEMY_TYPE.ENEMY_W1_MODRON;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w1_modron, 1, 100, true, false, 2f, false);
    }
    public EnemyW1Modron(float pX, float pY) : base(pX, pY)
    {
        _attackCount = 0;
        _attackTime = -1f;
        // Desecration above 0 cuts the cooldown from 1.5 s to 0.8 s. The bullet count comes out as
        // 8 at desecration 0, 9 at 1 and 10 at 2.
        _ATTACK_RESET = ConstantsPlayer.instance.gameData.desecration > 0 ? 0.8f : 1.5f;
        _NUM_BULLETS = 9 + (ConstantsPlayer.instance.gameData.desecration - 1);
        // `_state` already defaults to IDLE, so this takes the early return and the IDLE entry
        // code does not run here.
        _setState(MODRON_STATE.IDLE);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1Modron, pId, SPRITE.NONE);
    }

    private void _setState(MODRON_STATE pState)
    {
        if (_state == pState)
        {
            return;
        }
        switch (pState)
        {
            case MODRON_STATE.IDLE:
                _onDeaggro();
                _targetable = true;
                animate("idle");
                _velocity.to(0f, 0f, 0f);
                break;
            case MODRON_STATE.DEAD:
                _onDeaggro();
                _activeOffscreen = false;
                _targetable = false;
                animate("dead");
                break;
        }
        _state = pState;
    }


    protected override int _collisionWidth()
    {
        return 12;
    }

    protected override float _getInitialHealth()
    {
        return 10;
    }

    protected override bool _faceMovement()
    {
        return false;
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        // The cooldown counts down every frame, whether or not the player is near.
        if (_attackTime >= 0f)
        {
            _attackTime -= dt;
        }
        switch (_state)
        {
            case MODRON_STATE.IDLE:
                float playerRange = _quickGetPlayerRange();
                if (playerRange <= _ATTACK_RANGE && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f))
                {
                    // `_onAggro` is called on every frame the player is in attack range.
                    _onAggro();
                    _runAttack(dt);
                }
                // Unlike the attack check, this one needs no line of sight.
                if(playerRange <= _CLOSE_RANGE)
                {
                    _dumbTrackPlayer(dt, _MOVEMENT_SPEED, 180f);
                }
                break;
        }
    }

    private void _runAttack(float dt)
    {
        if (_attackTime < 0f)
        {
            _attackTime = _ATTACK_RESET;

            float angle = 0f;
            // Integer division: 9 bullets give a 40-degree step and 8 give 45.
            float NUM = 360 / _NUM_BULLETS;

            // Trace: count 0 adds half a step (20 degrees at 9 bullets) and becomes 1. The next
            // ring has no offset and leaves 2, which is even again, so successive rings alternate
            // and fall into each other's gaps.
            if (_attackCount % 2 == 0)
            {
                angle += NUM / 2f;
                _attackCount = 0;
            }
            _attackCount++;
            for (int i = 0; i < _NUM_BULLETS; i++)
            {
                angle += NUM;
                _fireBulletAngle(ConstantsBullet.enemyGreenLarge, angle, 0f, -26f, TARGET_TYPE.PLAYER, 1f, -1f, null);
            }
        }
    }

    protected override void _onFlee()
    {
        _setState(MODRON_STATE.IDLE);
        base._onFlee();
    }

    protected override void _onDeath()
    {
        _setState(MODRON_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onRes()
    {
        _setState(MODRON_STATE.IDLE);
        base._onRes();
    }

    protected override void _onAnimationEvent()
    {
        switch (_state)
        {

            case MODRON_STATE.DEAD:
                break;
        }
    }

}
