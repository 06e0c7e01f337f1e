/*
 * Drives a ranged enemy that idles until the player comes within 100 units or hits it. It then
 * follows and fires green pulse shots while it has line of sight and the player is within 125. If
 * sight is lost, or the player is beyond 200, for longer than 0.25 seconds, it turns invisible and
 * untargetable and reappears half a second later where the player stood when it vanished. Every
 * state change goes through _setState, which runs the new state's entry actions, whether called
 * from the per-frame checks or from the hit, flee, death and resurrection callbacks.
 */
using UnityEngine;

public class EnemyW3Pharaoh : EnemyBase
{
    private enum PHARAOH_STATE
    {
        IDLE = 0,
        FOLLOW = 1,
        WARP = 2,
        DEAD = 3
    }
    private const float _WARP_RANGE = 200f;
    private const float _INTEREST_RANGE = 100f;
    private const float _ATTACK_RANGE = 125f;
    private const float _ATTACK_RESET = 0.25f;
    private const float _WARP_TIME = 0.5f;

    private EnemyW3Pharaoh.PHARAOH_STATE _state;
    /// <summary>
    /// Counts down to the next shot; starting at -1 lets the first shot fire on the first frame the
    /// player is in attack range.
    /// </summary>
    private float _attackTime;
    /// <summary>
    /// Serves two roles: in FOLLOW it is a grace period that must drop below zero before a warp,
    /// and in WARP it is the time left invisible.
    /// </summary>
    private float _warpTime;
    /// <summary>
    /// Holds the player position taken when the warp starts, so the enemy reappears there rather
    /// than wherever the player is when the warp ends.
    /// </summary>
    private WMPoint _warpTarget;

    public EnemyW3Pharaoh(float pX, float pY) : base(pX, pY)
    {
        this._pickRandomFacing();
        this._warpTarget = new WMPoint(0f, 0f, 0f);
        this._attackTime = -1f;
        this._warpTime = 0.25f;
        // _state already holds its default IDLE here, so this call returns at the guard in
        // _setState and the IDLE entry actions do not run.
        this._setState(EnemyW3Pharaoh.PHARAOH_STATE.IDLE);
    }

    protected override bool _fireAggroBullet
    {
        get
        {
            return true;
        }
    }

