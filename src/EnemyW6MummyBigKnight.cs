//-----------------------------------------------------------------------

public class EnemyW6MummyBigKnight : EnemyBase
{
    protected enum MUMMY_STATE
    {
        FOLLOWING,
        DEAD
    }

    //move speed of the mummy
    private const float _MOVE_SPEED = 15F;

    //time between bullet volleys
    private const float _ATTACK_RESET = 2F;


    //current state
    protected MUMMY_STATE _state;

    //attack reset
    protected float _attackReset;
    
    /// <summary>
    /// Starting _attackReset at -1 makes the first ring fire on the first FOLLOWING tick.
    /// </summary>
    public EnemyW6MummyBigKnight(float pX, float pY):base(pX,pY){

        //pick random facing (left or right)
        _pickRandomFacing();

        //cooldown for first attack
        _attackReset = -1F;

        //initialize the state of the enemy to following
        _setState(MUMMY_STATE.FOLLOWING);

        //start with the idle animation
        animate("idle");

        //phase 1: circle attack with 5 bullets, 2 shots per volley
        ModsAttackInfo lFireInfo = new ModsAttackInfo(1, 1F, 1F, 0, 1, 1F, 1F, 1F, false);
        lFireInfo.bulletsPerShot = 5;
        lFireInfo.shotsPerVolley = 2;
        // This phase component is separate from the eight-bullet ring fired in _updateState; both
        // use enemyFireCrash.
        addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
        new ComponentAttackInfo[] { new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, lFireInfo, ConstantsBullet.enemyFireCrash) });
    }

    //-----------------------------------------------------------------------

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_MUMMY_BIG_KNIGHT;
    }

    //-----------------------------------------------------------------------

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_mummy_big_knight, 1, 20, true, false, 2);
    }

    //-----------------------------------------------------------------------

    /// <summary>
    /// builds the sprite for the enemy
    /// </summary>
    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        //load the image
        base._buildAsset(ASSET.EnemyWorld6MummyBigKnight, pId, SPRITE.NONE);
    }

    /// <summary>
    /// There is no repeat guard, so _onFlee and _onRes rerun _onAggro and restart the idle
    /// animation even when the knight is already following.
    /// </summary>
    protected void _setState(MUMMY_STATE pState)
    {
        _state = pState;

        switch (_state)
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

    protected override float _getInitialHealth()
    {
        return 20F;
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
            // There is no range check. The knight keeps walking toward the player and fires a ring
            // every 2 s for as long as it is FOLLOWING, at any distance.
            case MUMMY_STATE.FOLLOWING:

                //follow the player
                _smartTrackPlayer(dt, _MOVE_SPEED);

                //modify attack cooldown
                _attackReset -= dt;

                //fire bullets once the cooldown runs out
                if (_attackReset < 0)
                {
                    // The reset is applied before firing and the overshoot below zero is dropped,
                    // so volleys are at least 2 s apart.
                    _attackReset = _ATTACK_RESET;

                    //fire bullets in a circle of 8 bullets 45 degrees apart
                    float lSpreadAngle = 360 / (float)8;
                    float lAngleTarget = 0;

                    // The angle is increased before each shot, so the bullets go out at 45, 90,
                    // ..., 315 and 360 degrees, and the last one points the same way as 0.
                    for (int ctr = 0; ctr < 8; ctr++)
                    {
                        lAngleTarget += lSpreadAngle;

                        _fireBulletAngle(ConstantsBullet.enemyFireCrash, lAngleTarget);
                    }
                }
                break;
        }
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
        _setState(MUMMY_STATE.FOLLOWING);
        base._onRes();
    }
}
