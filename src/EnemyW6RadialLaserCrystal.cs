/// <summary>
/// Runs a short-lived laser turret that stays invisible until the player is within _ATTACK_RANGE
/// and in tiled line of sight, then warps in, sweeps two opposed lasers around itself, warps out
/// and deletes itself. _updateEnemy drives the timed steps (IN ends by _timerDelay, IDLE by
/// _lifespan), _onAnimationEvent finishes the warp-out, and _setState applies each state's side
/// effects once per change. The first laser uses the base class helpers, while the second is held
/// here in _laser2, so every path that stops firing calls both _endLaser and _endLaser2. Each tick
/// both beams are aimed from the one shared angle _laserAngle1.
/// </summary>
public class EnemyW6RadialLaserCrystal : EnemyBase
{
    //Enemy states
    private enum AMBUSH_STATE
    {
        /// <summary>
        /// Normal order is HIDDEN, IN, IDLE, OUT, DEAD; _onDeath jumps straight to DEAD, and
        /// _onFlee and _onRes jump to IDLE.
        /// </summary>
        HIDDEN,
        IN,
        IDLE,
        OUT,
        DEAD
    }

    //distance required for enemy to attack
    private const float _ATTACK_RANGE = 95435F;

    private const float _JUMP_HEIGHT = 40F;

    private const float _JUMP_TIME = 1F;

    /// <summary>
    /// X seeds both laser offsets before rotation; Y is added after rotation in
    /// _refreshLaserAngles, so it shifts both origins by the same amount.
    /// </summary>
    private const float _LASER_OFFSET_X = 15F;
    private const float _LASER_OFFSET_Y = -10F;

    //Current state
    private AMBUSH_STATE _state;

    //Height change tracker
    private float _sin;

    //A second laser
    private Laser _laser2;
    /// <summary>
    /// Angle of the first beam; the second beam always uses this value plus 180.
    /// </summary>
    private float _laserAngle1;
    private WMPoint _laser1Offset;
    private WMPoint _laser2Offset;
    /// <summary>
    /// Either 1 or -1, chosen once in the constructor, so the sweep direction stays fixed for this
    /// enemy's whole life.
    /// </summary>
    private float _laserRotationDir;

    //timer for the enmy lifespan
    private float _lifespan;

    //temporary timer for intro warping intro
    private float _timerDelay;

    public EnemyW6RadialLaserCrystal(float pX, float pY) : base(pX, pY)
    {
        _targetable = false;
        _facePlayer = true;
        _activeOffscreen = true;

        _timerDelay = 0;

        _laserAngle1 = 0;
        _laser1Offset = new WMPoint(0, 0);
        _laser2Offset = new WMPoint(0, 0);
        // If the random draw returns 1 the sweep runs with -1, otherwise with +1.
        _laserRotationDir = SolterexCloud.instance.random.getRandomInt(0, 1) == 1 ? -1 : 1;

        // Read once here and counted down only in IDLE, so time spent hidden or warping in does
        // not shorten the sweep.
        _lifespan = _LIFESPAN;

        // Start from a state other than HIDDEN so the first _setState runs its effects.
        _state = AMBUSH_STATE.DEAD;
        _setState(AMBUSH_STATE.HIDDEN);
    }