    public override void dispose()
    {
        this._warpTarget = null;
        base.dispose();
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W3_PHARAOH;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(this.enemyType(), ANIM.Bestiary_w3_pharaoh, 1, 25, true, false, 2f, false);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld3Pharaoh, pId, SPRITE.NONE);
    }

    /// <summary>
    /// Returns true only for IDLE and FOLLOW, so flee is refused during a warp and after death.
    /// </summary>
    protected override bool _allowFlee()
    {
        switch (this._state)
        {
            case EnemyW3Pharaoh.PHARAOH_STATE.IDLE:
            case EnemyW3Pharaoh.PHARAOH_STATE.FOLLOW:
                return true;
            default:
                return false;
        }
    }

    private void _setState(EnemyW3Pharaoh.PHARAOH_STATE pState)
    {
        // Re-entering the current state does nothing, so entry actions such as _onAggro run only
        // on an actual change.
        if (this._state == pState)
        {
            return;
        }
        switch (pState)
        {
            case EnemyW3Pharaoh.PHARAOH_STATE.IDLE:
                this._onDeaggro();
                this._targetable = true;
                this.animate("idle");
                this._velocity.to(0f, 0f, 0f);
                break;
            case EnemyW3Pharaoh.PHARAOH_STATE.WARP:
                this._velocity.to(0f, 0f, 0f);
                this.alpha = 0f;
                this._targetable = false;
                this._warpTarget.toPoint(this._player.pos);
                this._warpTime = _WARP_TIME;
                ConstantsEvent.instance.spawnParticle(this._pos, PARTICLE_TYPE.WARP_ORANGE_OUT, 0f, 1, 0f, 0f, 0f, 6f, 0f);
                break;
            case EnemyW3Pharaoh.PHARAOH_STATE.FOLLOW:
                this._onAggro();
                this._activeOffscreen = true;
                this.animate("idle");
                break;
            case EnemyW3Pharaoh.PHARAOH_STATE.DEAD:
                this._onDeaggro();
                this._targetable = false;
                this.animate("dead");
                break;
        }
        this._state = pState;
    }

    protected override int _collisionWidth()
    {
        return 12;
    }

    protected override float _getInitialHealth()
    {
        return 10f;
    }

    protected override float _desecrationHealthMultiplier
    {
        get
        {
            return 7f;
        }
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);
        switch (this._state)
        {
            case EnemyW3Pharaoh.PHARAOH_STATE.IDLE:
                if (this._quickIsPlayerInRange(_INTEREST_RANGE))
                {
                    this._setState(EnemyW3Pharaoh.PHARAOH_STATE.FOLLOW);
                }
                break;
            case EnemyW3Pharaoh.PHARAOH_STATE.FOLLOW:
                this._warpTime -= dt;
                // A warp needs no tiled line of sight or the player beyond 200, and also _warpTime
                // below zero. Example: if sight is lost while _warpTime is 0.25, the warp starts
                // about 0.25 seconds later unless sight returns first.
                if (!this._checkTiledLineOfSight(this._pos.x, this._pos.y, this._player.pos, 0f, 0f) || !this._quickIsPlayerInRange(_WARP_RANGE))
                {
                    if (this._warpTime < 0f)
                    {
                        this._setState(EnemyW3Pharaoh.PHARAOH_STATE.WARP);
                    }
                }
                else
                {
                    // Seeing the player within 200 restores the full 0.25 second grace period;
                    // shooting needs the tighter 125-unit range.
                    this._warpTime = 0.25f;
                    if (this._quickIsPlayerInRange(_ATTACK_RANGE))
                    {
                        this._runAttack(dt);
                    }
                }
                break;
            case EnemyW3Pharaoh.PHARAOH_STATE.WARP:
                this._warpTime -= dt;
                // Once the timer has expired the enemy reappears. It moves only if it is more than
                // 15 units from the captured point.
                if (this._warpTime < 0f)
                {
                    if (!this._quickIsPointInRange(this._warpTarget, 15f))
                    {
                        this._pos.toPoint(this._warpTarget);
                    }
                    this.alpha = 1f;
                    this._targetable = true;
                    // The first shot after reappearing waits 0.8 seconds, then the 0.25 second
                    // rhythm resumes.
                    this._attackTime = 0.8f;
                    ConstantsEvent.instance.spawnParticle(this._pos, PARTICLE_TYPE.WARP_ORANGE_IN, 0f, 1, 0f, 0f, 0f, 6f, 0f);
                    // _warpTime is already negative here, so if the player is still out of sight
                    // or beyond 200 on the next FOLLOW frame, the enemy warps again at once.
                    this._setState(EnemyW3Pharaoh.PHARAOH_STATE.FOLLOW);
                }
                break;
        }
    }

    protected override void _onHit()
    {
        EnemyW3Pharaoh.PHARAOH_STATE state = this._state;
        // A hit while idle starts following even when the player is outside the 100-unit interest
        // range.
        if (state == EnemyW3Pharaoh.PHARAOH_STATE.IDLE)
        {
            this._setState(EnemyW3Pharaoh.PHARAOH_STATE.FOLLOW);
        }
        base._onHit();
    }

    private void _runAttack(float dt)
    {
        this._attackTime -= dt;
        if (this._attackTime > 0f)
        {
            return;
        }
        // Resetting to 0.25 seconds limits firing to about four shots per second.
        this._attackTime = _ATTACK_RESET;
        this._fireBulletAtTarget(ConstantsBullet.enemyGreenPulse, this._player, 0f, -26f, TARGET_TYPE.PLAYER, 1f, -1f, 0f, null);
    }

    protected override void _onFlee()
    {
        this._setState(EnemyW3Pharaoh.PHARAOH_STATE.IDLE);
        base._onFlee();
    }

    protected override void _onDeath()
    {
        this._setState(EnemyW3Pharaoh.PHARAOH_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onRes()
    {
        // DEAD differs from IDLE, so the guard passes and the idle entry actions run, including
        // making the enemy targetable again.
        this._setState(EnemyW3Pharaoh.PHARAOH_STATE.IDLE);
        base._onRes();
    }
}
