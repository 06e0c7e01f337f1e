/*
 * Runs a small spider that hatches and drifts for 0.7 seconds, then hops toward the player a
 * limited number of times and dies after its last hop or bite. Getting within attack range costs
 * it its life: entering ATTACK deals one damage to the player and lethal damage to itself. State
 * changes pass through _setState, which calls the virtual _doSetState for entry actions.
 * _updateState advances the current state each frame. Subclasses can override both, along with the
 * asset, range, damage and attack hooks.
 */
using UnityEngine;

public class EnemyW3Spider : EnemyBase
{
    protected enum SPIDER_STATE
    {
        INIT = 0,
        IDLE = 1,
        JUMPING = 2,
        HIT = 3,
        DEAD = 4,
        ATTACK = 5,
        ENEMY_BEHAVIOR = 6
    }
    private const float _VISION_RANGE = 175f;
    protected EnemyW3Spider.SPIDER_STATE _state;
    protected float _attackReset;
    protected float _hatchTimer;
    protected float _biteTimer;
    /// <summary>
    /// Hops and bites left; _decJump kills the spider when this reaches zero.
    /// </summary>
    protected int _jumpCount;
    private float _jumpTimer;
    private float _verticalSpeed;
    private float _moveAngle;
    private float _tempMoveSpeed;

    public EnemyW3Spider(float pX, float pY) : base(pX, pY)
    {
        this._pickRandomFacing();
        this._attackReset = -1f;
        // Seeding _state with IDLE makes it differ from INIT, so the guard in _setState lets the
        // INIT entry actions run.
        this._state = EnemyW3Spider.SPIDER_STATE.IDLE;
        this._setState(EnemyW3Spider.SPIDER_STATE.INIT);
        this.animate("idle");
        // Each spider rolls its hop budget and its first hop delay of 0.25 to 0.75 seconds when
        // created.
        this._jumpCount = SolterexCloud.instance.random.getRandomInt(2, 3, string.Empty);
        this._jumpTimer = SolterexCloud.instance.random.getRandomFloat(0.25f, 0.75f, string.Empty);
        this._verticalSpeed = 0f;
        this._biteTimer = 1f;
        this._targetable = false;
        this._activeOffscreen = true;
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W3_SPIDER;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(this.enemyType(), ANIM.Bestiary_w3_spider, 1, 100, false, false, 2f, false);
    }

    public override bool hasShadow
    {
        get
        {
            return true;
        }
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(this._baseSpider(), pId, SPRITE.NONE);
    }

    protected void _setState(EnemyW3Spider.SPIDER_STATE pState)
    {
        if (this._state == pState)
        {
            return;
        }
        // Entry actions run before _state changes, so an override of _doSetState still sees the
        // previous state in _state.
        this._doSetState(pState);
        this._state = pState;
    }

    protected virtual void _doSetState(EnemyW3Spider.SPIDER_STATE pState)
    {
        switch (pState)
        {
            case EnemyW3Spider.SPIDER_STATE.INIT:
                this._onDeaggro();
                this._hatchTimer = 0.7f;
                this._moveAngle = SolterexCloud.instance.random.getRandomFloat(0f, 360f, string.Empty);
                break;
            case EnemyW3Spider.SPIDER_STATE.IDLE:
                this.animate("idle");
                this._velocity.to(0f, 0f, 0f);
                break;
            case EnemyW3Spider.SPIDER_STATE.JUMPING:
                this._onAggro();
                this.animate("idle");
                // The hop is aimed at the player once, at takeoff; _moveAngle is not updated in
                // the air, and IDLE drift later reuses it.
                this._moveAngle = this._calcPlayerAngle();
                // Horizontal hop speed is 50 to 100 percent of _movementSpeed.
                this._tempMoveSpeed = this._movementSpeed * SolterexCloud.instance.random.getRandomFloat(0.5f, 1f, string.Empty);
                // offsetY goes below zero during the hop, and the hop ends when gravity brings it
                // back to zero or more.
                this._verticalSpeed = -200f;
                break;
            case EnemyW3Spider.SPIDER_STATE.HIT:
                this._velocity.to(0f, 0f, 0f);
                break;
            case EnemyW3Spider.SPIDER_STATE.DEAD:
                this._onDeaggro();
                this.animate("dead");
                this.doDelete = true;
                break;
            case EnemyW3Spider.SPIDER_STATE.ATTACK:
                this._onBeginAttack();
                // With _attackReset below zero, the ATTACK branch of _updateState returns to IDLE
                // on the next update.
                this._attackReset = -1f;
                this.animate("idle");
                this._velocity.to(0f, 0f, 0f);
                break;
            case EnemyW3Spider.SPIDER_STATE.ENEMY_BEHAVIOR:
                this._velocity.to(0f, 0f, 0f);
                this.offsetY = 0f;
                break;
        }
    }

