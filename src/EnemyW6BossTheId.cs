/*
 * Runs a multi-phase boss that stays dormant until the player comes within range and sight. Once
 * awake it cycles weighted bullet patterns, spawns singularity hazards on the player and
 * periodically drops into a crystal interlude phase. Each frame, _updateEnemy first handles the
 * timed transition states, then checks health and ticks the per-phase timers, and last runs the
 * WAIT or AGGRO behaviour, where _runAttack fires the patterns. Health at zero in PHASE_1 starts a
 * transition animation; its animation event, through _onAnimationEvent, refills health and
 * advances the phase. _setBossPhase keeps _prevPhase so the crystal phase can return to the phase
 * it interrupted, and a second laser, handled by the _fireLaser2 family, runs beside the inherited
 * laser calls.
 */
using UnityEngine;

public class EnemyW6BossTheId : EnemyBossBase
{
    private const float _AGGRO_RANGE = 350f;
    /// <summary>
    /// Key under which the constructor registers equal weights for the three patterns; _runAttack
    /// draws from it once the forced first pattern has been used.
    /// </summary>
    private const string _ATTACK_WEIGHT_ID = "boss6theidweight";
    private const float _MOVE_SPEED = 22f;
    /// <summary>
    /// Horizontal offset of each laser from the boss, mirrored left and right in
    /// _refreshLaserAngles; PATTERN_A also reuses it as the shift applied on toggled volleys.
    /// </summary>
    private const float _LASER_OFFSET_X = 35f;
    private const float _LASER_OFFSET_Y = 0f;
    /// <summary>
    /// Seconds between paired aggro pulses, counted only while the player's y is no more than 10
    /// past the boss's.
    /// </summary>
    private const float _AGGRO_BULLET_TIME = 0.1f;

    /// <summary>
    /// _prevPhase records the last phase other than PHASE_4 so the crystal phase can restore it;
    /// _phase is what every phase-dependent property reads.
    /// </summary>
    private BOSS_PHASE _phase;
    private BOSS_PHASE _prevPhase;
    private BOSS_ATTACK _attack;
    private BOSS6ID_STATE _state;
    /// <summary>
    /// Counts down to the next volley; negative means the next _runAttack call acts.
    /// </summary>
    private float _attackCooldown;
    /// <summary>
    /// Forces one pattern before random picks begin; set to PATTERN_A in the constructor and
    /// cleared after use.
    /// </summary>
    private BOSS_ATTACK _attackNext;
    /// <summary>
    /// Volleys left in the current pattern; the pattern ends on the volley fired when this is
    /// already zero.
    /// </summary>
    private int _attackCount;
    private float _rootAngle;

    private float _timerAwaken;
    private float _timerTransition;
    /// <summary>
    /// Flourish stages: 0 idle, 1 fire animation playing while _timerAnimationFlourish runs, 2
    /// fire-out animation waiting for its animation event.
    /// </summary>
    private float _timerAnimationFlourish;
    private int _flourishStage;

    private bool _isAwake;
    /// <summary>
    /// True during an active singularity stage; _singularityCount counts the hazards spawned in it.
    /// </summary>
    private bool _flagSingularities;
    private int _singularityCount;

    /// <summary>
    /// Starts negative so the first aggro pulse pair fires on the first qualifying frame.
    /// </summary>
    private float _aggroBullet;
    /// <summary>
    /// Guards _doDeathId so kill counting and _doDeath run once even if health stays at zero over
    /// later frames.
    /// </summary>
    private bool _flagDied;

    /// <summary>
    /// Pattern scratch state: the increment rotates PATTERN_A and counts volleys in B and C, the
    /// toggle flips between 0 and 1 after each finished pattern, and the angle storage holds the
    /// centre chosen on a pattern's first volley.
    /// </summary>
    private float _attackPatternIncrement;
    private float _attackPatternToggle;
    private float _attackPatternAngleStorage;
    private float _timerSingularity;
    private float _timerSingularityStage;
    private float _timerCrystalPhase;
    private float _timerDeathSpark;

    /// <summary>
    /// Second laser owned by this class. It stays null until the boss finishes waking and is set
    /// back to null by _endLaser2.
    /// </summary>
    private Laser _laser2;
    private float _laserAngle1;
    private float _laserAngle2;

