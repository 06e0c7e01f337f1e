//-----------------------------------------------------------------------

public class EnemyW6SkeletonConehead : EnemyBase
{
    /// <summary>
    /// IDLE waits for the player, FOLLOW closes in, ATTACK fires a set number of volleys, and DEAD
    /// is left only through _onRes.
    /// </summary>
    protected enum _SKELETON_CONEHEAD
    {
        IDLE,
        FOLLOW,
        ATTACK,
        DEAD
    }

    protected const float _AGGRO_RANGE = 250f;

    protected const float _ATTACK_RANGE = 150f;

    //speed of the enemy
    protected const float _MOVE_SPEED = 50F;

    /// <summary>
    /// Gap between the four-bullet ring volleys.
    /// </summary>
    protected const float _ATTACK_RESET = 0.65F;

    /// <summary>
    /// Gap between the bursts of two random-direction bullets, which run alongside the ring
    /// volleys.
    /// </summary>
    protected const float _ATTACK_RESET_2 = 0.15F;

    /// <summary>
    /// Bullets per ring, each 90 apart, giving angles 0, 90, 180 and 270.
    /// </summary>
    protected const float _NUM_BULLETS = 4F;

    /// <summary>
    /// Number of ring volleys per ATTACK visit, loaded into _attackCount.
    /// </summary>
    protected const int _BULLET_COUNT = 6;

    protected _SKELETON_CONEHEAD _state;

    //attack timer before going back to follow state
    protected float _attackTimer;

    /// <summary>
    /// Timer for the random-direction bursts, reloaded to _ATTACK_RESET_2 each time ATTACK is
    /// entered.
    /// </summary>
    protected float _attackTimer2;

    /// <summary>
    /// Ring volleys left in the current ATTACK visit.
    /// </summary>
    protected int _attackCount;

    public EnemyW6SkeletonConehead(float pX, float pY):base(pX,pY){

        _pickRandomFacing();

        // Starting below zero makes the first ring fire on the first ATTACK tick.
        _attackTimer = -1F;

        _attackTimer2 = -1F;

        _setState(_SKELETON_CONEHEAD.IDLE);
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_SKELETON_CONEHEAD;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_skeleton_conehead, 1, 100, true, false, 2);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld6SkeletonConehead, string.Empty, SPRITE.NONE);
    }

    //-----------------------------------------------------------------------

    protected override float _getInitialHealth()
    {
        return 5F;
    }

    protected override float _desecrationHealthMultiplier
    {
        get { return 3F; }
    }

    //-----------------------------------------------------------------------

    protected virtual void _setState(_SKELETON_CONEHEAD pState)
    {
        // FOLLOW sets no animation, so the current one keeps playing; with no same-state check,
        // repeated calls reload ATTACK's counters.
        _state = pState;

        switch (_state)
        {
            case _SKELETON_CONEHEAD.IDLE:
                _onDeaggro();
                _targetable = true;
                animate(ANIM.EnemyWorld6SkeletonConehead_idle);
                break;
            case _SKELETON_CONEHEAD.FOLLOW:
                _onAggro();
                break;
            case _SKELETON_CONEHEAD.ATTACK:
                _velocity.to(0, 0, 0);
                // _attackTimer is left unchanged here, so the wait before the first ring depends
                // on how the last visit ended.
                _attackCount = _BULLET_COUNT;
                _attackTimer2 = _ATTACK_RESET_2;
                break;
            case _SKELETON_CONEHEAD.DEAD:
                animate(ANIM.EnemyWorld6SkeletonConehead_dead);

                _targetable = false;
                break;
        }
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        switch (_state)
        {
            case _SKELETON_CONEHEAD.IDLE:
                // Aggro depends only on range; there is no line-of-sight check.
                if(_quickIsPlayerInRange(_AGGRO_RANGE)){
                    _setState(_SKELETON_CONEHEAD.FOLLOW);
                }
                break;
            case _SKELETON_CONEHEAD.FOLLOW:

                // ATTACK begins at 150 and stops all movement, so every ring fires from where the
                // skeleton stopped.
                if (_quickIsPlayerInRange(_ATTACK_RANGE))
                {
                    _setState(_SKELETON_CONEHEAD.ATTACK);
                }
                else
                {                  
                    _smartTrackPlayer(dt, _MOVE_SPEED);
                    _facePlayer = true;
                }
                break;

            case _SKELETON_CONEHEAD.ATTACK:
                _facePlayer = true;

                //modify attack cooldown
                _attackTimer -= dt;

                //fire a volley once the cooldown runs out
                if (_attackTimer < 0)
                {
                    // Starting from -1, the first ring is immediate and the sixth comes 5 × 0.65 =
                    // 3.25 seconds later; the count drops before firing, so the ring that brings
                    // it to 0 still fires this tick.
                    _attackTimer = _ATTACK_RESET;

                    _attackCount--;

                    //fire bullets in a circle, 4 bullets 90 degrees apart
                    float lSpreadAngle = 90;
                    float lAngleTarget = 0;

                    for (int ctr = 0; ctr < _NUM_BULLETS; ctr++)
                    {
                        lAngleTarget = lSpreadAngle * ctr;

                        // Desecration above 2 switches to the large bullet; each bullet fires from
                        // offset (0, -24) at its ring angle.
                        _fireBulletAngle(ConstantsPlayer.instance.gameData.desecration > 2 ? ConstantsBullet.enemyGreenLarge : ConstantsBullet.enemyGreenSlowLong, lAngleTarget, 0, -24F, TARGET_TYPE.PLAYER);
                    }
                }

                //some hax to make a second wave
                _attackTimer2 -= dt;

                //second wave can fire faster
                if (_attackTimer2 <= 0)
                {
                    // Two bullets every 0.15 seconds is about 13 bullets a second on top of the
                    // rings.
                    _attackTimer2 = _ATTACK_RESET_2;

                    //second wave bullets go in random directions every shot
                    for (int ctr = 0; ctr < 2; ctr++)
                    {
                        //1 bullet per cycle in a random direction
                        _fireBulletAngle(ConstantsBullet.enemyGreenVeryShort, SolterexCloud.instance.random.getRandomFloat(0, 360), 0, -24F, TARGET_TYPE.PLAYER);
                    }
                }

                // Both timers are set to 3 on leaving, but entering ATTACK again reloads only
                // _attackTimer2 and FOLLOW counts neither down, so the next visit waits 3 seconds
                // for its first ring while bursts start after 0.15.
                if(_attackCount <= 0){
                    _attackTimer = _attackTimer2 = 3f;
                    _setState(_SKELETON_CONEHEAD.FOLLOW);
                }
                break;
            case _SKELETON_CONEHEAD.DEAD:
                break;
        }
    }

    override protected void _onDeath()
    {
        _setState(_SKELETON_CONEHEAD.DEAD);
        base._onDeath();
    }

    override protected void _onRes()
    {
        // Reviving passes through IDLE, which makes the skeleton targetable again.
        _setState(_SKELETON_CONEHEAD.IDLE);
        base._onRes();
    }

    /// <summary>
    /// base._onHit runs first; then a hit in any state except ATTACK drops the skeleton to IDLE and
    /// deaggros it, and IDLE aggros again on the next tick if the player is within 250.
    /// </summary>
    protected override void _onHit()
    {
        base._onHit();

        switch(_state){
            case _SKELETON_CONEHEAD.ATTACK:
                return;
            default:
                break;
        }

        _setState(_SKELETON_CONEHEAD.IDLE);
    }
}
