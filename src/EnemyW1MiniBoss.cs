/*
 * Runs a mini-boss enemy and two variants as a state machine. `_setState` does the entry work for
 * each state (animation, targetability, timers), and `_updateEnemy` advances the current state
 * every frame. The main loop goes from FOLLOW to a weighted pick of ATTACK1 or ATTACK2, then back
 * to FOLLOW once `_attackOver` runs out. When chasing is on and the player is out of sight or
 * beyond `_WARP_RANGE`, it goes WARPOUT, HIDDEN, WARPIN and back to FOLLOW. Animation end events
 * finish the IN, WARPIN, WARPOUT and DEAD states, and the two subclasses share one batch counter
 * that opens the level exit once it drops to zero.
 */
using UnityEngine;

public class EnemyW1MiniBoss : EnemyBossBase
{
    private enum MINIBOSS_STATE
    {
        WAIT,
        IN,
        ATTACK1,
        ATTACK2,
        FOLLOW,
        DEAD,
        WARPOUT,
        WARPIN,
        HIDDEN
    }   

    /// <summary>
    /// Beyond this distance, or without tiled line of sight, a chasing boss leaves FOLLOW or an
    /// attack and warps near the player. This is smaller than `_ATTACK_RANGE`, so with `_doChase`
    /// true an attack begun between 200 and 250 away is cut off on the next update.
    /// </summary>
    private const float _WARP_RANGE = 200f;

    /// <summary>
    /// Seconds FOLLOW must last before a warp-out is allowed; reset on every entry into FOLLOW.
    /// </summary>
    private const float _FOLLOW_PATIENCE = 1.5f;

    private const float _ATTACK_RANGE = 250f;

    private const float _ATTACK_ANGLE_OFFSET = 30f;

    /// <summary>
    /// Delay set on each entry into FOLLOW before another attack can be picked.
    /// </summary>
    private const float _POST_FOLLOW_ATTACK_WAIT = 0.35f;

    private const float _MOVEMENT_SPEED = 100f;

    private const float _AGGRO_RANGE = 170f;

    protected const string _BATCH_ID = "minibossbatch";

    /// <summary>
    /// Key of the weighted random table that the constructor fills and FOLLOW draws the next attack
    /// from.
    /// </summary>
    private const string _WEIGHT_ID = "minibossweight";

    private MINIBOSS_STATE _state;

    private float _attackTime;

    private float _angleOffset;

    /// <summary>
    /// Starts at -1, so the first desperation shot fires on the first update after health reaches
    /// `_desperationHealth`.
    /// </summary>
    private float _desperationTimer;

    /// <summary>
    /// Seconds left in the current attack state; ATTACK1 sets 3 and ATTACK2 sets 5.
    /// </summary>
    private float _attackOver;

    /// <summary>
    /// Starts at 1 and is read only by `_testPhase` overrides.
    /// </summary>
    protected int _phase;

    protected float _maxHealth;

    protected float _halfHealth;

    protected float _desperationHealth;

    private float _followTime;

    /// <summary>
    /// Shots left before ATTACK2's burst restarts with the `_ATTACK_RESET_HALFHEALTH` wait.
    /// </summary>
    private int _attackNum;

    private int _ATTACK_NUM = 4;

    /// <summary>
    /// Music captured on entering IN and handed back by `_postDeathMusic`.
    /// </summary>
    protected SOUND _currentLevelMusic;

    private float _ATTACK_RESET;

    private float _ATTACK_RESET_HALFHEALTH;

    private float _ATTACK_RESET_1;

    private float _ATTACK_RESET_1_HALFHEALTH;