    public EnemyW6BossTheId(float pX, float pY)
        : base(pX, pY)
    {
        this._pickRandomFacing();
        this._animator.speed = 1f;
        this._attackCooldown = 0.4f;
        this._attackNext = BOSS_ATTACK.PATTERN_A;
        // _state still holds its default WAIT here, so _setState returns early and the WAIT branch
        // (deaggro, idle animation, zero velocity) does not run.
        this._setState(BOSS6ID_STATE.WAIT);
        // Also records PHASE_0 as _prevPhase; the PHASE_0 branch of _setBossPhase does nothing
        // else.
        this._setBossPhase(BOSS_PHASE.PHASE_0);
        this._activeOffscreen = true;
        this._phase = BOSS_PHASE.PHASE_0;
        this._timerAwaken = 0f;
        this._attackPatternIncrement = 0f;
        this._attackPatternToggle = 0f;
        this._attackPatternAngleStorage = 0f;
        this._laser2 = null;

        this._isAwake = false;
        this._flagSingularities = false; 
        this._flourishStage = 0;
        this._singularityCount = 0;
        this._timerDeathSpark = 2f;
        this._aggroBullet = -1f;
        this._timerTransition = 0f;
        this._flagDied = false;


        this.scale = this._baseScale = 1.5f;


        // These properties read _phase, which is PHASE_0 at this point, so the crystal timer
        // starts at 1000 and the singularity stage timer at 12.
        this._timerCrystalPhase = this._TIMER_BETWEEN_CRYSTAL_PHASES;
        this._timerSingularity = this._TIMER_BETWEEN_SINGULARITIES;
        this._timerSingularityStage = this._TIMER_BETWEEN_SINGULARITY_STAGES;

        // Equal weights of 1 give each pattern a one-in-three chance whenever _runAttack draws at
        // random.
        SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.PATTERN_A, 1d, _ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.PATTERN_B, 1d, _ATTACK_WEIGHT_ID);
        SolterexCloud.instance.random.addWeight(BOSS_ATTACK.PATTERN_C, 1d, _ATTACK_WEIGHT_ID);

    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID;
    }

    protected override bool _doBossAggroSound
    {
        get { return false; }
    }

    public override string textTitle()
    {
        return "boss_title_w6theid";
    }

    public override string textDesc()
    {
        return "boss_desc_w6theid";
    }

    protected override SOUND _bossAggroSound()
    {
        return SOUND.deathstate_VO_boss_skull_laugh;
    }

    protected override SOUND _bossDeathSound()
    {
        return SOUND.deathstate_VO_boss_skull_death;
    }

    protected override void _aggroSoundOver(params object[] pParams)
    {
        SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_finalboss);
    }

    /// <summary>
    /// Returns false; this class reaches death through _doDeathId, which _updateEnemy calls when
    /// health is at or below zero and no further transition applies.
    /// </summary>
    protected override bool _allowDeath
    {
        get
        {
            return false;
        }
    }

    public override BestiaryData bestiaryData()
    {
        bool isBoss = this._isBoss();
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_boss, 1, 5, false, false, 2f, isBoss);
    }

    protected override DROP_TABLE _dropTable()
    {
        return DROP_TABLE.NONE;
    }

    protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
    {
        // Blood particles plus a screen shake with the same values used on awakening.
        ConstantsEvent.instance.spawnParticle(this._pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15, 0f, 0f, 0f, -16f, 0f);
        ConstantsEvent.instance.spawnParticle(this._pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6, 0f, 0f, 0f, -16f, 0f);
        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f);
    }

    protected override float _tetherRange
    {
        get { return 0f; }
    }

    protected override int _collisionWidth()
    {
        return 80;
    }

    protected override int _collisionHeight()
    {
        return 50;
    }

    /// <summary>
    /// Base health; _resolvePhaseTransitionAnimation scales it by difficulty for each refill.
    /// </summary>
    protected override float _getInitialHealth()
    {
        return 420f;
    }

    /// <summary>
    /// Extra health per desecration level, added only when the boss refills for PHASE_2, not for
    /// PHASE_3.
    /// </summary>
    protected override float _desecrationHealthMultiplier
    {
        get
        {
            return 60f;
        }
    }

    protected override bool _allowRes()
    {
        return false;
    }

    protected override bool _allowFlee()
    {
        return false;
    }

    protected override bool _allowKnockback()
    {
        return false;
    }

    protected override bool _allowRoot()
    {
        return false;
    }

    protected override bool _allowSlow()
    {
        return false;
    }

    public override float radius()
    {
        return 20f;
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        // Ignores the passed asset and sprite and always builds from EnemyWorld6BossPrimalId.
        base._buildAsset(ASSET.EnemyWorld6BossPrimalId, pId, SPRITE.NONE);
    }

    private void _doRoar()
    {
        SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_boss_skull_laugh);
    }

    /// <summary>
    /// Delay between volleys within one pattern, shorter in later phases; PHASE_1 and PHASE_4 use
    /// the default 0.36.
    /// </summary>
    private float _ATTACK_COOLDOWN
    {
        get
        {
            switch (this._phase)
            {
                case BOSS_PHASE.PHASE_3:
                    return 0.23f;
                case BOSS_PHASE.PHASE_2:
                    return 0.29f;
                default:
                    return 0.36f;
            }
        }
    }

    /// <summary>
    /// Gap between singularity spawns within a stage, which is also the delay before the first
    /// spawn.
    /// </summary>
    private float _TIMER_BETWEEN_SINGULARITIES
    {
        get
        {
            return 2.5f;
        }
    }

    /// <summary>
    /// Wait between singularity stages: 6 in PHASE_3, 12 otherwise. It reads the current _phase, so
    /// callers must set the new phase first to get the new value.
    /// </summary>
    private float _TIMER_BETWEEN_SINGULARITY_STAGES
    {
        get
        {
            if (this._phase == BOSS_PHASE.PHASE_3) return 6f;
            return 12f;
        }
    }

    /// <summary>
    /// Hazards per stage before _singularityStageEnd: 10 in PHASE_3, 3 otherwise. At 2.5 s apart, a
    /// PHASE_3 stage lasts 25 s.
    /// </summary>
    private int _SINGULARITIES_PER_STAGE
    {
        get
        {
            if (this._phase == BOSS_PHASE.PHASE_3) return 10;
            return 3;
        }
    }

    /// <summary>
    /// Seconds until the next crystal phase. PHASE_0 and PHASE_1 return 1000, and PHASE_4 falls
    /// through to the default 25.
    /// </summary>
    private float _TIMER_BETWEEN_CRYSTAL_PHASES
    {
        get
        {
            switch (this._phase)
            {
                case BOSS_PHASE.PHASE_3:
                    return 60;
                case BOSS_PHASE.PHASE_0:
                    return 1000;
                case BOSS_PHASE.PHASE_1:
                    return 1000;
                default:
                    return 25;
            }
        }
    }

    /// <summary>
    /// Pause after a pattern ends before the next one is chosen, applied through
    /// _setBossAttack(NONE).
    /// </summary>
    private float _VOLLEY_COOLDOWN
    {
        get
        {
            switch (this._phase)
            {
                case BOSS_PHASE.PHASE_3:
                    return 0.9f;
                case BOSS_PHASE.PHASE_2:
                    return 1.45f;
                default:
                    return 1.75f;
            }
        }
    }

    /// <summary>
    /// Sets the active pattern and its volley count. Patterns start with _attackCooldown at -1 so
    /// the next _runAttack fires at once; NONE gets the longer volley cooldown instead.
    /// </summary>
    private void _setBossAttack(BOSS_ATTACK pMode)
    {
        this._attack = pMode;
        this._attackCooldown = -1f;
        switch (pMode)
        {
            case BOSS_ATTACK.NONE:
                this._attackCooldown = this._VOLLEY_COOLDOWN;
                break;
            case BOSS_ATTACK.PATTERN_A:
                // With the post-decrement check in _runAttack, a count of 10 gives 11 volleys; the
                // B and C counts of 4 and 5 give 5 and 6 volleys.
                this._attackCount = 10;

                break;
            case BOSS_ATTACK.PATTERN_B:
                this._attackCount = ((this._phase == BOSS_PHASE.PHASE_3) ? 5 : 4);
                break;
            case BOSS_ATTACK.PATTERN_C:
                this._attackCount = ((this._phase == BOSS_PHASE.PHASE_3) ? 5 : 4);
                break;
        }
    }

    /// <summary>
    /// Counts down to the next singularity stage only while none is active, so the countdown pauses
    /// during a stage.
    /// </summary>
    private void _updateSingularityPhaseTimer(float dt)
    {
        if (this._flagSingularities) return;
        this._timerSingularityStage -= dt;
        if (this._timerSingularityStage <= 0f)
        {
            this._singularityStageStart();
        }

    }

    /// <summary>
    /// Alternates between the normal phase and PHASE_4. Entering PHASE_4 resets the flourish and
    /// shows the phase's idle animation, which cuts off any fire animation in progress; leaving
    /// restores _prevPhase.
    /// </summary>
    private void _updateCrystalPhaseTimer(float dt)
    {
        this._timerCrystalPhase -= dt;
        if (this._timerCrystalPhase <= 0f)
        {
            if (this._phase == BOSS_PHASE.PHASE_4)
            {
                // Read while the phase is still PHASE_4, so the next wait is the default 25 s
                // whichever phase is then restored.
                this._timerCrystalPhase = this._TIMER_BETWEEN_CRYSTAL_PHASES;
                this._setBossPhase(this._prevPhase);
            }
            else
            {
                this._flourishStage = 0;
                this._timerAnimationFlourish = 0f;
                switch (this._phase)
                {
                    case BOSS_PHASE.PHASE_1:
                        this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p1);
                        break;
                    case BOSS_PHASE.PHASE_2:
                        this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p2);
                        break;
                    case BOSS_PHASE.PHASE_3:
                        this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p3);
                        break;
                }
                this._setBossPhase(BOSS_PHASE.PHASE_4);
            }
        }
    }

    /// <summary>
    /// Begins a stage; the first hazard appears one _TIMER_BETWEEN_SINGULARITIES (2.5 s) later. The
    /// stage timer is zeroed and is not ticked while the flag is set.
    /// </summary>
    private void _singularityStageStart()
    {
        this._flagSingularities = true;
        this._singularityCount = 0;
        this._timerSingularity = this._TIMER_BETWEEN_SINGULARITIES;
        this._timerSingularityStage = 0f;
    }

    /// <summary>
    /// _timerSingularity is parked at 100 because it is read only while a stage is active; the
    /// stage gap restarts from the current phase's value.
    /// </summary>
    private void _singularityStageEnd()
    {
        this._flagSingularities = false;
        this._singularityCount = 0;
        this._timerSingularity = 100;
        this._timerSingularityStage = this._TIMER_BETWEEN_SINGULARITY_STAGES;
    }

    /// <summary>
    /// Ignores a repeat of the current state, so entry actions run only on a change. TRANSITION
    /// also ends any singularity stage, so no hazards spawn during the animation.
    /// </summary>
    private void _setState(BOSS6ID_STATE pState)
    {
        if (this._state == pState)
        {
            return;
        }
        switch (pState)
        {
            case BOSS6ID_STATE.WAIT:
                this._onDeaggro();
                this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p1);
                this._velocity.to(0f, 0f, 0f);
                break;
            case BOSS6ID_STATE.AGGRO:
                this._targetable = true;
                this._onAggro();
                break;
            case BOSS6ID_STATE.DEAD:
                this._onDeaggro();
                this._targetable = false;
                break;
            case BOSS6ID_STATE.TRANSITION:
                this._targetable = false;
                this._singularityStageEnd();
                break;
            case BOSS6ID_STATE.TRANSITION_OUT:
                this._targetable = false;
                break;
        }
        this._state = pState;
    }

    /// <summary>
    /// Each phase except PHASE_0 and PHASE_1 ends the current singularity stage. PHASE_4 also sets
    /// a 7 s crystal phase and spawns laser crystals at offsets from the origin's y.
    /// </summary>
    private void _setBossPhase(BOSS_PHASE pPhase)
    {
        if (pPhase != BOSS_PHASE.PHASE_4)
        {
            this._prevPhase = pPhase;
        }
        this._phase = pPhase;
        switch (this._phase)
        {
            case BOSS_PHASE.PHASE_0:
                break;
            case BOSS_PHASE.PHASE_1:
                break;
            case BOSS_PHASE.PHASE_2:
                this._singularityStageEnd();
                break;
            case BOSS_PHASE.PHASE_3:
                this._singularityStageEnd();
                break;
            case BOSS_PHASE.PHASE_4:
                this._singularityStageEnd();
                this._timerCrystalPhase = 7f;

                // Desecration of 3 or more spawns two crystals, at 110 and 190 past the origin's
                // y; otherwise a single crystal spawns at 150.
                if (ConstantsPlayer.instance.gameData.desecration >= 3)
                {
                    this._spawnLaserCrystal(this._origin.y + 110f);
                    this._spawnLaserCrystal(this._origin.y + 190f);
                }
                else
                {
                    this._spawnLaserCrystal(this._origin.y + 150f);
                }
                break; 
        }
    }

    /// <summary>
    /// Switches to AGGRO and PHASE_1 at once, but component attacks stay paused and the lasers wait
    /// until _timerAwaken's one second runs out in _updateEnemy.
    /// </summary>
    protected virtual void _onAwaken()
    {
        this._doRoar();
        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f);
        this._timerAwaken = 1f;
        this._setState(BOSS6ID_STATE.AGGRO);
        this._setBossPhase(BOSS_PHASE.PHASE_1);
        this._pauseAllComponentAttacks();
    }

    /// <summary>
    /// Mirrors the lasers: laser 1 sits at -35 with _laserAngle1 and laser 2 at +35 with
    /// _laserAngle2.
    /// </summary>
    private void _refreshLaserAngles()
    {
        this._setLaserAngle(null, -EnemyW6BossTheId._LASER_OFFSET_X, EnemyW6BossTheId._LASER_OFFSET_Y, this._laserAngle1);
        this._setLaser2Angle(null, EnemyW6BossTheId._LASER_OFFSET_X, EnemyW6BossTheId._LASER_OFFSET_Y, this._laserAngle2);
    }

    /// <summary>
    /// Starts the in animation and a 2.5 s _timerTransition, then enters TRANSITION, where
    /// _updateEnemy runs the special death animation instead of normal behaviour. PHASE_4 shares
    /// the PHASE_2 animation because _updateEnemy transitions from it only when _prevPhase is
    /// PHASE_2.
    /// </summary>
    protected void _doPhaseTransitionAnimation()
    {
        this._flourishStage = 0;
        this._timerAnimationFlourish = 0f;
        switch (this._phase)
        {
            case BOSS_PHASE.PHASE_1:
                this.animate(ANIM.EnemyWorld6BossPrimalId_transition_p1_to_p2_in);
                this._timerTransition = 2.5f; 
                break;
            case BOSS_PHASE.PHASE_2:
            case BOSS_PHASE.PHASE_4:
                this.animate(ANIM.EnemyWorld6BossPrimalId_transition_p2_to_p3_in);
                this._timerTransition = 2.5f; 
                break;
        }
        this._setState(BOSS6ID_STATE.TRANSITION);
    }

    /// <summary>
    /// Reached from the animation event after the out animation. It moves to the next phase,
    /// refills health, re-registers the boss and returns to AGGRO.
    /// </summary>
    protected void _resolvePhaseTransitionAnimation()
    {
        switch (this._phase)
        {
            case BOSS_PHASE.PHASE_1:
                this._setBossPhase(BOSS_PHASE.PHASE_2);
                // A negative timer makes the next PHASE_2 update enter the first crystal phase
                // straight away.
                this._timerCrystalPhase = -1f;
                this._timerSingularityStage = this._TIMER_BETWEEN_SINGULARITY_STAGES;
                this._doRoar();
                // Health becomes 420 × difficulty + desecration × 60; for difficulty 1 and
                // desecration 2 that is 420 + 120 = 540.
                this._health = ((ConstantsPlayer.instance.gameData.desecration >= 3) ? this._getInitialHealth() : this._getInitialHealth()) * ConstantsPlayer.instance.gameData.difficulty + ConstantsPlayer.instance.gameData.desecration * this._desecrationHealthMultiplier;
                this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p2);
                ConstantsEvent.instance.registerBoss(this, true, 32f);
                this._setState(BOSS6ID_STATE.AGGRO);
                break;
            case BOSS_PHASE.PHASE_2:
            case BOSS_PHASE.PHASE_4:
                this._setBossPhase(BOSS_PHASE.PHASE_3);
                // The first PHASE_3 crystal phase starts one second in. Singularity stages wait
                // twice the PHASE_3 gap, 6 × 2 = 12 s, because the phase is already set.
                this._timerCrystalPhase = 1f;
                this._timerSingularityStage = this._TIMER_BETWEEN_SINGULARITY_STAGES * 2f;
                ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f);
                // Refill without the desecration term: 420 × difficulty.
                this._health = this._getInitialHealth() * ConstantsPlayer.instance.gameData.difficulty;
                this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p3);
                ConstantsEvent.instance.registerBoss(this, true, 32f);
                this._setState(BOSS6ID_STATE.AGGRO);
                break;
        }
    }

    /// <summary>
    /// The flag keeps the kill count from being incremented twice while health stays at zero.
    /// </summary>
    protected void _doDeathId()
    {
        if (this._flagDied)
        {
            return;
        }
        this._flagDied = true;
        ConstantsPlayer.instance.gameData.incrementEnemyKillCount(this.enemyType(), this._specialStatus > 0, this._isBoss());
        this._doDeath(-90f);
    }

    protected override void _onDispose()
    {
        // With the ritual flag set and desecration above 2, disposal unlocks the insanity world
        // and drops the basic boss table; otherwise it drops only gold. Either way the exit is
        // enabled and the final effects play.
        if (ConstantsPlayer.instance.gameData.getFlag(FLAG.RITUAL_COMPLETE) > 0 && ConstantsPlayer.instance.gameData.desecration > 2)
        {
            ConstantsPlayer.instance.gameData.addWorld(WORLD_DEF.WORLD6_BOSS_INSANITY);
            ConstantsEvent.instance.spawnDrop(this._pos.x, this._pos.y + 32f, DROP_TABLE.BASIC_BOSS, this._uniqueIndex);
        }
        else
        {
            ConstantsEvent.instance.spawnDrop(this._pos.x, this._pos.y + 32f, DROP_TABLE.LOTS_OF_GOLD, this._uniqueIndex);
        }
        ConstantsEvent.instance.exitEnable();
        OverlayManager.instance.addExplosionShockwave(this.pos, 0.05f);
        SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_WeaponFireballExplode, 0.85f, true, false, false, 1f);
        this._doDeathSparkEffect();
        ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f);
        // Clears the secondary camera focus only if this boss used the boss camera.
        if (this._useBossCamera)
        {
            SolterexCloud.instance.dispatcher.dispatchEvent(new WMEvent(EVENT.CLEAR_CAMERA_SECONDARY_FOCUS, null));
        }

    }

    protected override void _onDeath()
    {
        // Switches to DEAD, removes both lasers, schedules disposal after 4 s and starts the
        // repeating spark effect.
        this._setState(BOSS6ID_STATE.DEAD);
        this._disposeTimer = 4f;
        this._endLaser2();
        this._endLaser();
        this._timerDeathSpark = 1.3f;
        this._doDeathSparkEffect();
        if (this._batchId != string.Empty)
        {
            // The batch id is cleared after the decrement so the batch is reduced only once.
            ConstantsGameplay.instance.modifyEnemyBatch(this._batchId, -1);
            this._batchId = string.Empty;
        }
    }

    /// <summary>
    /// Pushes one overlay flash to the world_zone overlay, with a random RGB tint (each channel in
    /// 0–1) and a strength from 0.12 to 0.22.
    /// </summary>
    private void _doDeathSparkEffect()
    {
        OverlayManager overlayManager = OverlayManager.instance;
        float red = SolterexCloud.instance.random.getRandomFloat(0f, 1f, string.Empty);
        float green = SolterexCloud.instance.random.getRandomFloat(0f, 1f, string.Empty);
        float blue = SolterexCloud.instance.random.getRandomFloat(0f, 1f, string.Empty);
        float sparkStrength = 0.12f + SolterexCloud.instance.random.getRandomFloat(0f, 0.1f, string.Empty);
        overlayManager.addParams(new OverlayParams(2.5f, -999f, 10f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, red, green, blue, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, sparkStrength, -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f), "world_zone", true);
    }

    protected override void _updateSpecialDeathAnimation(float dt)
    {
        base._updateSpecialDeathAnimation(dt);
        
        // Repeats the spark at random 0.5–1.1 s intervals, counted in enemy time scale so slowed
        // enemy time also slows the sparks.
        this._timerDeathSpark -= dt * ConstantsPlayer.instance.gameData.enemyTimeScale;
        if (this._timerDeathSpark <= 0f)
        {
            this._timerDeathSpark = SolterexCloud.instance.random.getRandomFloat(0.5f, 1.1f, string.Empty);
            this._doDeathSparkEffect();
        }
    }

    /// <summary>
    /// Order matters: the base update runs first and transition states return before any phase
    /// logic. Health checks run before the phase timers, so a zero-health phase transitions instead
    /// of ticking, and the state switch runs last.
    /// </summary>
    protected override void _updateEnemy(float dt)
    {
        base._updateEnemy(dt);
        if (this._state == BOSS6ID_STATE.TRANSITION_OUT)
        {
            return;
        }

        if (this._state == BOSS6ID_STATE.TRANSITION)
        {
            // Plays the special death animation for _timerTransition seconds, then shakes the
            // screen, adds a shockwave and knocks the player back 100 along the boss-to-player
            // angle. It then starts the out animation and moves to TRANSITION_OUT, where
            // _onAnimationEvent completes the change.
            if (this._timerTransition > 0f)
            {
                this._doSpecialDeathAnimation(dt);
                this._timerTransition -= dt;
            }
            else
            {
                ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f);
                OverlayManager.instance.addExplosionShockwave(this.pos, 0.05f);
                SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_WeaponFireballExplode, 0.85f, true, false, false, 1f);
                this._player.takeInteraction(InteractionPacket.pass(INTERACTION.KNOCKBACK, new object[] {"angle", this._calcPlayerAngle(),"amt", 100f}));
                if (this._phase == BOSS_PHASE.PHASE_1)
                {
                    this.animate(ANIM.EnemyWorld6BossPrimalId_transition_p1_to_p2_out);
                }
                else
                {
                    this.animate(ANIM.EnemyWorld6BossPrimalId_transition_p2_to_p3_out);
                }
                this._setState(BOSS6ID_STATE.TRANSITION_OUT);
            }
            return;
        }
        // PHASE_0 does nothing here. PHASE_1 has no crystal timer, so crystal phases begin only in
        // PHASE_2.
        switch (this._phase)
        {
            case BOSS_PHASE.PHASE_0:
                break;
            case BOSS_PHASE.PHASE_1:
                if (this._health <= 0f)
                {
                    this._doPhaseTransitionAnimation();
                    return;
                }
                this._updateSingularityPhaseTimer(dt);
                this._updateAnimationFlourishTimer(dt);
                break;
            case BOSS_PHASE.PHASE_2:
                if (this._health <= 0f)
                {
                    // Desecration of 3 or more opens PHASE_3; otherwise PHASE_2 is the last phase.
                    if (ConstantsPlayer.instance.gameData.desecration >= 3)
                    {
                        this._doPhaseTransitionAnimation();
                        return;
                    }
                    this._doDeathId();
                    return;
                }
                this._updateSingularityPhaseTimer(dt);
                this._updateCrystalPhaseTimer(dt);
                this._updateAnimationFlourishTimer(dt);
                break;
            case BOSS_PHASE.PHASE_3:
                if (this._health <= 0f)
                {
                    this._doDeathId();
                    return;
                }
                this._updateSingularityPhaseTimer(dt);
                this._updateCrystalPhaseTimer(dt);
                this._updateAnimationFlourishTimer(dt);
                break;
            // In the crystal phase only the crystal timer runs, while singularity stages and
            // flourishes wait. Death here follows the rule of the phase it interrupted.
            case BOSS_PHASE.PHASE_4:
                if (this._health <= 0f)
                {
                    if (this._prevPhase == BOSS_PHASE.PHASE_2)
                    {
                        if (ConstantsPlayer.instance.gameData.desecration >= 3)
                        {
                            this._doPhaseTransitionAnimation();
                            return;
                        }
                        this._doDeathId();
                        return;
                    }
                    else
                    {
                        this._doDeathId();
                        return;
                    }
                }
                this._updateCrystalPhaseTimer(dt);
                break;
        }

        switch (this._state)
        {
            case BOSS6ID_STATE.WAIT:
                // Wakes only when the player is within 350, in tiled line of sight, and the boss
                // is visible.
                if (this._quickIsPlayerInRange(EnemyW6BossTheId._AGGRO_RANGE) && this._checkTiledLineOfSight(this._pos.x, this._pos.y, this._player.pos, 0f, 0f) && this._isVisible())
                {
                    this._onAwaken();
                }
                break;
            case BOSS6ID_STATE.AGGRO:
                // Aggro pulses run before the awake check, so they also fire during the one-second
                // wake-up and in PHASE_4.
                if (this._player.pos.y <= this._pos.y + 10f)
                {
                    this._aggroBullet -= dt;
                    if (this._aggroBullet < 0f)
                    {
                        this._aggroBullet = EnemyW6BossTheId._AGGRO_BULLET_TIME;
                        // Pulses spawn at ±offsetX, the horizontal distance minus 10 but never
                        // under 50: a player 200 away gives 190, one 30 away gives 50.
                        float offsetX = Mathf.Max(Mathf.Abs(this._player.pos.x - this._pos.x) - 10f, 50f);

                        this._fireBulletAtTarget(ConstantsBullet.enemyGreenPulse, this._player, offsetX, -5f, TARGET_TYPE.PLAYER, 1f, 3f, 0f);
                        
                        this._fireBulletAtTarget(ConstantsBullet.enemyGreenPulse, this._player, -offsetX, -5f, TARGET_TYPE.PLAYER, 1f, 3f, 0f);
                    }
                }

                // After the one-second wake-up, both lasers start at angles 180 and 0 and
                // component attacks resume.
                if (this._timerAwaken > 0f)
                {
                    this._timerAwaken -= dt;
                    if (this._timerAwaken <= 0f)
                    {
                        this._isAwake = true;
                        this._laserAngle1 = 180f;
                        this._laserAngle2 = 0f;
                        this._fireLaser(null, TARGET_TYPE.PLAYER, 0f, -50f, ConstantsBullet.enemyLaserFastLarge, -1f, 5f);
                        this._fireLaser2(null, TARGET_TYPE.PLAYER, 0f, -50f, ConstantsBullet.enemyLaserFastLarge, -1f, 5f);
                        this._refreshLaserAngles();
                        this._unpauseAllComponentAttacks();
                    }
                }
                if (!this._isAwake)
                {
                    return;
                }
                // Every 2.5 s of an active stage spawns a singularity at the player's position and
                // starts a 1.8 s fire flourish; the stage ends after _SINGULARITIES_PER_STAGE
                // spawns.
                if (this._flagSingularities)
                {
                    this._timerSingularity -= dt;
                    if (this._timerSingularity <= 0f)
                    {
                        switch (this._phase)
                        {
                            case BOSS_PHASE.PHASE_1:
                                this.animate(ANIM.EnemyWorld6BossPrimalId_fire_p1);
                                break;
                            case BOSS_PHASE.PHASE_2:
                                this.animate(ANIM.EnemyWorld6BossPrimalId_fire_in_p2);
                                break;
                            case BOSS_PHASE.PHASE_3:
                                this.animate(ANIM.EnemyWorld6BossPrimalId_fire_in_p3);
                                break;
                        }
                        this._flourishStage = 1;
                        this._timerAnimationFlourish = 1.8f;

                        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_SINGULARITY, this._player.pos.x, this._player.pos.y, PARTICLE_TYPE.NONE, false, false, 
                            new ParticleParams(float.NegativeInfinity, 1, 0f, 0f, 0f, 0f));

                        this._timerSingularity = this._TIMER_BETWEEN_SINGULARITIES;
                        this._singularityCount++;
                        if (this._singularityCount >= this._SINGULARITIES_PER_STAGE)
                        {
                            this._singularityStageEnd();
                        }
                    }
                }
                // No pattern attacks and no velocity changes happen in the crystal phase.
                if (this._phase == BOSS_PHASE.PHASE_4)
                {
                    return;
                }
                this._runAttack(dt);
                // The boss holds still while a pattern is active and tracks the player at speed 22
                // between patterns.
                if (this._attack != BOSS_ATTACK.NONE)
                {
                    this._velocity.to(0f, 0f, 0f);
                }
                else
                {
                    this._dumbTrackPlayer(dt, EnemyW6BossTheId._MOVE_SPEED, 0f);
                    this._facePlayer = true;
                }
                break;
        }
    }

    /// <summary>
    /// Moves a fire flourish from stage 1 to stage 2 after 1.8 s by starting the phase's fire-out
    /// animation; _onAnimationEvent then returns the boss to idle.
    /// </summary>
    private void _updateAnimationFlourishTimer(float dt)
    {
        if (this._flourishStage != 1)
        {
            return;
        }
        this._timerAnimationFlourish -= dt;
        if (this._timerAnimationFlourish < 0f)
        {
            this._flourishStage = 2;
            switch (this._phase)
            {
                case BOSS_PHASE.PHASE_1:
                    this.animate(ANIM.EnemyWorld6BossPrimalId_fire_out_p1);
                    break;
                case BOSS_PHASE.PHASE_2:
                    this.animate(ANIM.EnemyWorld6BossPrimalId_fire_out_p2);
                    break;
                case BOSS_PHASE.PHASE_3:
                    this.animate(ANIM.EnemyWorld6BossPrimalId_fire_out_p3);
                    break;
            }
        }
    }

    /// <summary>
    /// Ticks the cooldown and, once it goes negative, either fires one volley of the current
    /// pattern or, when idle, picks the next pattern. The cooldown is reset to the phase's volley
    /// gap first, and _setBossAttack may override that value.
    /// </summary>
    private void _runAttack(float dt)
    {
        this._attackCooldown -= dt;
        if (this._attackCooldown >= 0f)
        {
            return;
        }
        this._attackCooldown = this._ATTACK_COOLDOWN;
        float arc;
        int divisions;
        float spacing;
        float angleCenter = 90f;
        switch (this._attack)
        {
            case BOSS_ATTACK.NONE:
                // The forced PATTERN_A is used once, then picks are weighted random. This branch
                // returns without firing; the -1 cooldown from _setBossAttack makes the next call
                // fire.
                if (this._attackNext != BOSS_ATTACK.NONE)
                {
                    this._setBossAttack(this._attackNext);
                    this._attackNext = BOSS_ATTACK.NONE;
                }
                else
                {
                    this._setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(EnemyW6BossTheId._ATTACK_WEIGHT_ID, string.Empty));
                }
                return;
            case BOSS_ATTACK.PATTERN_A:
                // The arc is 360 degrees, or 400 on alternate attacks. Its streams are spacing apart:
                // 360 / 3 = 120 in PHASE_2 and PHASE_3, 180 with 2 streams otherwise.
                arc = 360f + this._attackPatternToggle * 40f;
                divisions = ((this._phase == BOSS_PHASE.PHASE_2 || this._phase == BOSS_PHASE.PHASE_3) ? 3 : 2);
                spacing = arc / divisions;
                for (int i = 0; i < Mathf.FloorToInt(divisions); i++)
                {
                    // Two bullets per stream, at fixed angles 45 and 135, with third arguments one
                    // spacing apart; toggled volleys shift by 35. For PHASE_1, toggle 0 and
                    // increment 0, i=0 gives -180 and 0, and i=1 gives 0 and 180.
                    this._fireBulletAngle(ConstantsBullet.enemyGreenLarge, 45f, -arc / 2f + this._attackPatternIncrement + i * spacing - this._attackPatternToggle * EnemyW6BossTheId._LASER_OFFSET_X, 0f, TARGET_TYPE.PLAYER, 1f, -1f, null);
                    this._fireBulletAngle(ConstantsBullet.enemyGreenLarge, 135f, -arc / 2f + spacing + this._attackPatternIncrement + i * spacing - this._attackPatternToggle * EnemyW6BossTheId._LASER_OFFSET_X, 0f, TARGET_TYPE.PLAYER, 1f, -1f, null);
                }
                // Alternates the increment between 0 and half a spacing: with spacing 180 it goes
                // 0, 90, then 180, which resets to 0.
                this._attackPatternIncrement += spacing / 2f;
                if (this._attackPatternIncrement >= spacing)
                {
                    this._attackPatternIncrement = 0f;
                }
                break;
            case BOSS_ATTACK.PATTERN_B:
                // The first volley of the pattern stores the player angle. Toggled patterns aim
                // every volley at it, and untoggled ones centre on 90.
                if (this._attackPatternIncrement == 0)
                {
                    this._attackPatternAngleStorage = this._calcPlayerAngle();
                }
                angleCenter = ((this._attackPatternToggle == 0) ? 90f : this._attackPatternAngleStorage);
                arc = ((this._phase == BOSS_PHASE.PHASE_3) ? 190 : ((this._phase == BOSS_PHASE.PHASE_2) ? 180 : 150));
                divisions = ((this._phase == BOSS_PHASE.PHASE_3) ? 12 : ((this._phase == BOSS_PHASE.PHASE_2) ? 10 : 9));
                spacing = arc / divisions;
                // The loop bound is inclusive, so divisions + 1 bullets cover both arc edges. In
                // PHASE_2: 180 / 10 = 18 degrees apart, 11 bullets from -90 to +90 around the
                // centre.
                for (int j = 0; j <= Mathf.FloorToInt(divisions); j++)
                {
                    // The third argument is the same offset from centre scaled by 0.87. In PHASE_3
                    // the bullets are 190 / 12 ≈ 15.8 degrees apart, 13 in all.
                    this._fireBulletAngle(ConstantsBullet.enemyGreenLarge, angleCenter + (-(arc / 2f) + spacing * j), (-(arc / 2f) + spacing * j) * 0.87f, 0f, TARGET_TYPE.PLAYER, 1f, -1f, null);
                }
                this._attackPatternIncrement += 1f;
                break;
            case BOSS_ATTACK.PATTERN_C:
                if (this._attackPatternIncrement == 0)
                {
                    // The stored centre is 115 or 65 with even odds, chosen on the first volley.
                    this._attackPatternAngleStorage = 90 + ((SolterexCloud.instance.random.getRandomFloat(0f, 1f, string.Empty) < 0.5) ? 25 : -25);
                }
                angleCenter = ((this._attackPatternToggle == 0) ? 90f : this._attackPatternAngleStorage);
                arc = ((this._phase == BOSS_PHASE.PHASE_2 || this._phase == BOSS_PHASE.PHASE_3) ? 180 : 150);
                divisions = ((this._phase == BOSS_PHASE.PHASE_2 || this._phase == BOSS_PHASE.PHASE_3) ? 8 : 6);
                spacing = arc / divisions;
                int k = 0;
                while (k <= Mathf.FloorToInt(divisions))
                {
                    // Fans from 90 + arc/2 down to 90 - arc/2. In PHASE_1 that is 150 / 6 = 25
                    // degrees apart, 7 bullets from 165 to 15.
                    this._fireBulletAngle(ConstantsBullet.enemyGreenLarge, 90f + arc / 2f - spacing * k, -(arc / 2f) + spacing * k, 0f, TARGET_TYPE.PLAYER, 1f, -1f, null);
                    k++;
                }
                this._attackPatternIncrement += 1f;
                break;
        }
        // Post-decrement: the pattern ends on the volley fired when the count was already 0, then
        // the toggle flips and the increment resets for the next pattern.
        int attackCount = this._attackCount;
        this._attackCount = attackCount - 1;
        if (attackCount <= 0)
        {
            this._attackPatternToggle = ((this._attackPatternToggle == 1) ? 0 : 1);
            this._attackPatternIncrement = 0f;
            this._setBossAttack(BOSS_ATTACK.NONE);
        }
    }

    private void _spawnLaserCrystal(float pY)
    {
        // Picks a random x within 40 of the origin at the given y and spawns a laser crystal enemy
        // there with a green warp-in.
        this._workPoint.to(SolterexCloud.instance.random.getRandomFloat(this._origin.x - 40f, this._origin.x + 40f, string.Empty), pY, 0f);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W6_RADIAL_LASER_CRYSTAL, this._workPoint.x, this._workPoint.y, PARTICLE_TYPE.WARP_GREEN_IN, false, false);
    }

    protected override void _onAnimationEvent()
    {
        // In TRANSITION_OUT, the first animation event after the transition timer has run out
        // completes the phase change. In AGGRO, an event with the flourish at stage 2 returns to
        // the phase's idle animation, and events at earlier stages are ignored.
        switch (this._state)
        {
            case BOSS6ID_STATE.TRANSITION_OUT:
                if (this._timerTransition <= 0f)
                {
                    this._resolvePhaseTransitionAnimation();
                }
                break;
            case BOSS6ID_STATE.AGGRO:
                if (this._flourishStage < 2)
                {
                    return;
                }
                this._flourishStage = 0;
                switch (this._phase)
                {
                    case BOSS_PHASE.PHASE_1:
                        this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p1);
                        break;
                    case BOSS_PHASE.PHASE_2:
                        this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p2);
                        break;
                    case BOSS_PHASE.PHASE_3:
                        this.animate(ANIM.EnemyWorld6BossPrimalId_idle_p3);
                        break;
                }
                break;
            case BOSS6ID_STATE.DEAD:
                break;
            default:
                break;
        }
    }

    protected float _fireLaser2(TileEntity pTarget, TARGET_TYPE pTargetTypes, float pOffsetX, float pOffsetY, LaserProp pProp, float pDamageOverride = -1f, float pDamageMod = 1f)
    {
        // Creates the second laser on the first call only; later calls reuse it. The target call
        // receives null, so it returns 0 without changing the laser, and the result is the laser's
        // current angle.
        if (this._laser2 == null)
        {
            this._laser2 = this._fireCustomLaser2(pTarget, pTargetTypes, pProp, pDamageOverride, pDamageMod);
        }
        this._setLaser2Target(null, pOffsetX, pOffsetY);
        return this._laser2.angle;
    }

    protected float _setLaser2Target(TileEntity pTarget, float pOffsetX, float pOffsetY)
    {
        // Returns 0 and changes nothing when the laser or the target is missing.
        if (this._laser2 == null || pTarget == null)
        {
            return 0f;
        }
        this._laser2.setOffset(pOffsetX, pOffsetY);
        this._laser2.setTarget(pTarget);
        return this._laser2.angle;
    }

    protected Laser _fireCustomLaser2(TileEntity pTarget, TARGET_TYPE pTargetTypes, LaserProp pProp, float pDamageOverride = -1f, float pDamageMod = 1f)
    {
        return ConstantsEvent.instance.spawnLaser(this, pTarget, pTargetTypes, pDamageOverride, pDamageMod, pProp, false, false);
    }

    protected float _setLaser2Angle(WMPoint pTarget, float pOffsetX, float pOffsetY, float pAngle = -1f)
    {
        // Returns 0 without setting anything if the second laser does not exist.
        if (this._laser2 == null)
        {
            return 0f;
        }
        this._laser2.setOffset(pOffsetX, pOffsetY);
        this._laser2.setAngle(pTarget, pAngle);
        return this._laser2.angle;
    }

    protected void _endLaser2()
    {
        if (this._laser2 == null)
        {
            return;
        }
        // Marks the laser for deletion and drops the reference so a later _fireLaser2 spawns a new
        // one.
        this._laser2.doDelete = true;
        this._laser2 = null;
    }

    protected override void _onHit()
    {
        // With the brawler cosmetic equipped and the player within 32, a hit sets the punch flag
        // and tests the brawler achievement before the base hit logic runs.
        if (ConstantsPlayer.instance.gameData.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_BRAWLER && this._quickIsPlayerInRange(32f))
        {
            ConstantsPlayer.instance.gameData.setFlag(FLAG.BRAWLER_PUNCH_ID, 1);
            AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.PLAYER_BRAWLER_SPECIAL });
        }
        base._onHit();
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        // Set after the base refresh so the value of 2 replaces whatever the base assigned.
        this._modsAttack.bulletsPerShot = 2;
    }

    /// <summary>
    /// TRANSITION_OUT is left only through _onAnimationEvent; the other states change through
    /// _setState calls on waking, in updates and on death.
    /// </summary>
    private enum BOSS6ID_STATE
    {
        WAIT,
        AGGRO,
        TRANSITION,
        TRANSITION_OUT,
        DEAD
    }

    private enum BOSS_ATTACK
    {
        NONE,
        PATTERN_A,
        PATTERN_B,
        PATTERN_C
    }

    /// <summary>
    /// PHASE_0 is the dormant phase before waking. PHASE_4 is the crystal interlude, entered from
    /// PHASE_2 or PHASE_3 and left back to _prevPhase.
    /// </summary>
    private enum BOSS_PHASE
    {
        PHASE_0,
        PHASE_1,
        PHASE_2,
        PHASE_3,
        PHASE_4
    }
}
