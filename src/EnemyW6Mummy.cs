//-----------------------------------------------------------------------

public class EnemyW6Mummy : EnemyBase
{
    /// <summary>
    /// States of the mummy; _setState applies each state's entry effects and _updateState moves
    /// between them every tick.
    /// </summary>
    protected enum MUMMY_STATE
    {
        IDLE,
        FOLLOWING,
        HIT,
        DEAD,
        ATTACK
    }

    //-----------------------------------------------------------------------

    //move speed of the mummy
    const float _MOVE_SPEED = 25F;

    protected MUMMY_STATE _state;

    //attack reset timer
    protected float _attackReset;

    //-----------------------------------------------------------------------

    public EnemyW6Mummy(float pX, float pY):base(pX,pY){

        //pick random facing (left or right)
        _pickRandomFacing();

        //this is the cooldown for attacking
        _attackReset = -1F;

        //initialize the state of the enemy to idle
        _setState(MUMMY_STATE.IDLE);

        //start with the idle animation
        animate("idle");
    }

    //-----------------------------------------------------------------------

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_MUMMY;
    }

    //-----------------------------------------------------------------------

    /// <summary>
    /// builds the sprite for the enemy
    /// </summary>
    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        //load the image
        base._buildAsset(ASSET.EnemyWorld6Mummy, pId, SPRITE.NONE);
    }

    //-----------------------------------------------------------------------

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_mummy, 1, 1000, false, false, 2F);
    }

    /// <summary>
    /// There is no guard against re-entering the current state, so every call reruns the entry
    /// effects. Each entry into ATTACK therefore deals one hit.
    /// </summary>
    protected void _setState(MUMMY_STATE pState)
    {
        _state = pState;

        switch (_state)
        {
            case MUMMY_STATE.IDLE:
                //make enemy targetable
                _targetable = true;

                //makes enemy deaggro
                _onDeaggro();

                //animate using animation name
                animate("idle");

                //no movement
                _velocity.to(0, 0, 0);
                break;
            case MUMMY_STATE.FOLLOWING:
                //keep enemy active while offscreen
                _activeOffscreen = true;

                //makes enemy aggro
                _onAggro();

                //animate using animation name
                animate("idle");
                break;
            // HIT only stops movement and leaves the animation as it is. The mummy leaves HIT
            // through _onHitComplete, not through _updateState.
            case MUMMY_STATE.HIT:
                //no movement
                _velocity.to(0, 0, 0);
                break;
            case MUMMY_STATE.DEAD:
                //no longer targetable
                _targetable = false;

                //makes enemy deaggro
                _onDeaggro();

                //animate using animation name
                animate("dead");
                break;
            // Entering ATTACK strikes at once, then waits _getAttackReset() seconds (0.5 by
            // default) before returning to FOLLOWING. A player who stays within 24 units is hit
            // about every 0.5 s plus a tick.
            case MUMMY_STATE.ATTACK:
                //attack begins here
                _onBeginAttack();

                //reset attack
                _attackReset = _getAttackReset();

                //animate using animation name
                animate("idle");

                //no movement
                _velocity.to(0, 0, 0);
                break;
        }
    }

    protected override int _collisionWidth()
    {
        return 10;
    }

    protected virtual ASSET _baseSkeleton()
    {
        return ASSET.EnemyWorld1Skeleton;
    }

    /// <summary>
    /// These virtual hooks let a subclass change cooldown, range, damage, vision and hit reaction
    /// without touching the state machine.
    /// </summary>
    protected virtual float _getAttackReset()
    {
        return 0.5F;
    }

    protected virtual float _getAttackRange()
    {
        return 24F;
    }

    protected virtual int _getAttackDamage()
    {
        return 1;
    }

    protected override float _getInitialHealth()
    {
        return 6F;
    }

    protected virtual float _VISION_RANGE
    {
        get { return 200F; }
    }


    protected virtual bool _doHitInterrupt()
    {
        return true;
    }

    /**
    * Run any logic for this tick
    */
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        _updateState(dt);
    }

    protected virtual void _updateState(float dt)
    {
        switch (_state)
        {
            // Aggro needs both the vision range and a tiled line of sight, so a player behind
            // walls within 200 units does not wake the mummy.
            case MUMMY_STATE.IDLE:
                //player enters within the range to aggro the enemy
                if (_quickIsPlayerInRange(_VISION_RANGE)
                    && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
                {
                    //enemy will enter the following state if well in aggro range
                    _setState(MUMMY_STATE.FOLLOWING);
                }
                break;
            // Once aggroed there is no line-of-sight check. The range test runs before moving, so
            // the mummy stops walking as soon as the player is within attack range.
            case MUMMY_STATE.FOLLOWING:
                //player enters within the attack range of the enemy
                if (_quickIsPlayerInRange(_getAttackRange()))
                {
                    //player entered damage range
                    _setState(MUMMY_STATE.ATTACK);
                }
                else
                //walk player if not in attack range
                {
                    _dumbTrackPlayer(dt, _MOVE_SPEED);
                }
                break;
            // The cooldown is set only on entering ATTACK, and the test is strictly below zero, so
            // the state always lasts slightly longer than the reset.
            case MUMMY_STATE.ATTACK:
                //face the player while attacking
                _facePlayer = true;

                //modify attack cooldown
                _attackReset -= dt;

                //once the cooldown runs out, go back to following
                if (_attackReset < 0)
                {
                    //return back into following state
                    _setState(MUMMY_STATE.FOLLOWING);
                }

                break;
        }
    }

    protected virtual void _onBeginAttack()
    {
        _dealDamageToPlayer(_getAttackDamage(), float.NegativeInfinity);
    }

    /**
     * Flee back to the spawn location
     */
    override protected void _onFlee()
    {
        _setState(MUMMY_STATE.IDLE);
        base._onFlee();
    }

    /**
     * Time to die!
     */
    override protected void _onDeath()
    {
        _setState(MUMMY_STATE.DEAD);
        base._onDeath();
    }

    /**
     * Revival logic
     */
    override protected void _onRes()
    {
        // Revival goes back to IDLE, so the mummy has to see the player again before it chases.
        _setState(MUMMY_STATE.IDLE);
        base._onRes();
    }

    /**
     * React to getting hit
     */
    override protected void _onHit()
    {
        // If _doHitInterrupt returns false the current state is kept here. _onHitComplete still
        // switches to FOLLOWING afterwards.
        if (_doHitInterrupt()) 
        {
            _setState(MUMMY_STATE.HIT);
        }

        base._onHit();
    }

    /**
     * Called after onhit logic if the enemy is not immune from the damage
     */
    protected override void _onHitComplete()
    {
        // Every state except DEAD goes to FOLLOWING, IDLE included, so a hit aggroes the mummy
        // even without line of sight.
        switch (_state)
        {
            case MUMMY_STATE.DEAD:
                break;
            default:
                _setState(MUMMY_STATE.FOLLOWING);
                break;
        }
    }
}
