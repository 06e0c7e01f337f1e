/*
 * Runs a stationary coffin that releases ENEMY_W6_MUMMY enemies while the player is within
 * _AGGRO_RANGE. _updateEnemy counts the spawn timer down only in IDLE and only while the player is
 * in range, and opens the lid once the timer passes zero. _onAnimationEvent then spawns a mummy on
 * the open animation's event, closes the lid, and returns to IDLE on the close event, so both the
 * timer and the two animations set the pace of spawning. On death, the dead animation's event
 * marks the coffin for deletion.
 */
using Holoville.HOTween.Plugins;

//-----------------------------------------------------------------------

public class EnemyW6Sarcophagus : EnemyBase
{
    protected enum _ENEMY_STATE
    {
        IDLE,
        SPAWN_OPEN,
        SPAWN_CLOSE,
        DEAD
    }

    protected const float _AGGRO_RANGE = 200f;

    protected _ENEMY_STATE _state;

    //spawn cooldown
    protected float _spawnTimer;

    public EnemyW6Sarcophagus(float pX, float pY):base(pX,pY){

        _pickRandomFacing();

        // Starting below zero makes the lid open on the first tick the player is in range; later
        // waits come from _getSpawnTime.
        _spawnTimer = -1F;

        _setState(_ENEMY_STATE.IDLE);
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_SARCOPHAGUS;
    }

    protected override int _lootTier
    {
        get
        {
            return 1;
        }
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_sarcophagus, 1, 50, false, false, 2);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld6Sarcophagus, string.Empty, SPRITE.NONE);
    }

    protected override float _getInitialHealth()
    {
        return 15;
    }

    protected override float _deathFriction()
    {
        return 0;
    }

    protected override bool _allowKnockback()
    {
        return false;
    }

    protected override bool _allowRes()
    {
        return false;
    }

    protected override bool _allowElite
    {
        get { return false; }
    }

    protected override bool _allowFlee()
    {
        return false;
    }

    //-----------------------------------------------------------------------

    protected virtual void _setState(_ENEMY_STATE pState)
    {
        // There is no same-state check, so every call replays that state's animation and aggro
        // change.
        _state = pState;

        switch (_state)
        {
            case _ENEMY_STATE.IDLE:
                animate(ANIM.EnemyWorld6Sarcophagus_idle);
                _onDeaggro();
                _targetable = true;
                break;
            case _ENEMY_STATE.SPAWN_OPEN:
                _onAggro();
                animate(ANIM.EnemyWorld6Sarcophagus_open);
                break;
            case _ENEMY_STATE.SPAWN_CLOSE:
                _onDeaggro();
                animate(ANIM.EnemyWorld6Sarcophagus_close);
                break;
            case _ENEMY_STATE.DEAD:
                animate(ANIM.EnemyWorld6Sarcophagus_dead);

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
                // Out of range the timer pauses instead of resetting, so the remaining wait is
                // kept when the player comes back.
                if (_quickIsPlayerInRange(_AGGRO_RANGE))
                {
                    _spawnTimer -= dt;
                    if (_spawnTimer < 0)
                    {
                        _setState(_ENEMY_STATE.SPAWN_OPEN);
                        // The timer is reloaded when the lid opens but only counts in IDLE, so a
                        // draw of 1.5 means 1.5 seconds in range after the lid has closed again.
                        _spawnTimer = _getSpawnTime();
                    }
                }
                break;
            case _ENEMY_STATE.DEAD:
                break;
        }
    }

    override protected void _onDeath()
    {
        _setState(_ENEMY_STATE.DEAD);
        base._onDeath();
    }

    protected override void _onAnimationEvent()
    {
        switch (_state)
        {
            case _ENEMY_STATE.SPAWN_OPEN:
                // With scaleX 1 the mummy appears at x minus 5, with scaleX -1 at x plus 5; 3 is
                // added to y in both cases.
                ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W6_MUMMY, _pos.x - (5F * scaleX), _pos.y + 3F);
                _setState(_ENEMY_STATE.SPAWN_CLOSE);
                break;
            case _ENEMY_STATE.SPAWN_CLOSE:
                _setState(_ENEMY_STATE.IDLE);
                break;
            case _ENEMY_STATE.DEAD:
                // Deletion waits for the dead animation's event.
                doDelete = true;
                break;
        }
    }

    private float _getSpawnTime()
    {
        // A wait between the bounds 1 and 2 seconds.
        return SolterexCloud.instance.random.getRandomFloat(1, 2);
    }
}
