/*
 * Controls a flying imp that mills at fly height until the player comes within 150 units. It then
 * closes in and circles the player, swoops down to the centre of a 32-pixel tile, fires spread
 * volleys and climbs back. It is untargetable while milling, closing, circling, descending and
 * climbing, and targetable during the firing part of the swoop. The descent and climb are tweens
 * whose completion callbacks change state; every other transition is made by the per-frame checks
 * in _updateEnemy. Desecration shortens the firing delays, adds a second volley from level 2 and a
 * 12-bullet ring on death above level 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyW4BlueImp : EnemyBase
{
    private enum BLUEIMP_STATE
    {
        HOVER = 0,
        CLOSE_RANGE = 1,
        WAIT_SWOOP = 2,
        SWOOP = 3,
        FIRE_SWOOP_IN = 4,
        FIRE_SWOOP_OUT = 5,
        SWOOP_UP = 6,
        FOLLOW = 7,
        DEAD = 8
    }
    private const float _INTEREST_RANGE = 150f;
    private const float _ATTACK_RANGE = 10f;
    private const float _SWOOP_RANGE = 90f;
    private const float _ATTACK_RESET = 0.3f;
    /// <summary>
    /// Speeds per second: 60 for milling and following, 120 for closing on the player, 150 for the
    /// orbit.
    /// </summary>
    private const float _MOVEMENT_MILLING = 60f;
    private const float _MOVEMENT_CLOSING = 120f;
    private const float _MOVEMENT_TRACK = 150f;
    private const float _MOVE_RANGE = 100f;
    /// <summary>
    /// One reused point: a random milling spot in HOVER, the player's position in CLOSE_RANGE and
    /// the current orbit point in WAIT_SWOOP.
    /// </summary>
    private WMPoint _moveTarget;
    private EnemyW4BlueImp.BLUEIMP_STATE _state;
    private float _moveWait;
    /// <summary>
    /// Orbit angle in radians, wrapped at 2π.
    /// </summary>
    private float _sin;
    private float _circleRad;
    /// <summary>
    /// Countdown to the next volley in FIRE_SWOOP_IN, or to the climb in FIRE_SWOOP_OUT.
    /// </summary>
    private float _timerSwoop;
    /// <summary>
    /// Volleys fired in the current swoop; reset when the descent completes.
    /// </summary>
    private float _swoopFireCount;

    public EnemyW4BlueImp(float pX, float pY) : base(pX, pY)
    {
        this._pickRandomFacing();
        // _moveTarget must exist before _setState(HOVER), because HOVER entry calls
        // _pickMoveTarget, which writes into it.
        this._moveTarget = this._pos.copy();
        // Starts at fly height; SWOOP tweens offsetY to 0 and SWOOP_UP tweens it back.
        this.offsetY = this._FLY_HEIGHT;
        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.HOVER);
        this._timerSwoop = 0f;
        this._swoopFireCount = 0f;
        // Sets the attack mods before the phase is built from _modsAttack.
        this.refreshModsAttack();
        if (ConstantsPlayer.instance.gameData.desecration > 0)
        {
            this.addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
            {
                new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, this._modsAttack, ConstantsBullet.enemyGreenShort, -1f, -1f, -1, -1, 0, 0f, 0f, false, 1, null, 0, 1f, 1f, 0, false)
            });
        }
        else
        {
            this.addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
            {
                new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, this._modsAttack, ConstantsBullet.enemyGreenShort, -1f, -1f, -1, -1, 0, 0f, 0f, false, 1, null, 0, 1f, 1f, 0, false)
            });
        }
    }

    public override void dispose()
    {
        this._moveTarget = null;
        base.dispose();
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W4_BLUE_IMP;
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld4ImpBlue, pId, SPRITE.NONE);
    }

    protected float _FLY_HEIGHT
    {
        get
        {
            return -64f;
        }
    }

    protected float _SWOOP_FIRE_TIMER_IN
    {
        get
        {
            // Delay before each volley: 0.33 seconds minus 0.04 per desecration level, never below
            // 0.2. Level 2 gives 0.25, and level 4 would give 0.17, which is raised to 0.2.
            return Mathf.Max(0.33f - ConstantsPlayer.instance.gameData.desecration * 0.04f, 0.2f);
        }
    }

    protected float _SWOOP_FIRE_TIMER_OUT
    {
        get
        {
            // Pause after firing before the climb: 1.2 seconds minus 0.3 per level, never below
            // 0.3. Level 1 gives 0.9, and level 3 and above give 0.3.
            return Mathf.Max(1.2f - ConstantsPlayer.instance.gameData.desecration * 0.3f, 0.3f);
        }
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(this.enemyType(), ANIM.Bestiary_w4_imp_blue, 1, 100, true, false, 2f, false);
    }

    private float _getMoveWait()
    {
        return SolterexCloud.instance.random.getRandomFloat(0.5f, 2f, string.Empty);
    }

    private void _setState(EnemyW4BlueImp.BLUEIMP_STATE pState)
    {
        // There is no same-state guard, so calling this with the current state reruns its entry
        // actions, such as starting another tween.
        switch (pState)
        {
            case EnemyW4BlueImp.BLUEIMP_STATE.HOVER:
                this._onDeaggro();
                this._targetable = false;
                this.animate("idle");
                this._moveWait = this._getMoveWait();
                // The new milling target is picked around the current position, so after a climb
                // the imp mills near where it swooped.
                this._pickMoveTarget();
                this._velocity.to(0f, 0f, 0f);
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.SWOOP:
                SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_EnemyBatsFlapping, 0.75f, true, false, false, 1f);
                this._velocity.to(0f, 0f, 0f);
                // The descent target is the centre of the 32-pixel tile under the imp, computed
                // once at entry: x = 100 gives floor(100 × 0.03125) = 3, then 3 × 32 + 16 = 112.
                // offsetY also goes to 0 over 0.3 to 0.5 seconds, then _onSwoopDownComplete runs.
                this._tween.tween(this, this._getSwoopTime(), new Dictionary<string, float>
                {
                    {
                        "offsetY",
                        0f
                    },
                    {
                        "x",
                        Mathf.FloorToInt(this._pos.x * 0.03125f) * 32 + 16
                    },
                    {
                        "y",
                        Mathf.FloorToInt(this._pos.y * 0.03125f) * 32 + 16
                    }
                }, true, EASE.EASE_OUT, 0f, string.Empty, 0f).onComplete(new Action(this._onSwoopDownComplete));
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.WAIT_SWOOP:
                // Each orbit rolls a radius of 90 to 140, a wait of 1.8 to 5.5 seconds before a
                // swoop may start, and a random starting angle.
                this._circleRad = SolterexCloud.instance.random.getRandomFloat(EnemyW4BlueImp._SWOOP_RANGE, 140f, string.Empty);
                this._moveWait = SolterexCloud.instance.random.getRandomFloat(1.8f, 5.5f, string.Empty);
                this._sin = SolterexCloud.instance.random.getRandomFloat(0f, 6.28318548f, string.Empty);
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.FIRE_SWOOP_IN:
                // Targetable from here until SWOOP_UP clears it.
                this._targetable = true;
                this._timerSwoop = this._SWOOP_FIRE_TIMER_IN;
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.FIRE_SWOOP_OUT:
                this._targetable = true;
                this._timerSwoop = this._SWOOP_FIRE_TIMER_OUT;
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.SWOOP_UP:
                this._targetable = false;
                // Climbs back to fly height over 0.3 to 0.5 seconds, untargetable, then
                // _onSwoopUpComplete returns it to HOVER.
                this._tween.tween(this, this._getSwoopTime(), new Dictionary<string, float>
                {
                    {
                        "offsetY",
                        this._FLY_HEIGHT
                    }
                }, true, EASE.EASE_OUT, 0f, string.Empty, 0f).onComplete(new Action(this._onSwoopUpComplete));
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.CLOSE_RANGE:
                // No entry actions; _updateEnemy retargets the player each frame.
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.FOLLOW:
                this._targetable = true;
                this._onAggro();
                this._activeOffscreen = true;
                this.animate("idle");
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.DEAD:
                this._onDeaggro();
                this._targetable = false;
                this.animate("dead");
                break;
        }
        this._state = pState;
    }

    private float _getSwoopTime()
    {
        return SolterexCloud.instance.random.getRandomFloat(0.3f, 0.5f, string.Empty);
    }

    private void _onSwoopDownComplete()
    {
        this._velocity.to(0f, 0f, 0f);
        this._swoopFireCount = 0f;
        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.FIRE_SWOOP_IN);
    }

    private void _onSwoopUpComplete()
    {
        this._velocity.to(0f, 0f, 0f);
        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.HOVER);
    }

    public override bool hasShadow
    {
        get
        {
            return true;
        }
    }

    protected override bool _allowFlee()
    {
        return false;
    }

    protected override int _collisionWidth()
    {
        return 12;
    }

    protected override float _getInitialHealth()
    {
        return 4f;
    }

    protected override float _desecrationHealthMultiplier
    {
        get
        {
            return 1f;
        }
    }

    protected override COLLISION[] _collisionArray()
    {
        // Milling, closing and circling use the empty collision set; every other state uses the
        // float set, which the pre-swoop path check also uses.
        switch (this._state)
        {
            case EnemyW4BlueImp.BLUEIMP_STATE.HOVER:
            case EnemyW4BlueImp.BLUEIMP_STATE.CLOSE_RANGE:
            case EnemyW4BlueImp.BLUEIMP_STATE.WAIT_SWOOP:
                return TileEntity._COLLISION_NONE;
        }
        return TileEntity._COLLISION_FLOAT;
    }

    protected override bool _allowRes()
    {
        return false;
    }

    private void _pickMoveTarget()
    {
        // Picks a point up to 100 units away on each axis, clamped to the map's pixel bounds.
        this._moveTarget.to(Mathf.Clamp(this._pos.x + SolterexCloud.instance.random.getRandomFloat(-EnemyW4BlueImp._MOVE_RANGE, EnemyW4BlueImp._MOVE_RANGE, string.Empty), 0f, this._collisionMap.pixelWidth), Mathf.Clamp(this._pos.y + SolterexCloud.instance.random.getRandomFloat(-EnemyW4BlueImp._MOVE_RANGE, EnemyW4BlueImp._MOVE_RANGE, string.Empty), 0f, this._collisionMap.pixelHeight), 0f);
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);
        switch (this._state)
        {
            case EnemyW4BlueImp.BLUEIMP_STATE.HOVER:
                // Player proximity wins over milling. Otherwise the imp moves toward its target
                // until within one frame's milling step (60 × dt), then stops and waits.
                if (this._quickIsPlayerInRange(EnemyW4BlueImp._INTEREST_RANGE))
                {
                    this._setState(EnemyW4BlueImp.BLUEIMP_STATE.CLOSE_RANGE);
                }
                else if (!this._quickIsPointInRange(this._moveTarget, EnemyW4BlueImp._MOVEMENT_MILLING * dt))
                {
                    this._dumbTrackPoint(dt, this._moveTarget, EnemyW4BlueImp._MOVEMENT_MILLING, 0f);
                }
                else
                {
                    // The wait counts down only while parked at the target; when it expires, a new
                    // target and wait are rolled.
                    this._moveWait -= dt;
                    if (this._moveWait < 0f)
                    {
                        this._pickMoveTarget();
                        this._moveWait = this._getMoveWait();
                    }
                    this._velocity.to(0f, 0f, 0f);
                }
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.CLOSE_RANGE:
                // Chases the player's live position at 120 until within 90, the swoop range, then
                // starts circling.
                this._moveTarget.toPoint(this._player.pos);
                if (this._quickIsPointInRange(this._moveTarget, EnemyW4BlueImp._SWOOP_RANGE))
                {
                    this._setState(EnemyW4BlueImp.BLUEIMP_STATE.WAIT_SWOOP);
                }
                else
                {
                    this._dumbTrackPoint(dt, this._moveTarget, EnemyW4BlueImp._MOVEMENT_CLOSING, 0f);
                }
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.WAIT_SWOOP:
                // 3 radians per second makes one lap take about 2.1 seconds; the orbit point is
                // rebuilt around the player's current position each frame.
                this._sin = (this._sin + dt * 3f) % 6.28318548f;
                this._moveTarget.to(this._player.pos.x + Mathf.Cos(this._sin) * this._circleRad, this._player.pos.y + Mathf.Sin(this._sin) * this._circleRad, 0f);
                // Within one frame's step at 150, the imp snaps onto the orbit point and stops;
                // otherwise it tracks toward it.
                if (this._quickIsPointInRange(this._moveTarget, EnemyW4BlueImp._MOVEMENT_TRACK * dt))
                {
                    this._pos.toPoint(this._moveTarget);
                    this._velocity.to(0f, 0f, 0f);
                }
                else
                {
                    this._dumbTrackPoint(dt, this._moveTarget, EnemyW4BlueImp._MOVEMENT_TRACK, 0f);
                }
                this._moveWait -= dt;
                // A swoop needs the wait expired, no collision at the imp's point and
                // findPathToTarget from here to the player returning more than -1; otherwise it
                // keeps circling and checks again next frame.
                if (this._moveWait < 0f && this._collisionMap.getCollisionAtWorldPoint(this._pos) == COLLISION.NONE && this._collisionMap.findPathToTarget(this._pos, this._player.pos, null, TileEntity._COLLISION_FLOAT) > -1)
                {
                    this._setState(EnemyW4BlueImp.BLUEIMP_STATE.SWOOP);
                }
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.SWOOP:
                this._facePlayer = true;
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.SWOOP_UP:
                this._facePlayer = true;
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.FIRE_SWOOP_IN:
                this._facePlayer = true;
                this._timerSwoop -= dt;
                if (this._timerSwoop < 0f)
                {
                    this._fireAllComponentAttacks();
                    this._swoopFireCount += 1f;
                    // Below desecration 2 one volley ends the firing; at 2 or more, a second
                    // volley follows after another _SWOOP_FIRE_TIMER_IN.
                    if (this._swoopFireCount >= 2f || ConstantsPlayer.instance.gameData.desecration < 2)
                    {
                        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.FIRE_SWOOP_OUT);
                    }
                    else
                    {
                        this._timerSwoop = this._SWOOP_FIRE_TIMER_IN;
                    }
                }
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.FIRE_SWOOP_OUT:
                this._facePlayer = true;
                this._timerSwoop -= dt;
                if (this._timerSwoop < 0f)
                {
                    this._setState(EnemyW4BlueImp.BLUEIMP_STATE.SWOOP_UP);
                }
                break;
            case EnemyW4BlueImp.BLUEIMP_STATE.FOLLOW:
                // FOLLOW is entered only through _onFlee; it trails the player at 60 and calls
                // _doAttack on every update while within 10 units.
                this._dumbTrackPlayer(dt, EnemyW4BlueImp._MOVEMENT_MILLING, 0f);
                this._facePlayer = true;
                if (this._quickIsPlayerInRange(EnemyW4BlueImp._ATTACK_RANGE))
                {
                    this._doAttack();
                }
                break;
            default:
                break;
        }
    }

    private void _doAttack()
    {
        this._dealDamageToPlayer(1f, float.NegativeInfinity);
    }

    protected override void _onFlee()
    {
        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.FOLLOW);
        base._onFlee();
    }

    protected override void _onDeath()
    {
        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.DEAD);
        // Above desecration 1, the imp releases a ring of 12 short green bullets from its position
        // as it dies.
        if (ConstantsPlayer.instance.gameData.desecration > 1)
        {
            // A unit vector along +x, rotated to each bullet's angle so its angle can be read back
            // as the firing direction.
            this._workPoint.to(1f, 0f, 0f);
            int bulletCount = 12;
            for (int i = 0; i < bulletCount; i++)
            {
                // 360/bulletCount is integer division, giving 30. The bullets are spaced 30° apart around
                // a full circle.
                this._workPoint.rotateTo(i * (float)(360 / bulletCount));
                this._fireBulletAngle(ConstantsBullet.enemyGreenShort, this._workPoint.angle, this._pos.x, this._pos.y, TARGET_TYPE.PLAYER, 1f, -1f, null);
            }
        }
        base._onDeath();
    }

    protected override void _onRes()
    {
        // Resurrection starts with the climb to fly height, which leads back to HOVER.
        this._setState(EnemyW4BlueImp.BLUEIMP_STATE.SWOOP_UP);
        base._onRes();
    }

    protected override void _onAnimationEvent()
    {
        // While DEAD, removal waits for an animation event rather than happening on entering the
        // state.
        if (this._state == EnemyW4BlueImp.BLUEIMP_STATE.DEAD)
        {
            this.doDelete = true;
        }
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        // Each volley of the constructor's spread attack is one shot of three bullets.
        this._modsAttack.shotsPerVolley = 1;
        this._modsAttack.bulletsPerShot = 3;
        this._modsAttack.magnitude = 1;
    }
}
