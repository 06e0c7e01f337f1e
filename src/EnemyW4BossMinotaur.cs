/// <summary>
/// Runs a three-phase boss as a state machine. The boss waits until the player is within 200 units
/// with line of sight, then switches between walking toward the player, weighted attack picks, fire
/// volleys and a leap that lands with rings of shots. Each _updateEnemy call first compares health
/// with 66% and 33% of base health to advance the phase, then runs the current BOSS4_STATE. The
/// phase-keyed properties supply the timings and bullet counts. _runAttack runs only in AGGRO and
/// moves the boss into ATTACK_FIRE or JUMP_TELEGRAPH; _onAnimationEvent brings ATTACK_FIRE and
/// JUMP_LAND back to AGGRO, and the desecration level in the game data adds extra shots.
/// </summary>
public class EnemyW4BossMinotaur : EnemyBossBase
{
  private const float _AGGRO_RANGE = 200f;
  private const float _ATTACK_WAIT = 1f;
  private const float _RES_DISTANCE = 150f;
  private const string _ATTACK_WEIGHT = "boss4minotaurweight";
  private const float _MOVEMENT_SPEED = 25f;
  /// <summary>
  /// Set only by _setBossPhase, and _updateEnemy moves it forward one step at a time from PHASE_1;
  /// the shown code never moves it back.
  /// </summary>
  private EnemyW4BossMinotaur.BOSS_PHASE _phase;
  /// <summary>
  /// Current attack plan; NONE means the next expired cooldown picks a new attack from the weight
  /// table.
  /// </summary>
  private EnemyW4BossMinotaur.BOSS_ATTACK _attack;
  private EnemyW4BossMinotaur.BOSS4_STATE _state;
  /// <summary>
  /// Counts down in _runAttack, and the current attack runs once it drops below zero while not
  /// held; _setBossAttack sets -1 so a newly chosen attack runs on the next AGGRO update.
  /// </summary>
  private float _attackCooldown;
  /// <summary>
  /// Repeats left for the current attack; every attack set in _setBossAttack starts at 1, so each
  /// runs once before the next plan is chosen.
  /// </summary>
  private int _attackCount;
  /// <summary>
  /// Working angle for the ring patterns; every pattern that reads it assigns it a starting value
  /// first.
  /// </summary>
  private float _rootAngle;
  /// <summary>
  /// Countdown to the next mortar volley in phases 2 and 3; it is not reset on a phase change, so
  /// phase 3 continues phase 2's countdown.
  /// </summary>
  private float _timerBigBullet;
  /// <summary>
  /// Counts down after a leap lands; once it crosses zero the landing volley and the land animation
  /// run a single time.
  /// </summary>
  private float _timerLandingHold;
  private float _timerJumpTelegraph;
  /// <summary>
  /// Mortar volleys since the last long gap; it carries over from phase 2 into phase 3.
  /// </summary>
  private int _bigBulletCount;
  /// <summary>
  /// While true, _runAttack never gets past the cooldown check, so no attack runs or is picked;
  /// only METEOR sets it.
  /// </summary>
  private bool _holdAttack;
  /// <summary>
  /// Leap speed in units per second on offsetY; negative values move the boss up, and GRAVITY is
  /// added each frame to bring it down.
  /// </summary>
  private float _verticalSpeed;
  /// <summary>
  /// HELLFIRE volleys since the last leap, compared with _HELLFIRE_BEFORE_LEAP_COUNT at the end of
  /// each attack.
  /// </summary>
  private int _hellfireCount;
  /// <summary>
  /// Leap heading, fixed when the jump starts so the boss does not steer in the air.
  /// </summary>
  private float _angle;
  /// <summary>
  /// Leap ground speed, also fixed at takeoff and reused every JUMP frame.
  /// </summary>
  private float _tempSpeed;