    private float _DESPERATION_ATTACK_TIME;

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_MINIBOSS;
    }

    public override BestiaryData bestiaryData()
    {
        bool isBoss = _isBoss();
        return new BestiaryData(enemyType(), ANIM.Bestiary_wx_miniboss, 1, 10, false, false, 2f, isBoss);
    }

    /// <summary>
    /// When true the constructor starts the IN appearance at once; when false the boss sits in WAIT
    /// until it sees the player.
    /// </summary>
    protected virtual bool _aggroInstant
    {
        get { return true; }
    }

    public EnemyW1MiniBoss(float pX, float pY) : base(pX, pY)
    {
        _facePlayer = true;
        _phase = 1;

        _animator.speed = 1f;
        _attackTime = -1f;

        // `_tier` is virtual, so a subclass override applies even here in the constructor. Tier 0
        // gives 3 shots per ATTACK2 burst and tier 1 gives 4.
        _ATTACK_NUM = 3 + (_tier == 1 ? 1 : 0);
        _attackNum = _ATTACK_NUM;

        _desperationTimer = -1f;
        // Thresholds are fixed from the health at construction: a `_health` of 450 gives a half
        // mark of 225 and a desperation mark of 90.
        _maxHealth = _health;
        _halfHealth = _health / 2;
        _desperationHealth = _health * 0.2f;
        // Tiers 0 and 1 fire a desperation shot every 0.06 s; tier 2 and up every 0.05 s.
        _DESPERATION_ATTACK_TIME = 0.06f - (_tier > 1 ? 0.01f : 0f);

        _angleOffset = _ATTACK_ANGLE_OFFSET;

        _targetable = false;
        // `_aggroInstant` also resolves to the subclass override here. The IN animation's end
        // event then moves the boss to FOLLOW.
        if (_aggroInstant)
        {
            _state = MINIBOSS_STATE.FOLLOW;
            _setState(MINIBOSS_STATE.IN);
        }
        else
        {
            // A new instance's `_state` already holds WAIT, the enum's first value, so this call
            // takes `_setState`'s early return and runs no animate or render.
            _setState(MINIBOSS_STATE.WAIT);
        }

        // The conditional binds looser than the minus: tier 0 gives 0.25, tier 1 gives 0.24, tier
        // 2 and up give 0.75.
        _ATTACK_RESET = _tier > 1 ? 0.75f : 0.25f - (_tier) * 0.01f;
        // At burst end or below half health, tiers 0 and 1 wait 0.1 s and tier 2 and up wait 1 s.
        _ATTACK_RESET_HALFHEALTH = _tier > 1 ? 1f : 0.1f;
        _ATTACK_RESET_1 = 0.15f;
        _ATTACK_RESET_1_HALFHEALTH = 0.1f;


        _activeOffscreen = true;

        // ATTACK2 goes in with weight 2 against ATTACK1's 1.
        SolterexCloud.instance.random.addWeight(MINIBOSS_STATE.ATTACK1, 1, _WEIGHT_ID, true);
        SolterexCloud.instance.random.addWeight(MINIBOSS_STATE.ATTACK2, 2, _WEIGHT_ID, false);
        // Turned back on in `_doDeathEffect`.
        ConstantsEvent.instance.setTimerAllowed(false);

    }

    protected override SOUND _postDeathMusic()
    {
        return _currentLevelMusic;
    }

    protected override bool _allowDrop()
    {
        return true;
    }

    public override void dispose()
    {
        base.dispose();
    }

    protected override DROP_TABLE _dropTable()
    {
        return DROP_TABLE.STINGY_BOSS;
    }

    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
    {
        // Restores the timer the constructor disabled, then adds blood particles and a screen
        // shake.
        ConstantsEvent.instance.setTimerAllowed(true);
        ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15, 0f, 0f, 0f, -16f, 0f);
        ConstantsEvent.instance.spawnParticle(base._pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6, 0f, 0f, 0f, -16f, 0f);
        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
    }

    /// <summary>
    /// Scales bullet counts, bullet types and timings across the attacks; 0 here, and already read
    /// during construction.
    /// </summary>
    protected virtual int _tier
    {
        get { return 0; }
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1MiniBoss, pId, SPRITE.NONE);
    }

    private void _doRoar()
    {
    }

    protected override SOUND _bossDeathSound()
    {
        return SOUND.deathstate_VO_timeout_death;
    }


    public override bool doBossIntroAnimation
    {
        get
        {
            return false;
        }
    }

    public override string textTitle()
    {
        return "boss_title_wx_desecration_boss";
    }

    public override string textDesc()
    {
        return "boss_desc_wx_desecration_boss";
    }

    protected override SOUND _bossAggroMusic()
    {
        return SOUND.deathstate_music_metal_bitcrushed;
    }

    /// <summary>
    /// Runs entry work for the new state and returns early if it equals the current one, so
    /// re-entering a state resets nothing. Animator speed and alpha go back to 1 first so every
    /// case starts from the same defaults. `_state` is written only after the switch and `render`,
    /// so entry code still sees the previous state.
    /// </summary>
    private void _setState(MINIBOSS_STATE pState)
    {
        if (_state == pState)
        {
            return;
        }

        _animator.speed = 1f;
        alpha = 1f;
        switch (pState)
        {
            case MINIBOSS_STATE.WAIT:
                animate("idle");
                break;
            case MINIBOSS_STATE.IN:
                alpha = 1f;
                // The music playing when the boss appears is kept so `_postDeathMusic` can return
                // it later.
                _currentLevelMusic = SolterexCloud.instance.sound.currentMusic;
                SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_thunder2_short, 0.5f, true, false, false, 1f);
                animate("in");
                break;
            case MINIBOSS_STATE.FOLLOW:
                // `_onAggro` runs on every entry into FOLLOW, including after each attack and each
                // warp.
                _onAggro();
                _followTime = _FOLLOW_PATIENCE;
                _targetable = true;
                _attackTime = _POST_FOLLOW_ATTACK_WAIT;
                animate("idle");
                break;
            case MINIBOSS_STATE.DEAD:
                _onDeaggro();
                _doRoar();
                _targetable = false;
                animate("dead");
                break;
            case MINIBOSS_STATE.ATTACK1:
                _targetable = true;
                _angleOffset = _ATTACK_ANGLE_OFFSET;
                // ATTACK1 keeps the `_attackTime` left over from FOLLOW. Entering required it to
                // be below 0, so the first ring fires on the first attack update.
                _attackOver = 3f;
                animate("attack1");
                _velocity.to(0f, 0f, 0f);
                break;
            case MINIBOSS_STATE.ATTACK2:
                _targetable = true;
                _attackNum = _ATTACK_NUM;
                _angleOffset = _ATTACK_ANGLE_OFFSET;
                _attackOver = 5f;
                // The first aimed volley comes 0.5 s after entry.
                _attackTime = 0.5f;
                animate("attack2");
                _velocity.to(0f, 0f, 0f);
                break;
            case MINIBOSS_STATE.WARPIN:                                                                                                                                    
                // Replays the IN animation at six times speed at the new spot; its end event
                // returns the boss to FOLLOW.
                _animator.speed = 6f;
                animate("in");
                break;
            case MINIBOSS_STATE.WARPOUT:
                _velocity.to(0f, 0f, 0f);
                SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_thunder2_short, 0.5f, true, false, false, 1f);
                // The dead animation at four times speed serves as the vanish; its end event moves
                // the boss to HIDDEN.
                _animator.speed = 4f;
                animate("dead");
                _targetable = false;
                break;
            case MINIBOSS_STATE.HIDDEN:
                // HIDDEN lasts a single update, in which `_updateEnemy` moves the boss and starts
                // WARPIN.
                alpha = 0f;
                break;
        }

        render();
        _state = pState;
    }


    protected override int _collisionWidth()
    {
        return 32;
    }

    protected override float _getInitialHealth()
    {
        // Difficulty 2 gives 260 + 190 = 450.
        return 260 + ConstantsPlayer.instance.gameData.difficulty * 95;
    }

    protected override float _desecrationHealthMultiplier
    {
        get { return 0f; }
    }

    protected override bool _allowRes()
    {
        return false;
    }

    protected override bool _allowFlee()
    {
        return false;
    }

    /// <summary>
    /// When false, the boss never warps out of FOLLOW or an attack, whatever the range or line of
    /// sight.
    /// </summary>
    protected virtual bool _doChase
    {
        get { return true; }
    }

    protected override bool _useBossCamera
    {
        get { return false; }
    }

    protected override bool _doBossAggroSound
    {
        get { return false; }
    }

    /// <summary>
    /// Skips the IN animation and goes straight to FOLLOW.
    /// </summary>
    protected void _onAwaken()
    {
        alpha = 1f;
        _setState(MINIBOSS_STATE.FOLLOW);
    }

    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);

        switch (_state)
        {
            case MINIBOSS_STATE.WAIT:
                _facePlayer = false;
                // Wakes only when the player is within 170, in tiled line of sight, and
                // `_isVisible` is true.
                if (_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f) && _isVisible())
                {
                    _onAwaken();
                }
                break;
            case MINIBOSS_STATE.IN:
                _facePlayer = false;
                break;
            case MINIBOSS_STATE.FOLLOW:
                // Each frame: run the phase hook and spend patience, then either warp out or keep
                // up desperation fire, count down the attack delay, and attack or close in.
                float playerRange = _quickGetPlayerRange();
                _testPhase(dt);
                _followTime -= dt;
                // Example: 1.5 s into FOLLOW with the player visible 220 away, 220 > 200 triggers
                // the warp.
                if (_followTime < 0f && _doChase && (!_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f) || playerRange > _WARP_RANGE))
                {
                    _setState(MINIBOSS_STATE.WARPOUT);
                }
                else
                {
                    _runAttackDesperation(dt);

                    _attackTime -= dt;
                    _facePlayer = true;
                    if (playerRange <= _ATTACK_RANGE && _attackTime < 0f)
                    {
                        // An attack is picked only within 250 and after the 0.35 s post-follow
                        // wait; otherwise the boss moves toward the player at 100.
                        _setState(SolterexCloud.instance.random.getWeight<MINIBOSS_STATE>(_WEIGHT_ID));
                    }
                    else
                    {
                        _smartTrackPlayer(dt, _MOVEMENT_SPEED);
                    }
                }
                break;
            case MINIBOSS_STATE.ATTACK1:
                _testPhase(dt);
                if (_doChase)
                {
                    if (!_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f) || !_quickIsPlayerInRange(_WARP_RANGE))
                    {
                        _setState(MINIBOSS_STATE.WARPOUT);
                        break;
                    }
                }
                _facePlayer = true;
                _runAttack1(dt);
                break;
            case MINIBOSS_STATE.ATTACK2:
                _testPhase(dt);
                if (_doChase)
                {
                    if (!_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f) || !_quickIsPlayerInRange(_WARP_RANGE))
                    {
                        _setState(MINIBOSS_STATE.WARPOUT);
                        break;
                    }
                }
                _facePlayer = true;
                _runAttack2(dt);
                break;
            case MINIBOSS_STATE.HIDDEN:
                // Picks a safe point found near the player as the place to warp back in.
                WMPoint pt = ConstantsGameplay.instance.findSafeSpawnPoint(_player.pos.x, _player.pos.y, true);
                _pos.toPoint(pt);
                _setState(MINIBOSS_STATE.WARPIN);
                break;
        }
    }

    /// <summary>
    /// Hook called every update in FOLLOW, ATTACK1 and ATTACK2; empty here, and the insanity
    /// variant uses it to start phase 2.
    /// </summary>
    protected virtual void _testPhase(float dt)
    {

    }

    /// <summary>
    /// Fires full rings whose base angle drifts by -50 degrees per second. A ring goes out every
    /// 0.15 s (every 0.1 s, with pulse bullets, below half health) for 3 s.
    /// </summary>
    private void _runAttack1(float dt)
    {
        _runAttackDesperation(dt);

        if (_attackTime >= 0f)
        {
            _attackTime -= dt;
        }

        float speed = 50f;

        _angleOffset -= dt * speed;
        _attackOver -= dt;

        // This does not return, but entering FOLLOW has just set `_attackTime` to 0.35, so no ring
        // fires on this closing frame.
        if (_attackOver < 0)
        {
            _setState(MINIBOSS_STATE.FOLLOW);
        }

        if (_attackTime < 0f)
        {
            _attackTime = _ATTACK_RESET_1;

            BulletProp bullet = _tier > 0 ? ConstantsBullet.enemyGreenPulse : ConstantsBullet.enemyGreenBlack;
            if (_health < _halfHealth)
            {
                _attackTime = _ATTACK_RESET_1_HALFHEALTH;
                bullet = ConstantsBullet.enemyGreenPulse;
            }

            int bulletCount = 6 + _tier;
            // Integer division happens before conversion: 6 bullets give 60 degrees and 7 give 51,
            // so a 7-bullet ring spans 357 degrees.
            float increment = 360 / bulletCount;
            float start = _angleOffset;

            for (int i = 0; i < bulletCount; i++)
            {
                // The step is added before each shot, so the first bullet leaves at `_angleOffset`
                // plus one increment.
                start += increment;
                _fireBulletAngle(bullet, start, 0f, -62f, TARGET_TYPE.PLAYER, 1f, -1f, null);
            }
        }
    }

    /// <summary>
    /// Fires an aimed fan for 5 s. Below tier 2 that is one shot at the player plus four side shots
    /// 5 and 10 degrees either side; at tier 2 and up the four extras are slow missiles also aimed
    /// at the player.
    /// </summary>
    private void _runAttack2(float dt)
    {
        _runAttackDesperation(dt);

        if (_attackTime >= 0f)
        {
            _attackTime -= dt;
        }

        // Fixed at 5 every frame, replacing the 30 set on entry, so fan spacing is 5 degrees.
        _angleOffset = 5;
        _attackOver -= dt;
        if (_attackOver < 0)
        {
            _setState(MINIBOSS_STATE.FOLLOW);
            return;
        }

        if (_attackTime > 0f) return;

        
        // Trace at tier 0: entry sets 3. Shots leave 2 and then 1, each followed by a 0.25 s wait.
        // The third shot reaches 0, restores 3 and waits 0.1 s.
        _attackNum--;

        _attackTime = _ATTACK_RESET;
        BulletProp bullet = _tier > 0 ? ConstantsBullet.enemyGreenPulse : ConstantsBullet.enemyGreenBlack;
        if (_health < _halfHealth || _attackNum <= 0)
        {
            _attackNum = _ATTACK_NUM;
            _attackTime = _ATTACK_RESET_HALFHEALTH;
            bullet = ConstantsBullet.enemyGreenPulse;
        }

        // Above tier 0 the aimed shot is a missile. The returned angle centres the side shots, and
        // the x offset follows `scaleX`.
        float angle = _fireBulletAtTarget(_tier > 0 ? ConstantsBullet.enemyMissile : bullet, _player, -12f * scaleX, -28f, TARGET_TYPE.PLAYER, 1f, -1f, 0f, null);


        // i takes -2, -1, 1 and 2, skipping the centre shot already fired.
        for (int i = -2; i <= 2; i++)
        {
            if (i == 0)
            {
                continue;
            }
            if (_tier < 2)
            {
                _fireBulletAngle(_tier > 1 && Mathf.Abs(i) == 2 ? ConstantsBullet.enemyMissileSlow : bullet, angle + _angleOffset * i, -12f * scaleX, -28f, TARGET_TYPE.PLAYER, 1f, -1f, null);
            }
            else
            {
                _fireBulletAtTarget(ConstantsBullet.enemyMissileSlow, _player, -12f * scaleX, -28f, TARGET_TYPE.PLAYER, 1f, -1f, 0f, null);
            }
        }
    }

    /// <summary>
    /// At or below 20% of construction health, fires one short bullet at a random angle each time
    /// the timer lapses. It is called once a frame from FOLLOW and from each attack, so the timer
    /// keeps running across state changes.
    /// </summary>
    private void _runAttackDesperation(float dt)
    {
        if (_health > _desperationHealth) return;

        _desperationTimer -= dt;
        if (_desperationTimer > 0f) return;

        _desperationTimer = _DESPERATION_ATTACK_TIME;
        _fireBulletAngle(ConstantsBullet.enemyGreenShort, SolterexCloud.instance.random.getRandomFloat(0f, 360f), 0f, -16f, TARGET_TYPE.PLAYER, 1f, -1f, null);
    }

    protected override void _onDeath()
    {
        // DEAD is entered before `base._onDeath`; its animation end event later spawns the drop
        // and marks the object for deletion.
        _setState(MINIBOSS_STATE.DEAD);
        base._onDeath();
        _targetable = false;
        setColor(1f, 1f, 1f, 1f);
        _velocity.to(0f, 0f, 0f);
    }

    protected override void _onAnimationEvent()
    {
        // Animation end events drive the timed transitions; all other states ignore them.
        switch (_state)
        {
            case MINIBOSS_STATE.IN:
            case MINIBOSS_STATE.WARPIN:
                _setState(MINIBOSS_STATE.FOLLOW);
                return;
            case MINIBOSS_STATE.DEAD:
                _doSpawnDrop(false);
                doDelete = true;
                return;
            case MINIBOSS_STATE.WARPOUT:
                _setState(MINIBOSS_STATE.HIDDEN);
                return;
        }
    }

}

