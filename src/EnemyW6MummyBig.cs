/// <summary>
/// The big mummy has no idle state. It is FOLLOWING from spawn and chases without any vision range
/// or line-of-sight check.
/// </summary>
public class EnemyW6MummyBig : EnemyBase
{
    protected enum MUMMY_STATE
    {
        FOLLOWING,
        DEAD
    }

    //move speed of the mummy
    private const float _MOVE_SPEED = 20F;

    /// <summary>
    /// Seconds between strikes while the player stays in range.
    /// </summary>
    private const float _ATTACK_RESET = 1; //1f attack speed

    //current state info
    protected MUMMY_STATE _state;

    //attack timer
    private float _attackTimer;

    public EnemyW6MummyBig(float pX, float pY):base(pX,pY){

        //pick random facing (left or right)
        _pickRandomFacing();

        //initialize the state of the enemy to following
        _doSetState(MUMMY_STATE.FOLLOWING);
        _state = MUMMY_STATE.FOLLOWING;

        //start with the idle animation
        animate("idle");        

        // Starting at zero makes the first strike land on the first tick the player is in range.
        _attackTimer = 0f;
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_MUMMY_BIG;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_mummy_big, 1, 50, true, false, 2);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {  
        //load the image
        base._buildAsset(ASSET.EnemyWorld6MummyBig, pId, SPRITE.NONE);
    }

    /// <summary>
    /// A repeat of the current state is ignored, so _onAggro and the animation are not restarted.
    /// The new state's effects run before _state is updated, so _doSetState still sees the old
    /// state in _state.
    /// </summary>
    protected void _setState(MUMMY_STATE pState)
    {
        //no change occurs
        if(_state == pState){
            return;
        }

        _doSetState(pState);

        //commit the state only after doing specific state shenanigans
        _state = pState;
    }


    protected virtual void _doSetState(MUMMY_STATE pState)
    {
        switch (pState)
        {
            case MUMMY_STATE.FOLLOWING:
                //keep enemy active while offscreen
                _activeOffscreen = true;

                //makes enemy aggro
                _onAggro();

                //animate using animation name
                animate("idle");
                break;      

            case MUMMY_STATE.DEAD:
                //no longer targetable
                _targetable = false;

                //makes enemy deaggro
                _onDeaggro();

                //animate using animation name
                animate("die");
                break;
        }
    }

    protected override int _collisionWidth()
    {
        return 10;
    }

    protected virtual float _getAttackRange()
    {
        return 24F;
    }

    protected override float _getInitialHealth()
    {
        return 15F;
    }

    protected virtual float _VISION_RANGE
    {
        get { return 200F;}
    }


    /**
    * Run any logic for this tick
    */
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        switch (_state)
        {
//-----------------------------------------------------------------------------------------------------
            case MUMMY_STATE.FOLLOWING:

            //player enters within the attack range of the enemy
                if (_quickIsPlayerInRange(_getAttackRange()))
                {
                    //modify attack cooldown
                    _attackTimer -= dt;

                    //strike once the cooldown runs out
                    if (_attackTimer <= 0)
                    {
                        // The reset is applied before damage, and any overshoot below zero is
                        // dropped, so strikes are at least 1 s apart.
                        _attackTimer = _ATTACK_RESET;

                        //player entered damage range
                        _dealDamageToPlayer(1, float.NegativeInfinity);
                    }
                }
                else
                //walk player if not in attack range
                {
                    _smartTrackPlayer(dt, _MOVE_SPEED);
                }
                break;
        }
    }

    protected virtual void _onBeginAttack()
    {
        _dealDamageToPlayer(1, float.NegativeInfinity);
    }

    /**
     * Flee back to the spawn location
     */
    override protected void _onFlee()
    {
        _setState(MUMMY_STATE.FOLLOWING);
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
        // Leaving DEAD is a real state change, so FOLLOWING's entry effects (aggro, offscreen
        // activity, idle animation) run again.
        _setState(MUMMY_STATE.FOLLOWING);
        base._onRes();
    }
}