    protected override COLLISION[] _collisionArray()
    {
        EnemyW3Spider.SPIDER_STATE state = this._state;
        if (state == EnemyW3Spider.SPIDER_STATE.INIT)
        {
            // While hatching the spider uses the drop collision set; every later state uses the
            // base set.
            return TileEntity._COLLISION_DROP;
        }
        return base._collisionArray();
    }

    protected override int _collisionWidth()
    {
        return 10;
    }

    protected virtual ASSET _baseSpider()
    {
        return ASSET.EnemyWorld3Spider;
    }

    protected virtual float _getAttackReset()
    {
        return 0.5f;
    }

    protected virtual float _getAttackRange()
    {
        return 25f;
    }

    protected virtual int _getAttackDamage()
    {
        return 1;
    }

    protected override float _getInitialHealth()
    {
        return 5f;
    }

    protected float _movementSpeed
    {
        get
        {
            // Five units faster than the player's base speed; drifting uses 15 percent of this.
            return Player.baseMovementSpeed() + 5f;
        }
    }

    protected override bool _fireAggroBullet
    {
        get
        {
            return true;
        }
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);
        this._updateState(dt);
    }

    protected virtual void _updateState(float dt)
    {
        switch (this._state)
        {
            case EnemyW3Spider.SPIDER_STATE.INIT:
                this._hatchTimer -= dt;
                if (this._hatchTimer <= 0f)
                {
                    this._setState(EnemyW3Spider.SPIDER_STATE.IDLE);
                }
                // Even on the frame INIT switches to IDLE, the spider keeps drifting along its
                // random hatch heading.
                this._trackAngle(dt, this._moveAngle, this._movementSpeed * 0.15f, 0f);
                break;
            case EnemyW3Spider.SPIDER_STATE.IDLE:
                // A close player triggers ATTACK, whose entry damages the player and the spider
                // itself; the jump countdown below still runs in the same frame.
                if (this._quickIsPlayerInRange(this._getAttackRange()))
                {
                    this._setState(EnemyW3Spider.SPIDER_STATE.ATTACK);
                }
                this._jumpTimer -= dt;
                if (this._jumpTimer <= 0f)
                {
                    // The wait before the next hop is rerolled at takeoff and counts down only
                    // while idle, so it measures time since landing.
                    this._jumpTimer = SolterexCloud.instance.random.getRandomFloat(0.25f, 0.75f, string.Empty);
                    this._setState(EnemyW3Spider.SPIDER_STATE.JUMPING);
                }
                this._trackAngle(dt, this._moveAngle, this._movementSpeed * 0.15f, 0f);
                break;
            case EnemyW3Spider.SPIDER_STATE.JUMPING:
                if (this._quickIsPlayerInRange(this._getAttackRange()))
                {
                    this._setState(EnemyW3Spider.SPIDER_STATE.ATTACK);
                }
                // Gravity adds to _verticalSpeed each frame, and that speed moves offsetY, giving
                // a simple arc.
                this._verticalSpeed += dt * ConstantsApp.GRAVITY;
                this.offsetY += this._verticalSpeed * dt;
                // Touching down clamps the sprite to the ground, stops it and spends one hop; with
                // _jumpCount at 1, this landing kills the spider.
                if (this.offsetY >= 0f)
                {
                    this.offsetY = 0f;
                    this._velocity.to(0f, 0f, 0f);
                    this._setState(EnemyW3Spider.SPIDER_STATE.IDLE);
                    this._decJump();
                }
                this._trackAngle(dt, this._moveAngle, this._tempMoveSpeed, 0f);
                break;
            case EnemyW3Spider.SPIDER_STATE.ATTACK:
                this._facePlayer = true;
                this._attackReset -= dt;
                if (this._attackReset < 0f)
                {
                    this._setState(EnemyW3Spider.SPIDER_STATE.IDLE);
                }
                break;
            default:
                break;
        }
    }

    protected override void _updateAttachAction(float dt)
    {
        // Bites once per second for one damage, and each bite spends a hop, so with _jumpCount at
        // 2 the second bite kills the spider.
        this._biteTimer -= dt;
        if (this._biteTimer < 0f)
        {
            this._biteTimer = 1f;
            this._dealDamageToPlayer(1f, float.NegativeInfinity);
            this._decJump();
        }
    }

    protected virtual void _decJump()
    {
        this._jumpCount--;
        if (this._jumpCount <= 0)
        {
            // 9999999 damage far exceeds the base health of 5.
            this._dealDamageToEntity(this, 9999999f, float.PositiveInfinity, false);
        }
    }

    /// <summary>
    /// The default attack deals one damage to the player, then lethal damage to the spider itself.
    /// </summary>
    protected virtual void _onBeginAttack()
    {
        this._dealDamageToPlayer(1f, float.NegativeInfinity);
        this._dealDamageToEntity(this, 9999999f, float.PositiveInfinity, false);
    }

    protected override void _onFlee()
    {
        this._setState(EnemyW3Spider.SPIDER_STATE.IDLE);
        base._onFlee();
    }

    protected override void _onDeath()
    {
        this._setState(EnemyW3Spider.SPIDER_STATE.DEAD);
        base._onDeath();
    }
}