/// <summary>
/// A variant that waits for the player, never warps, uses the boss camera and summons an add at
/// half health.
/// </summary>
public class EnemyW1MiniBossInsanity : EnemyW1MiniBoss
{
    public EnemyW1MiniBossInsanity(float pX, float pY) : base(pX, pY)
    {
        // Adds itself to the shared batch; `_deathSoundOver` removes it again.
        ConstantsGameplay.instance.modifyEnemyBatch(_BATCH_ID, 1);
    }

    protected override bool _doBossAggroSound
    {
        get { return false; }
    }

    protected override bool _doChase
    {
        get { return false; }
    }

    public override bool doBossIntroAnimation
    {
        get { return true; }
    }

    protected override bool _useBossCamera
    {
        get { return true; }
    }

    protected override float _getInitialHealth()
    {
        return 450f;
    }

    protected override float _desecrationHealthMultiplier
    {
        get { return 0f; }
    }

    protected override bool _allowFadeMusicOnDeath
    {
        // Music fades only when no batch member is left.
        get { return ConstantsGameplay.instance.getEnemyBatchCount(_BATCH_ID) <= 0; }
    }

    protected override DROP_TABLE _dropTable()
    {
        return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_MINIBOSS_INSANITY;
    }

    protected override ENEMY_TYPE _killToCount()
    {
        // Kills of this variant count as the base mini-boss type.
        return ENEMY_TYPE.ENEMY_W1_MINIBOSS;
    }