  public EnemyW4BossMinotaur(float pX, float pY)
    : base(pX, pY)
  {
    this._pickRandomFacing();
    this._animator.speed = 1f;
    this._timerBigBullet = 1f;
    this._timerJumpTelegraph = 0.5f;
    this._bigBulletCount = 0;
    this._hellfireCount = 0;
    this._timerLandingHold = 3f;
    this._verticalSpeed = 0.0f;
    this._rootAngle = SolterexCloud.instance.random.getRandomFloat(0.0f, 359f, string.Empty);
    this._holdAttack = false;
    // _attack starts as NONE, so the first weighted pick happens about 1 s after aggro.
    this._attackCooldown = 1f;
    this._setState(EnemyW4BossMinotaur.BOSS4_STATE.WAIT);
    this._activeOffscreen = true;
    this._phase = EnemyW4BossMinotaur.BOSS_PHASE.PHASE_1;
    // Sets up the weight table under the same key as _ATTACK_WEIGHT. HELLFIRE is the only entry
    // this class adds, so a pick from NONE yields HELLFIRE, and LEAP comes only from the hellfire
    // count in _runAttack.
    SolterexCloud.instance.random.startWeight("boss4minotaurweight");
    SolterexCloud.instance.random.addWeight(EnemyW4BossMinotaur.BOSS_ATTACK.HELLFIRE, 4.0, "boss4minotaurweight", false);
  }

  public override ENEMY_TYPE enemyType() => ENEMY_TYPE.ENEMY_W4_BOSS_MINOTAUR;

  public override BestiaryData bestiaryData()
  {
    bool isBoss = this._isBoss();
    return new BestiaryData(this.enemyType(), ANIM.Bestiary_w4_boss, 1, 10, false, false, 2f, isBoss);
  }

  protected override float _tetherRange => -1f;

  public override bool hasShadow => true;

  public override string textTitle() => "boss_title_w4hellboss";

  public override string textDesc() => "boss_desc_w4hellboss";

  protected override DROP_TABLE _dropTable()
  {
    // Uses the default boss drop table of the player's current world.
    return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
  }

  protected override SOUND _bossAggroSound() => SOUND.deathstate_VO_boss_puker_laugh;

  protected override SOUND _bossDeathSound() => SOUND.deathstate_VO_boss_puker_death;

  protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
  {
    this._doRoar();
    ConstantsEvent.instance.spawnParticle(this._pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, count: 15);
    ConstantsEvent.instance.spawnParticle(this._pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, count: 6);
    ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f);
  }

  protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
  {
    base._buildAsset(ASSET.EnemyWorld4BossAnim, pId, SPRITE.NONE);
  }

  private void _doRoar()
  {
  }

  /// <summary>
  /// Multiplies by zero, so the horizontal spawn offset is 0 for any scaleX, and the halved uses
  /// below are 0 as well.
  /// </summary>
  public override float projectileSpawnOffsetX => (float) (0.0 * (double) this.scaleX);

  public override float projectileSpawnOffsetY => -50f;

  /// <summary>
  /// Returns 5 s in every phase; _runAttack stores it just before _setBossAttack may overwrite the
  /// cooldown again.
  /// </summary>
  private float _ATTACK_COOLDOWN
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 5f;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 5f;
        default:
          return 5f;
      }
    }
  }

  /// <summary>
  /// How long the boss stays down after a leap before the landing volley and the land animation: 1
  /// s, 2 s, then 5 s by phase.
  /// </summary>
  private float _LEAP_LANDING_HOLD
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 2f;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 5f;
        default:
          return 1f;
      }
    }
  }

  /// <summary>
  /// Crouch time before takeoff: 1 s in phase 1, 0.5 s in phase 2 and 0.75 s in phase 3.
  /// </summary>
  private float _LEAP_TELEGRAPH_DELAY
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 0.5f;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 0.75f;
        default:
          return 1f;
      }
    }
  }

  private int _HELLFIRE_NUM_BULLETS
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 5;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 5;
        default:
          return 5;
      }
    }
  }

  /// <summary>
  /// Gap between mortar shots in _runAttack. Phase 3 uses 0.3 s.
  /// </summary>
  private float _BIG_BULLET_DELAY
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 0.2f;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 0.3f;
        default:
          return 1f;
      }
    }
  }

  /// <summary>
  /// After this many mortar volleys the next gap doubles. For example, phase 2 fires five shots 0.2
  /// s apart, then pauses 0.4 s.
  /// </summary>
  private int _BIG_BULLET_MAX_BEFORE_BREAK => 5;

  /// <summary>
  /// Hellfire volleys needed before a leap replaces the next pick: 5, 4, then 3 by phase.
  /// </summary>
  private int _HELLFIRE_BEFORE_LEAP_COUNT
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 4;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 3;
        default:
          return 5;
      }
    }
  }

  /// <summary>
  /// Shot count for the landing rings and the phase 3 mortar ring. Dividing 360 by it with integer
  /// division gives the spacing: 120 degrees for 3 and 72 for 5.
  /// </summary>
  private int _CIRCLE_NUM_ANGLES
  {
    get
    {
      switch (this._phase)
      {
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
          return 3;
        case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
          return 5;
        default:
          return 5;
      }
    }
  }

  private float _CIRCLE_FIRE_DELAY => this._phase != EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3 ? 0.5f : 0.4f;

  /// <summary>
  /// Clears any hold and sets the cooldown to -1 so the new attack fires on the next AGGRO update;
  /// NONE instead waits 1 s before the next weighted pick.
  /// </summary>
  private void _setBossAttack(EnemyW4BossMinotaur.BOSS_ATTACK pMode)
  {
    this._attack = pMode;
    this._attackCooldown = -1f;
    this._holdAttack = false;
    switch (pMode)
    {
      case EnemyW4BossMinotaur.BOSS_ATTACK.NONE:
        this._attackCooldown = 1f;
        break;
      case EnemyW4BossMinotaur.BOSS_ATTACK.HELLFIRE:
        this._attackCount = 1;
        break;
      case EnemyW4BossMinotaur.BOSS_ATTACK.LEAP:
        this._attackCount = 1;
        break;
      case EnemyW4BossMinotaur.BOSS_ATTACK.METEOR:
        this._attackCount = 1;
        this._holdAttack = true;
        break;
    }
  }

  /// <summary>
  /// Runs a state's entry actions, then records the state. Asking for the current state does
  /// nothing, so calls made every frame cannot restart animations or timers.
  /// </summary>
  private void _setState(EnemyW4BossMinotaur.BOSS4_STATE pState)
  {
    if (this._state == pState)
      return;
    switch (pState)
    {
      case EnemyW4BossMinotaur.BOSS4_STATE.WAIT:
        this._onDeaggro();
        this.animate(ANIM.EnemyWorld4BossAnim_idle);
        this._velocity.to(0.0f, 0.0f, 0.0f);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.AGGRO:
        this._onAggro();
        this.animate(ANIM.EnemyWorld4BossAnim_idle);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP_TELEGRAPH:
        this._velocity.to(0.0f, 0.0f, 0.0f);
        this.animate(ANIM.EnemyWorld4BossAnim_jump_in);
        this._timerJumpTelegraph = this._LEAP_TELEGRAPH_DELAY;
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.ATTACK_FIRE:
        this.animate(ANIM.EnemyWorld4BossAnim_attack_heavy);
        this._velocity.to(0.0f, 0.0f, 0.0f);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP:
        // The boss cannot be targeted while airborne; JUMP_LAND makes it targetable again.
        this._targetable = false;
        this._doCollision = true;
        this.animate(ANIM.EnemyWorld4BossAnim_jump);
        this._verticalSpeed = -500f;
        // Air time follows from the integration in _updateEnemy: offsetY climbs and comes back to
        // 0 after about 2 * 500 / GRAVITY seconds. doubleAirTime is twice that, so the speed is the player
        // range divided by twice the air time. GRAVITY must be positive or the jump never lands.
        float doubleAirTime = (float) (4.0 * (double) -this._verticalSpeed / (double) ConstantsApp.GRAVITY);
        this._angle = this._calcPlayerAngle();
        // For example, if GRAVITY were 1000, doubleAirTime would be 2 s, and a player 300 units
        // away would give a speed of 150.
        this._tempSpeed = this._quickGetPlayerRange() / doubleAirTime;
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP_LAND:
        this._targetable = true;
        this._doCollision = true;
        this._velocity.to(0.0f, 0.0f, 0.0f);
        this.animate(ANIM.EnemyWorld4BossAnim_jump_down);
        this._timerLandingHold = this._LEAP_LANDING_HOLD;
        // Every landing leaves a fissure hazard at the boss position, in every phase.
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_FISSURE, this._pos.x, this._pos.y, PARTICLE_TYPE.NONE);
        ConstantsEvent.instance.screenShake(90f, 1f, 6f, 50f);
        int ringStep = 360 / this._CIRCLE_NUM_ANGLES;
        switch (this._phase)
        {
          case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_1:
            this._rootAngle = 0.0f;
            // The angle grows before each shot, so five shots go out at 72, 144, 216, 288 and 360
            // degrees.
            for (int index = 0; index < this._CIRCLE_NUM_ANGLES; ++index)
            {
              this._rootAngle += ringStep;
              this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
            }
            if (ConstantsPlayer.instance.gameData.desecration > 1)
            {
              // Sixteen steps of 22 degrees from 30 fire oblongs from 52 to 382 degrees.
              this._rootAngle = 30f;
              double oblongStep = 22.0;
              for (int index = 0; index < 16; ++index)
              {
                this._rootAngle += (float) oblongStep;
                this._fireBulletAngle(ConstantsBullet.enemyGreenOblong, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
              }
              break;
            }
            break;
          case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
            this._rootAngle = 0.0f;
            // With 3 angles, the spiral shots go out at 120, 240 and 360 degrees.
            for (int index = 0; index < this._CIRCLE_NUM_ANGLES; ++index)
            {
              this._rootAngle += ringStep;
              this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFireSpiral, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
            }
            if (ConstantsPlayer.instance.gameData.desecration > 1)
            {
              this._rootAngle = 0.0f;
              double oblongStep = 15.0;
              // Twenty-four steps of 15 degrees cover 15 to 360 degrees, one shot every 15
              // degrees.
              for (int index = 0; index < 24; ++index)
              {
                this._rootAngle += (float) oblongStep;
                this._fireBulletAngle(ConstantsBullet.enemyGreenOblong, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
              }
              break;
            }
            break;
          case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
            // A point 50 units from the boss is turned to each pentagram corner, starting at -90
            // and stepping 72 degrees. Each bullet's angle is 36 + 72 * index, so 36, 108, 180,
            // 252 and 324.
            this._workPoint.to(0.0f, 50f, 0.0f);
            this._rootAngle = -90f;
            for (int index = 0; index < this._CIRCLE_NUM_ANGLES; ++index)
            {
              this._workPoint.rotateTo(this._rootAngle);
              this._fireBulletManual(ConstantsBullet.enemySpawnTrailFirePentagram, new BulletInfo(this, 36 + 72 * index, this.x + this._workPoint.x, this.y + this._workPoint.y, 0.0f, TARGET_TYPE.PLAYER, 1f, -1f, null, null, null, 1f));
              this._rootAngle += 72f;
            }
            this._rootAngle = 0.0f;
            // Desecration above 2 fires a denser ring in place of the 15-degree one: 36 shots 11
            // degrees apart, from 11 to 396.
            if (ConstantsPlayer.instance.gameData.desecration > 2)
            {
              double oblongStep = 11.0;
              for (int index = 0; index < 36; ++index)
              {
                this._rootAngle += (float) oblongStep;
                this._fireBulletAngle(ConstantsBullet.enemyGreenOblong, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
              }
            }
            else if (ConstantsPlayer.instance.gameData.desecration > 1)
            {
              double oblongStep = 15.0;
              for (int index = 0; index < 24; ++index)
              {
                this._rootAngle += (float) oblongStep;
                this._fireBulletAngle(ConstantsBullet.enemyGreenOblong, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
              }
            }
            // Only a phase 3 landing spawns the runners.
            this._spawnEntourage();
            break;
        }
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.DEAD:
        this._onDeaggro();
        this._targetable = false;
        this.animate("dead");
        break;
    }
    this._state = pState;
  }

  protected int _ENTOURAGE_COUNT => 5;

  /// <summary>
  /// Places the runners on a circle of radius 25 around the boss, turning the offset by 360 / 5 =
  /// 72 degrees after each spawn.
  /// </summary>
  private void _spawnEntourage()
  {
    this._workPoint.to(25f, 0.0f, 0.0f);
    for (int index = 0; index < this._ENTOURAGE_COUNT; ++index)
    {
      ConstantsEvent.instance.spawnEnemySafe(ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED, this._pos.x + this._workPoint.x, this._pos.y + this._workPoint.y, PARTICLE_TYPE.WARP_ORANGE_IN);
      this._workPoint.rotate(360 / this._ENTOURAGE_COUNT);
    }
  }

  /// <summary>
  /// Entering phase 3 also shakes the screen; _updateEnemy enters each phase only from the one
  /// before it.
  /// </summary>
  private void _setBossPhase(EnemyW4BossMinotaur.BOSS_PHASE pPhase)
  {
    this._phase = pPhase;
    switch (this._phase)
    {
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_1:
        break;
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
        this._doRoar();
        break;
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
        this._doRoar();
        ConstantsEvent.instance.screenShake(0.0f, 1f, 10f, 50f);
        break;
    }
  }

  protected override int _collisionWidth() => 72;

  protected override float _getInitialHealth() => 500f;

  protected override bool _allowRes() => false;

  protected override bool _allowFlee() => false;

  protected override void _updateEnemy(float dt)
  {
    base._updateEnemy(dt);
    // At most one phase step happens per update. A hit from above 66% to below 33% reaches PHASE_2
    // this frame and PHASE_3 on the next. With base health 500, phase 2 starts below 330 and phase
    // 3 below 165.
    switch (this._phase)
    {
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_1:
        if ((double) this._health < (double) this._baseHealth * 0.660000026226044)
        {
          this._setBossPhase(EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2);
          break;
        }
        break;
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
        if ((double) this._health < (double) this._baseHealth * 0.330000013113022)
        {
          this._setBossPhase(EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3);
          break;
        }
        break;
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
        break;
    }
    switch (this._state)
    {
      case EnemyW4BossMinotaur.BOSS4_STATE.WAIT:
        // Aggro needs all three: the player within 200 units, a clear tiled line of sight from the
        // boss position, and the boss visible.
        if (!this._quickIsPlayerInRange(_AGGRO_RANGE) || !this._checkTiledLineOfSight(this._pos.x, this._pos.y, this._player.pos, 0.0f, 0.0f) || !this._isVisible())
          break;
        this._doRoar();
        ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f);
        this._setState(EnemyW4BossMinotaur.BOSS4_STATE.AGGRO);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.AGGRO:
        // Attack logic, including the mortar timers, runs only in AGGRO; ATTACK_FIRE and the leap
        // states pause those timers.
        this._runAttack(dt);
        // The boss stands still while an attack is planned and walks toward the player only while
        // the plan is NONE.
        if (this._attack != EnemyW4BossMinotaur.BOSS_ATTACK.NONE)
        {
          this._velocity.to(0.0f, 0.0f, 0.0f);
          break;
        }
        this._dumbTrackPlayer(dt, _MOVEMENT_SPEED);
        this._facePlayer = true;
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP_TELEGRAPH:
        this._velocity.to(0.0f, 0.0f, 0.0f);
        // Holds the crouch in place until the telegraph time set on entry runs out.
        this._timerJumpTelegraph -= dt;
        if (this._timerJumpTelegraph > 0f)
          break;
        this._setState(EnemyW4BossMinotaur.BOSS4_STATE.JUMP);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP:
        // Speed is updated before position. A negative offsetY means airborne, so reaching 0 or
        // more ends the jump and snaps the boss to the ground.
        this._verticalSpeed += dt * ConstantsApp.GRAVITY;
        this.offsetY += this._verticalSpeed * dt;
        if (this.offsetY >= 0f)
        {
          this.offsetY = 0.0f;
          this._setState(EnemyW4BossMinotaur.BOSS4_STATE.JUMP_LAND);
          break;
        }
        this._trackAngle(dt, this._angle, this._tempSpeed);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP_LAND:
        // A timer at or below zero means the landing volley already ran; this guard keeps it to
        // one per landing while the boss waits for the animation event.
        if (this._timerLandingHold <= 0f)
          break;
        this._timerLandingHold -= dt;
        if (this._timerLandingHold > 0f)
          break;
        // At desecration above 2, 24 mortars go out every 15 degrees, from 15 to 360.
        if (ConstantsPlayer.instance.gameData.desecration > 2)
        {
          this._rootAngle = 0.0f;
          double mortarStep = 15.0;
          for (int index = 0; index < 24; ++index)
          {
            this._rootAngle += (float) mortarStep;
            this._fireBulletAngle(ConstantsBullet.playerMortar, this._rootAngle, this.projectileSpawnOffsetX * 0.5f);
          }
        }
        this.animate(ANIM.EnemyWorld4BossAnim_jump_land);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.ATTACK_FIRE:
        this._velocity.to(0.0f, 0.0f, 0.0f);
        break;
    }
  }

  /// <summary>
  /// Called on each AGGRO update. It first runs the phase 2 or phase 3 mortar timer, then counts
  /// down the cooldown. Once the cooldown drops below zero and nothing holds it, the method either
  /// picks an attack (from NONE) or performs the current one and plans the next.
  /// </summary>
  private void _runAttack(float dt)
  {
    switch (this._phase)
    {
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_1:
        break;
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
        this._timerBigBullet -= dt;
        // Phase 2 fires one mortar at a random heading each time the timer runs out.
        if (this._timerBigBullet <= 0f)
        {
          float pAngle = SolterexCloud.instance.random.getRandomFloat(0.0f, 359f, string.Empty);
          this._fireBulletAngle(ConstantsBullet.playerMortar, pAngle, this.projectileSpawnOffsetX, this.projectileSpawnOffsetY);
          ++this._bigBulletCount;
          if (this._bigBulletCount >= this._BIG_BULLET_MAX_BEFORE_BREAK)
          {
            this._bigBulletCount = 0;
            this._timerBigBullet = this._BIG_BULLET_DELAY * 2f;
            break;
          }
          this._timerBigBullet = this._BIG_BULLET_DELAY;
          break;
        }
        break;
      case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
        this._timerBigBullet -= dt;
        if (this._timerBigBullet <= 0f)
        {
          this._fireBulletAtTarget(ConstantsBullet.playerMortar, this._player, this.projectileSpawnOffsetX);
          float pAngle = SolterexCloud.instance.random.getRandomFloat(0.0f, 359f, string.Empty);
          float ringStep = 360 / this._CIRCLE_NUM_ANGLES;
          this._rootAngle = pAngle;
          for (int index = 0; index < this._CIRCLE_NUM_ANGLES; ++index)
          {
            this._rootAngle += ringStep;
            this._fireBulletAngle(ConstantsBullet.playerMortar, this._rootAngle, this.projectileSpawnOffsetX, this.projectileSpawnOffsetY);
          }
          ++this._bigBulletCount;
          if (this._bigBulletCount >= this._BIG_BULLET_MAX_BEFORE_BREAK)
          {
            this._bigBulletCount = 0;
            this._timerBigBullet = this._BIG_BULLET_DELAY * 2f;
            break;
          }
          this._timerBigBullet = this._BIG_BULLET_DELAY;
          break;
        }
        break;
    }
    this._attackCooldown -= dt;
    if (this._attackCooldown >= 0f || this._holdAttack)
      return;
    // A typical cycle: NONE waits 1 s, the pick sets HELLFIRE with cooldown -1, the next update
    // fires it, and _setBossAttack(NONE) sets the wait to 1 s again.
    this._attackCooldown = this._ATTACK_COOLDOWN;
    float playerAngle = this._calcPlayerAngle();
    switch (this._attack)
    {
      case EnemyW4BossMinotaur.BOSS_ATTACK.NONE:
        // Returns right after the pick, so the chosen attack runs on a later update.
        this._setBossAttack(SolterexCloud.instance.random.getWeight<EnemyW4BossMinotaur.BOSS_ATTACK>("boss4minotaurweight", string.Empty));
        return;
      case EnemyW4BossMinotaur.BOSS_ATTACK.HELLFIRE:
        // Entering ATTACK_FIRE stops _runAttack until the animation event returns the boss to
        // AGGRO.
        this._setState(EnemyW4BossMinotaur.BOSS4_STATE.ATTACK_FIRE);
        switch (this._phase)
        {
          case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_1:
            // Phase 1 fires one aimed shot; desecration above 0 adds two shots 30 degrees to
            // either side of the player angle.
            this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFire, this._player, this.projectileSpawnOffsetX);
            if (ConstantsPlayer.instance.gameData.desecration > 0)
            {
              this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle - 30f, this.projectileSpawnOffsetX);
              this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle + 30f, this.projectileSpawnOffsetX);
              break;
            }
            break;
          case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_2:
            // Desecration above 1 adds two tracking shots at -121 and +120 degrees from the
            // player; the three-shot fan 30 degrees apart always fires.
            if (ConstantsPlayer.instance.gameData.desecration > 1)
            {
              this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFireTracking, this._player, this.projectileSpawnOffsetX, 0.0f, TARGET_TYPE.PLAYER, 1f, -1f, -121f);
              this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFireTracking, this._player, this.projectileSpawnOffsetX, angleOffset: 120f);
            }
            this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle - 30f, this.projectileSpawnOffsetX);
            this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle, this.projectileSpawnOffsetX);
            this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle + 30f, this.projectileSpawnOffsetX);
            break;
          case EnemyW4BossMinotaur.BOSS_PHASE.PHASE_3:
            // Five shots relative to the player at -120, -90, 0, 90 and 120 degrees, with the two
            // at ±90 tracking; desecration above 0 adds two more at ±150.
            this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFire, this._player, this.projectileSpawnOffsetX, angleOffset: -120f);
            this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFireTracking, this._player, this.projectileSpawnOffsetX, angleOffset: -90f);
            this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFire, this._player, this.projectileSpawnOffsetX);
            this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFireTracking, this._player, this.projectileSpawnOffsetX, angleOffset: 90f);
            this._fireBulletAtTarget(ConstantsBullet.enemySpawnTrailFire, this._player, this.projectileSpawnOffsetX, angleOffset: 120f);
            if (ConstantsPlayer.instance.gameData.desecration > 0)
            {
              this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle - 150f, this.projectileSpawnOffsetX);
              this._fireBulletAngle(ConstantsBullet.enemySpawnTrailFire, playerAngle + 150f, this.projectileSpawnOffsetX);
              break;
            }
            break;
        }
        ++this._hellfireCount;
        break;
      case EnemyW4BossMinotaur.BOSS_ATTACK.LEAP:
        // Only starts the crouch; _updateEnemy then runs the jump and the landing volley.
        this._setState(EnemyW4BossMinotaur.BOSS4_STATE.JUMP_TELEGRAPH);
        break;
      case EnemyW4BossMinotaur.BOSS_ATTACK.METEOR:
        break;
    }
    // Every attack starts with a count of 1, so this reaches 0 each time and the next plan is
    // chosen: LEAP once enough hellfires have built up, otherwise NONE. In phase 1 the fifth
    // hellfire leads to a leap on the next AGGRO update.
    --this._attackCount;
    if (this._attackCount > 0)
      return;
    if (this._hellfireCount >= this._HELLFIRE_BEFORE_LEAP_COUNT)
    {
      this._hellfireCount = 0;
      this._setBossAttack(EnemyW4BossMinotaur.BOSS_ATTACK.LEAP);
    }
    else
      this._setBossAttack(EnemyW4BossMinotaur.BOSS_ATTACK.NONE);
  }

  protected override void _onDeath()
  {
    // Switches to DEAD before the base death handling runs.
    this._setState(EnemyW4BossMinotaur.BOSS4_STATE.DEAD);
    base._onDeath();
  }

  protected override void _onAnimationEvent()
  {
    // Animation events end ATTACK_FIRE and JUMP_LAND; events in any other state are ignored.
    switch (this._state)
    {
      case EnemyW4BossMinotaur.BOSS4_STATE.ATTACK_FIRE:
        this._setState(EnemyW4BossMinotaur.BOSS4_STATE.AGGRO);
        break;
      case EnemyW4BossMinotaur.BOSS4_STATE.JUMP_LAND:
        this._setState(EnemyW4BossMinotaur.BOSS4_STATE.AGGRO);
        break;
    }
  }

  /// <summary>
  /// WAIT is the first member, so it is the value _state holds before any call.
  /// </summary>
  private enum BOSS4_STATE
  {
    WAIT,
    AGGRO,
    JUMP_TELEGRAPH,
    JUMP,
    JUMP_LAND,
    ATTACK_FIRE,
    ATTACK_METEOR,
    DEAD,
  }

  private enum BOSS_ATTACK
  {
    NONE,
    HELLFIRE,
    METEOR,
    LEAP,
  }

  private enum BOSS_PHASE
  {
    PHASE_1,
    PHASE_2,
    PHASE_3,
  }
}