    //-----------------------------------------------------------------------

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_RADIAL_LASER_CRYSTAL;
    }

    //-----------------------------------------------------------------------

    public override BestiaryData bestiaryData()
    {
        return null;
    }

    /// <summary>
    /// builds the sprite for the enemy
    /// </summary>
    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyW6ModronTurret, pId, SPRITE.NONE);
    }

    //----------------------------------------------------

    /// <summary>
    /// tether range
    /// </summary>
    protected override float _tetherRange
    {
        get { return 0; }
    }

    //rate of rotation
    protected float _LASER_ROTATION_RATE
    {
        get { return 48; }
    }

    //life span of the enemy
    protected float _LIFESPAN
    {
        get { return 5; }
    }

    //-----------------------------------------------------
    private void _setState(AMBUSH_STATE pState)
    {
        // Repeat calls for the current state return early, so effects such as firing the lasers
        // run only on a real change; _state is written only after the switch.
        if (_state == pState)
        {
            return;
        }

        switch (pState)
        {
            case AMBUSH_STATE.HIDDEN:
                _onDeaggro();

                //not targetable
                _targetable = false;

                //stay active while offscreen
                _activeOffscreen = true;

                visible = false;
                break;

            case AMBUSH_STATE.IN:
                offsetY = 0;
                _updateFacing();
                animate(ANIM.EnemyW6ModronTurret_warp_in);

                // Two seconds, counted down in _updateEnemy, before the beams start; the warp-in
                // animation can switch to the idle loop sooner through _onAnimationEvent.
                _timerDelay = 2F;
                _velocity.to(0, 0, 0);

                visible = true;
                break;

            case AMBUSH_STATE.IDLE:

                _onDeaggro();
                _updateFacing();
                // Both offsets restart from the same point each time IDLE is entered;
                // _refreshLaserAngles then turns them 180 apart.
                _laser1Offset = new WMPoint(_LASER_OFFSET_X, 0);
                _laser2Offset = new WMPoint(_LASER_OFFSET_X, 0);
                // Starting 90 past the player's angle means neither beam begins aimed at the
                // player; for example, a player at 30 gives 120 for the first beam and 300 for the
                // second.
                _laserAngle1 = _calcPlayerAngle() + 90;

                // The beams are aimed straight away by _refreshLaserAngles; _fireLaser2 spawns a
                // beam only when _laser2 is null.
                _fireLaser(null, TARGET_TYPE.PLAYER, 0, 0, ConstantsBullet.enemyLaserInstantLarge, -1, 0);
                _fireLaser2(null, TARGET_TYPE.PLAYER, 0, 0, ConstantsBullet.enemyLaserInstantLarge, -1, 0);
                _refreshLaserAngles();

                animate(ANIM.EnemyW6ModronTurret_attack);

                _velocity.to(0, 0, 0);

                visible = true;
                break;

            case AMBUSH_STATE.OUT:
                offsetY = 0;
                // Both beams end before the warp-out animation plays; that animation's event then
                // moves the crystal to DEAD.
                _endLaser();
                _endLaser2();
                animate(ANIM.EnemyW6ModronTurret_warp_out);

                _velocity.to(0, 0, 0);
                break;

            case AMBUSH_STATE.DEAD:
                _onDeaggro();

                //hide the enemy
                offsetY = 0;
                _endLaser();
                _endLaser2();
                // Together with doDelete, this marks the crystal for removal; DEAD is also reached
                // directly from _onDeath.
                _activeOffscreen = false;
                _targetable = false;
                visible = false;
                doDelete = true;
                break;

        }

        _state = pState;
    }

    //-----------------------------------------------------
    protected override int _collisionWidth()
    {
        return 8;
    }

    protected override float _getInitialHealth()
    {
        return 10;
    }

    protected override bool _faceMovement()
    {
        return false;
    }

    //-----------------------------------------------------

    protected override bool _allowElite
    {
        get { return false; }
    }

    //can't res
    protected override bool _allowRes()
    {
        return false;
    }

    //can't flee
    protected override bool _allowFlee()
    {
        return false;
    }

    //enabled shadow
    public override bool hasShadow
    {
        get { return true; }
    }

    /**
   * Clean up the second laser
   */
    public override void dispose()
    {
        // _laser2 is held only by this class, so it is ended here after the base cleanup.
        base.dispose();

        _endLaser2();
    }


    /**
     * Run any logic for this tick
     */
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        switch (_state)
        {
            case AMBUSH_STATE.HIDDEN:
                // _ATTACK_RANGE is only the trigger distance for the warp-in; line of sight from
                // the crystal's position to the player is also required.
                if (_quickIsPlayerInRange(_ATTACK_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
                {
                    _setState(AMBUSH_STATE.IN);
                }
                break;
            case AMBUSH_STATE.IN:
                _timerDelay -= dt;

                //once the warp in delay is done, open fire
                if (_timerDelay < 0)
                {
                    _setState(AMBUSH_STATE.IDLE);
                }
                break;
            case AMBUSH_STATE.IDLE:

                //rotate
                _laserAngle1 += _LASER_ROTATION_RATE * dt * _laserRotationDir;
                // The angle changes by rate times dt times direction; a 0.5 second tick with
                // direction -1 lowers it by 24, and over the whole 5 second lifespan the beams
                // turn 240 in total.
                _refreshLaserAngles();

                //when lifespan goes out, the minion will leave
                _lifespan -= dt;

                // Reaching zero moves to OUT, which ends the beams; the warp-out animation event
                // then removes the crystal.
                if (_lifespan <= 0)
                {
                    _setState(AMBUSH_STATE.OUT);
                }
                break;
        }
    }

    /**
     * Fire a new laser at target and continuously track it's position
     */
    protected float _fireLaser2(TileEntity pTarget, TARGET_TYPE pTargetTypes, float pOffsetX, float pOffsetY, LaserProp pProp, float pDamageOverride = -1, float pDamageMod = 1)
    {
        // An existing beam is reused, so calling again while a beam is live does not spawn a
        // second one.
        if (_laser2 == null)
        {
            _laser2 = _fireCustomLaser2(pTarget, pTargetTypes, pProp, pDamageOverride);
        }

        // With a null target, _setLaser2Target returns 0 without changing the beam, so the beam's
        // aim comes from _setLaser2Angle.
        _setLaser2Target(null, pOffsetX, pOffsetY);

        return _laser2.angle;
    }

    protected Laser _fireCustomLaser2(TileEntity pTarget, TARGET_TYPE pTargetTypes, LaserProp pProp, float pDamageOverride = -1, float pDamageMod = 1)
    {
        return ConstantsEvent.instance.spawnLaser(this, pTarget, pTargetTypes, pDamageOverride, pDamageMod, pProp);
    }
    /**
     * Set the target of the persistent laser
     */
    protected float _setLaser2Target(TileEntity pTarget, float pOffsetX, float pOffsetY)
    {
        // Needs both a live beam and a target; otherwise the beam is left unchanged and 0 is
        // returned.
        if (_laser2 == null || pTarget == null)
        {
            return 0F;
        }

        _laser2.setOffset(pOffsetX, pOffsetY);
        _laser2.setTarget(pTarget);

        return _laser2.angle;
    }

    protected float _setLaser2Angle(WMPoint pTarget, float pOffsetX, float pOffsetY, float pAngle = -1)
    {
        // Returns 0 when no beam exists, such as before IDLE or after OUT, so _refreshLaserAngles
        // leaves a missing beam alone.
        if (_laser2 == null)
        {
            return 0F;
        }

        _laser2.setOffset(pOffsetX, pOffsetY);
        _laser2.setAngle(pTarget, pAngle);

        return _laser2.angle;
    }

    /**
     * Call to destroy the laser
     */
    protected void _endLaser2()
    {
        if (_laser2 == null)
        {
            return;
        }

        // Marks the beam for deletion and drops the reference, so the next _fireLaser2 spawns a
        // new beam and a second call here returns early.
        _laser2.doDelete = true;
        _laser2 = null;
    }

    private void _refreshLaserAngles()
    {
        // Both offsets turn from the same base angle, so the two origins and the two beam angles
        // always stay 180 apart.
        _laser1Offset.rotateTo(_laserAngle1);
        _laser2Offset.rotateTo(_laserAngle1 + 180);

        // The unrotated Y offset is added after rotation, so both origins shift by the same
        // amount.
        _setLaserAngle(null, _laser1Offset.x, _laser1Offset.y + _LASER_OFFSET_Y, _laserAngle1);
        _setLaser2Angle(null, _laser2Offset.x, _laser2Offset.y + _LASER_OFFSET_Y, _laserAngle1 + 180);
    }
    //------------------------------------------------------
    private void _runAttack(float dt)
    {

    }

    /**
     * Flee back to the spawn location
     */
    override protected void _onFlee()
    {
        // Entering IDLE from another state fires the beams again and re-aims them 90 past the
        // player.
        _setState(AMBUSH_STATE.IDLE);
        base._onFlee();
    }

    /**
     * Time to die!
     */
    override protected void _onDeath()
    {
        // DEAD ends both beams and marks the crystal for deletion before the base death handling
        // runs.
        _setState(AMBUSH_STATE.DEAD);
        base._onDeath();
    }

    /**
     * Revival logic
     */
    override protected void _onRes()
    {
        _setState(AMBUSH_STATE.IDLE);
        base._onRes();
    }

    protected override void _onAnimationEvent()
    {
        switch (_state)
        {
            // The warp-in event only switches to the idle loop; leaving IN still waits on
            // _timerDelay.
            case AMBUSH_STATE.IN:
                animate(ANIM.EnemyW6ModronTurret_idle);
                break;

            case AMBUSH_STATE.OUT:
                // The warp-out event completes the exit by entering DEAD.
                _setState(AMBUSH_STATE.DEAD);
                break;
        }
    }

}