    public override BestiaryData bestiaryData()
    {
        return null;
    }

    protected override void _deathSoundOver(params object[] pParams)
    {
        // When the last batch member's death sound ends the exit is enabled, so if the add was
        // summoned the exit waits for both deaths.
        ConstantsGameplay.instance.modifyEnemyBatch(_BATCH_ID, -1);
        if (ConstantsGameplay.instance.getEnemyBatchCount(_BATCH_ID) <= 0)
        {
            ConstantsEvent.instance.exitEnable();
        }
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1MiniBoss, pId, SPRITE.NONE);
    }

    public override string textTitle()
    {
        return "boss_title_wx_desecration_boss";
    }

    public override string textDesc()
    {
        return "boss_desc_wx_desecration_boss";
    }

    protected override void _testPhase(float dt)
    {
        // `_phase` makes this fire once, when health first drops to half. The add appears at the
        // boss's `_origin`, not its current position.
        if (_phase == 1 && _health <= _halfHealth)
        {
            _phase = 2;
            ConstantsEvent.instance.spawnEnemySafe(ENEMY_TYPE.ENEMY_W1_MINIBOSS_INSANITY_ADD, _origin.x, _origin.y, PARTICLE_TYPE.WARP_GREEN_IN, false, false);
        }
    }

    protected override bool _aggroInstant
    {
        get
        {
            // False makes the constructor leave the boss in WAIT until the player is seen.
            return false;
        }
    }

    public override OverlayParams zoomParams()
    {
        return new OverlayParams(-999f, -999f, 2f, -999f, -999f, -999f, -999f, 3f, -999f, -999f, -999f, -999f, -999f, -999f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f);
    }

    public override OverlayParams deathZoomParams()
    {
        return new OverlayParams(-999f, -999f, 3f, -999f, -999f, -999f, -999f, 100f, -999f, -999f, -999f, -999f, -999f, -999f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, 2f, -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f);
    }
}

/// <summary>
/// The summoned add appears at once with the IN animation and is not registered as a boss. It joins
/// the same batch, drops nothing and counts toward no kill type.
/// </summary>
public class EnemyW1MiniBossInsanityAdd : EnemyW1MiniBoss
{
    public EnemyW1MiniBossInsanityAdd(float pX, float pY) : base(pX, pY)
    {
        ConstantsGameplay.instance.modifyEnemyBatch(_BATCH_ID, 1);
    }

    protected override bool _doBossAggroSound
    {
        get { return false; }
    }

    protected override bool _registerAsBoss
    {
        get { return false; }
    }

    protected override bool _doChase
    {
        get { return false; }
    }

    public override bool doBossIntroAnimation
    {
        get { return false; }
    }

    protected override bool _useBossCamera
    {
        get { return false; }
    }

    protected override float _getInitialHealth()
    {
        return 350f;
    }

    protected override float _desecrationHealthMultiplier
    {
        get { return 0f; }
    }

    protected override bool _allowFadeMusicOnDeath
    {
        get { return ConstantsGameplay.instance.getEnemyBatchCount(_BATCH_ID) <= 0; }
    }

    protected override DROP_TABLE _dropTable()
    {
        return DROP_TABLE.NONE;
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_MINIBOSS_INSANITY_ADD;
    }

    protected override ENEMY_TYPE _killToCount()
    {
        return ENEMY_TYPE.NONE;
    }

    public override BestiaryData bestiaryData()
    {
        return null;
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1MiniBoss, pId, SPRITE.NONE);
    }

    protected override void _deathSoundOver(params object[] pParams)
    {
        ConstantsGameplay.instance.modifyEnemyBatch(_BATCH_ID, -1);
        if (ConstantsGameplay.instance.getEnemyBatchCount(_BATCH_ID) <= 0)
        {
            ConstantsEvent.instance.exitEnable();
        }
    }

    protected override void _doDeath(float pAngle = float.PositiveInfinity)
    {
        // Clearing the captured music makes `_postDeathMusic` return SOUND.NONE for the add.
        _currentLevelMusic = SOUND.NONE;
        base._doDeath(pAngle);
    }

    public override string textTitle()
    {
        return "boss_title_wx_desecration_boss";
    }

    public override string textDesc()
    {
        return "boss_desc_wx_desecration_boss";
    }

    protected override bool _aggroInstant
    {
        get
        {
            return true;
        }
    }
}
