/*
 * Runs a boss that stays hidden and untargetable while a batch of minions fights, then emerges and
 * cycles through four bullet patterns. The first update in WAIT shakes the screen and moves to
 * AGGRO, which spawns the minions under one batch id. A BATCH_CLOSE event carrying that id starts
 * EMERGE, a three-second timer that ends in AWAKE. AWAKE is the only state here that sets
 * _targetable true, unpauses component attacks and calls _updateAttack each frame. Each pattern
 * step fires, sets the next cooldown and bumps _patternCounterGreater; at three, the pattern moves
 * CRYSTAL, SINGLE, WAVES, SPREAD and back to CRYSTAL.
 */
using UnityEngine;

public class EnemyW1BossCrystalCouncil : EnemyBossBase
{
	private const float   _AGGRO_RANGE                = 150;
	private const float   _MOVE_SPEED                 = 55;
	private const float   _TRANSITION_GIB_PARTICLE_RATE = 0.3f;
	/// <summary>
	/// Tags every minion spawned by _summonCouncil and is matched in _onEventBatchClose, so only
	/// this batch closing triggers emergence.
	/// </summary>
	private const string  _COUNCIL_BATCH_ID           = "crystalcouncilbatch";
	
	private BOSS_PHASE _phase;
	private BOSS_STATE _state;
	private ATTACK_TYPE _attackType;
	
	/// <summary>
	/// Counts finished sub-patterns of the current attack type; _updateAttack switches type once it
	/// reaches 3, and _setAttackType resets it to 0.
	/// </summary>
	private int _patternCounterGreater;
	/// <summary>
	/// Steps by _patternDirection (+1 or -1) within a pattern: it sets the ring width for CRYSTAL
	/// and the sweep position for WAVES.
	/// </summary>
	private int _patternCounter;
	private int _patternDirection;
	/// <summary>
	/// Base aim angle for CRYSTAL rings and the moving sweep angle for WAVES, in the same units as
	/// the +15 and +45 steps added to it.
	/// </summary>
	private float _angleCrystalPattern;
	
	/// <summary>
	/// Scratch points reused on every _findTargetPoint call.
	/// </summary>
	private WMPoint _testPoint1;
	private WMPoint _testPoint2;
	
	/// <summary>
	/// _timerTransition counts down the three seconds of EMERGE; _timerTransitionParticle spaces
	/// its glow particles 0.3 s apart.
	/// </summary>
	private float _timerTransition;
	private float _timerTransitionParticle;
	/// <summary>
	/// Seconds until the next pattern step; _updateAttack only decrements it while it is positive,
	/// so a value driven below zero lets the next call fire.
	/// </summary>
	private float _attackCooldown;
	
	public EnemyW1BossCrystalCouncil(float pX, float pY) : base(pX, pY)
	{
        _pickRandomFacing();
		_animator.speed = 1;
		
		_setState(BOSS_STATE.WAIT);
		
		_activeOffscreen = true;
		_phase							= BOSS_PHASE.PHASE_1;
		// AWAKE calls _unpauseAllComponentAttacks itself, so component attacks are tied to
		// emergence rather than to aggro.
		_flagUnpauseComponentsOnAggro	= false;
		
		_patternCounter			= 0;
		_patternCounterGreater	= 0;
		_patternDirection		= 1;
		_angleCrystalPattern	= 0;
		
		_attackType = ATTACK_TYPE.NONE;
		
		_testPoint1 = new WMPoint(0, 0, 0);
		_testPoint2 = new WMPoint(0, 0, 0);
		
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.BATCH_CLOSE, _onEventBatchClose);
		
		refreshModsAttack();
		
		// Above desecration 0 the boss gains an aimed component attack; refreshModsAttack has
		// already run, so _modsAttack carries fire rate 2, four shots per volley and two bullets
		// per shot.
		if (ConstantsPlayer.instance.gameData.desecration > 0)
		{
			addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
			{
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, _modsAttack, ConstantsBullet.enemyGreenLarge)
			});
		}
	}
	
	public override void refreshModsAttack()
	{
		base.refreshModsAttack();
		
		_modsAttack.fireRate = 2;
		_modsAttack.shotsPerVolley = 4;
		_modsAttack.bulletsPerShot = 2;
	}

    public override void dispose()
    {
        base.dispose();

        _testPoint1 = null;
        _testPoint2 = null;

        SolterexCloud.instance.dispatcher.removeEventListener(EVENT.BATCH_CLOSE, _onEventBatchClose);
    }

    protected override bool _useBossCamera { get { return false; } }
	protected override bool _doBossAggroSound { get { return false; } }

    public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL;
	}
	
	public override BestiaryData bestiaryData()
	{
		bool flagBoss = _isBoss();
		return new BestiaryData(enemyType(), ANIM.Bestiary_w1_boss_crystal_council_big, 1, 20, false, false, 2, flagBoss);
	}

	protected override float _tetherRange { get { return -1f; } }
	
	public override string textTitle() { return "boss_title_w1crystalcouncil"; }
	public override string textDesc()  { return "boss_desc_w1crystalcouncil"; }
	
	protected override SOUND _bossAggroSound()
	{
		return SOUND.deathstate_VO_boss_crystalskeletons_big_laugh;
	}
	
	protected override SOUND _bossDeathSound()
	{
		return SOUND.deathstate_VO_boss_crystalskeletons_big_death;
	}
	
	protected override DROP_TABLE _dropTable()
	{
		return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
	}
	
	protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
	{
		ConstantsEvent.instance.spawnParticle(
			_pos,
			PARTICLE_TYPE.BLOOD_SPLAT,
			float.NegativeInfinity, 15,
			0, 0, 0, -16, 0
		);
		
		ConstantsEvent.instance.spawnParticle(
			_pos,
			PARTICLE_TYPE.BLOOD_FLY,
			float.NegativeInfinity, 6,
			0, 0, 0, -16, 0
		);
		
		ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
	}
	
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld1BossCrystalCouncil, pId, SPRITE.NONE);
	}
	
	/// <summary>
	/// Runs a state's entry actions and then stores it; a call with the current state returns at
	/// once, so entry effects such as the summon or the emerge particles run once per change.
	/// </summary>
	private void _setState(BOSS_STATE pState)
	{
		if(_state == pState) { return; }
		switch (pState)
		{
			case BOSS_STATE.WAIT:
				{
					_targetable = false;
					_onDeaggro();
					animate(ANIM.EnemyWorld1BossCrystalCouncil_hidden);
					_velocity.to(0f, 0f, 0f);
					break;
				}
				
			case BOSS_STATE.AGGRO:
				{
					// The check runs before _onAggro, so the council is summoned only while the
					// boss has not yet aggroed.
					if(!_flagAggro) { _summonCouncil(); }
					_onAggro();
					_targetable = false;
					animate(ANIM.EnemyWorld1BossCrystalCouncil_hidden);
					break;
				}
				
			case BOSS_STATE.EMERGE:
				{
					_timerTransition = 3;
					_timerTransitionParticle = 0;
					ConstantsEvent.instance.screenShake(90, 2, 5, 50, true);
					_addParticle(PARTICLE_TYPE.BLOCK_GREEN_5x5, -1, -1);
					_addParticle(PARTICLE_TYPE.BLOCK_BLUE_5x5, -1, -1);
					_addParticle(PARTICLE_TYPE.BLOCK_PINK_5x5, -1, -1);
					_addParticle(PARTICLE_TYPE.BLOCK_ORANGE_5x5, -1, 0.05f);
					_targetable = false;
					animate(ANIM.EnemyWorld1BossCrystalCouncil_emerge);
					break;
				}

				// When the boss has emerged.
			case BOSS_STATE.AWAKE:
				{
					SolterexCloud.instance.sound.playClip(_bossAggroSound(),1, true, false, false, 1);
					_removeParticle(PARTICLE_TYPE.BLOCK_GREEN_5x5);
					_removeParticle(PARTICLE_TYPE.BLOCK_BLUE_5x5);
					_removeParticle(PARTICLE_TYPE.BLOCK_PINK_5x5);
					_removeParticle(PARTICLE_TYPE.BLOCK_ORANGE_5x5);
					_setAttackType(ATTACK_TYPE.CRYSTAL);
					_targetable = true;
					_unpauseAllComponentAttacks();
					animate(ANIM.EnemyWorld1BossCrystalCouncil_emerge_out);
					break;
				}

            case BOSS_STATE.DEAD:
                {
					_onDeaggro();
					_targetable = false;
					animate(ANIM.EnemyWorld1BossCrystalCouncil_dead);
					break;
                }
		}
		
		_state = pState;
	}
	
	private void _setBossPhase(BOSS_PHASE pPhase)
	{
		_phase = pPhase;
		switch (_phase)
		{
			case BOSS_PHASE.PHASE_1:
				{
					break;
				}
		}
	}
	
	protected override int _collisionWidth() { return 42; }
	/// <summary>
	/// 300 health, or 490 once desecration is above 0.
	/// </summary>
	protected override float _getInitialHealth() { return 300 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 190 : 0); }

	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		
		switch (_phase)
		{
			case BOSS_PHASE.PHASE_1:
				{
					break;
				}
			
			
		}
		
		switch(_state)
		{
			// WAIT lasts one update. AGGRO has no case here, so the boss idles hidden until the
			// batch-close event moves it on.
			case BOSS_STATE.WAIT:
				{
					ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
					_setState(BOSS_STATE.AGGRO);
					break;
				}
				
			case BOSS_STATE.EMERGE:
				{
					_timerTransition -= dt;
					// After the 3 s the state becomes AWAKE; until then a glow particle spawns
					// every 0.3 s at a random offset above and beside the boss.
					if(_timerTransition < 0) { _setState(BOSS_STATE.AWAKE); }
					else
					{
						_timerTransitionParticle -= dt;
						if(_timerTransitionParticle < 0)
						{
							ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.ITEM_PICKUP_GLOW, float.NegativeInfinity, 1, 0, offsetY + SolterexCloud.instance.random.getRandomFloat(-5, -25), SolterexCloud.instance.random.getRandomFloat(-25, 25), 6, 0);
							_timerTransitionParticle = _TRANSITION_GIB_PARTICLE_RATE;
						}
					}
					break;
				}
				
			case BOSS_STATE.AWAKE:
				{
					_facePlayer = true;
					_updateAttack(dt);
					break;
				}
		}
	}
	
	private void _updateAttack(float dt)
	{
		if(_attackCooldown > 0)
		{
			_attackCooldown -= dt;
			return;
		}
		
		// When the type advances here, the new pattern fires in this same call, and its step
		// overwrites the 0.5 s cooldown that _setAttackType just set. That 0.5 s only delays the
		// first CRYSTAL step after AWAKE.
		if(_patternCounterGreater >= 3) { _advanceAttackType(); }
		switch (_attackType)
		{
			case ATTACK_TYPE.SINGLE:
				{
					_advancePatternSingle(dt);
					break;
				}
				
			case ATTACK_TYPE.SPREAD:
				{
					_advancePatternSpread(dt);
					break;
				}
				
			case ATTACK_TYPE.CRYSTAL:
				{
					_advancePatternCrystal(dt);
					break;
				}
				
			case ATTACK_TYPE.WAVES:
				{
					_advancePatternWaves(dt);
					break;
				}
		}
	}
	
	/// <summary>
	/// Resets both counters; CRYSTAL and WAVES also reset the direction to +1. CRYSTAL starts at a
	/// random ring angle between 0 and 45, and WAVES aims its sweep at the player's current angle.
	/// </summary>
	private void _setAttackType(ATTACK_TYPE pType)
	{
		_patternCounterGreater = 0;
		_attackType = pType;
		switch (_attackType)
		{
			case ATTACK_TYPE.SINGLE:
				{
					_patternCounter = 0;
					_attackCooldown = 0.5f;
					break;
				}
				
			case ATTACK_TYPE.SPREAD:
				{
					_patternCounter = 0;
					_attackCooldown = 0.5f;
					break;
				}
				
			case ATTACK_TYPE.CRYSTAL:
				{
					_patternCounter = 0;
					_patternDirection = 1;
					_attackCooldown = 0.5f;
					_angleCrystalPattern = 0 + SolterexCloud.instance.random.getRandomFloat(0, 45);
					break;
				}
				
			case ATTACK_TYPE.WAVES:
				{
					_patternCounter = 0;
					_patternDirection = 1;
					_attackCooldown = 0.5f;
					_angleCrystalPattern = _calcPlayerAngle();
					break;
				}
		}
	}
	
	private void _advanceAttackType()
	{
		switch (_attackType)
		{
			case ATTACK_TYPE.SINGLE:
				{
					_setAttackType(ATTACK_TYPE.WAVES);
					break;
				}
				
			case ATTACK_TYPE.SPREAD:
				{
					_setAttackType(ATTACK_TYPE.CRYSTAL);
					break;
				}
				
			case ATTACK_TYPE.CRYSTAL:
				{
					if(ConstantsPlayer.instance.gameData.desecration > 0)
					{
						_setAttackType(ATTACK_TYPE.SINGLE);
					}
					else
					{
						_setAttackType(ATTACK_TYPE.SINGLE);
					}
					break;
				}
				
			case ATTACK_TYPE.WAVES:
				{
					_setAttackType(ATTACK_TYPE.SPREAD);
					break;
				}
		}
	}
	
	/// <summary>
	/// Fires one bullet at the player, leading the shot when desecration is above 2. The cooldown
	/// shrinks 0.04 s per desecration level, e.g. level 3 gives 0.4 - 0.12 = 0.28 s. Each shot
	/// counts as a finished sub-pattern, so SINGLE lasts three shots.
	/// </summary>
	private void _advancePatternSingle(float dt)
	{
		BulletProp prop;
		
		prop = ConstantsBullet.enemyGreenLarge;
		_fireBulletAngle(
			prop,
			ConstantsPlayer.instance.gameData.desecration > 2 ? _calcPlayerAngleLead() : _calcPlayerAngle(),
			0, 0,
			TARGET_TYPE.PLAYER,
			1f,
			-1f,
			null
		);
		
		_attackCooldown = 0.4f - (ConstantsPlayer.instance.gameData.desecration * 0.04f);
		
		_patternCounterGreater++;
		
		prop = null;
	}
	
	/// <summary>
	/// Same timing as SINGLE, but each step adds a lazy spread of 3 + desecration bullets to the
	/// aimed shot; three volleys end the pattern.
	/// </summary>
	private void _advancePatternSpread(float dt)
	{
		BulletProp prop;
		
		prop = ConstantsBullet.enemyGreenLarge;
		_doFireLazySpread(3 + ConstantsPlayer.instance.gameData.desecration, prop, -999, TARGET_TYPE.PLAYER);
		_fireBulletAngle(
			prop,
			ConstantsPlayer.instance.gameData.desecration > 2 ? _calcPlayerAngleLead() : _calcPlayerAngle(),
			0, 0,
			TARGET_TYPE.PLAYER,
			1f,
			-1f,
			null
		);
		
		_attackCooldown = 0.4f - (ConstantsPlayer.instance.gameData.desecration * 0.04f);
		
		_patternCounterGreater++;
		
		prop = null;
	}
	
	/// <summary>
	/// Fires one bullet every 0.08 s, turning 15 per shot; when |_patternCounter| passes 2 the
	/// sweep reverses and re-aims at the player. The counter is not reset, so the first sweep has 3
	/// shots (counter 1, 2, 3) and later ones 6 (2 down to -3, then -2 up to 3), so WAVES fires 3 +
	/// 6 + 6 = 15 bullets.
	/// </summary>
	private void _advancePatternWaves(float dt)
	{
		BulletProp prop;
		
		prop = ConstantsBullet.enemyGreenLarge;
		float angle = _angleCrystalPattern;
		
		_fireBulletAngle(
			prop,
			angle,
			0, 0,
			TARGET_TYPE.PLAYER,
			1f,
			-1f,
			null
		);
		
		
		_angleCrystalPattern += 15 * _patternDirection;
		
		_attackCooldown = 0.08f;
		
		_patternCounter += _patternDirection;
		if(Mathf.Abs(_patternCounter) > 2)
		{
			_patternDirection *= -1;
			
			_angleCrystalPattern = _calcPlayerAngle();
			
			_patternCounterGreater++;
		}
		
		prop = null;
	}
	
	/// <summary>
	/// Fires a ring of 5 bullets, or 6 above desecration 1, spaced 360/amount apart (72 or 60).
	/// Across a round the counter runs 0, 1, 2, 1, 0, giving side offsets 0, 8, 16, 8, 0; offset 0
	/// fires single bullets and the others fire mirrored pairs. Steps are 0.06 s apart, and the
	/// round-ending step pauses 0.8 - 0.13 × desecration s (0.54 s at level 2).
	/// </summary>
	private void _advancePatternCrystal(float dt)
	{
		float angle = _angleCrystalPattern;
		int amount = 4 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 2 : 1);
		float angleIncement = 360 / amount;
		float angleOffset = 0;
		
		BulletProp prop = ConstantsBullet.enemyGreenLarge;
		int amountIncrementMax = 8;
		int amountPeakMax = 2;
		
		// Uses the counter from before this step's increment.
		angleOffset = (amountIncrementMax * _patternCounter);
		bool roundEnd = _patternCounter == 0 && _patternDirection < 0;
		if(roundEnd)
		{
			_patternDirection = 1;
			_attackCooldown = 0.8f - (ConstantsPlayer.instance.gameData.desecration * 0.13f);
		}
		else if(_patternCounter >= amountPeakMax && _patternDirection > 0) { _patternDirection = -1; }
		
		for(int i = 0; i < amount; i++)
		{
			_workPoint.to(angleOffset, 0f, 0f);
			// Rotating to angle + 90 puts the offset sideways to the shot direction, so each pair
			// flies in parallel on both sides of the ring line.
			_workPoint.rotateTo(angle + 90);
			
			if(angleOffset == 0)
			{
				_fireBulletManual(prop,
					new BulletInfo(this, angle, _pos.x + _workPoint.x, _pos.y + _workPoint.y, -10f, TARGET_TYPE.PLAYER)
				);
			}
			else
			{
				_fireBulletManual(prop,
					new BulletInfo(this, angle, _pos.x + _workPoint.x, _pos.y + _workPoint.y, -10f, TARGET_TYPE.PLAYER)
				);
				
				_fireBulletManual(prop,
					new BulletInfo(this, angle, _pos.x - _workPoint.x, _pos.y - _workPoint.y, -10f, TARGET_TYPE.PLAYER)
				);
			}
			
			angle += angleIncement;
		}
		
		// When the pause above was just set, the round ends, the counter resets and the next ring
		// turns 45°.
		if(roundEnd)
		{
			_patternCounter = 0;
			_patternCounterGreater++;
			_angleCrystalPattern += 45;
		}
		else
		{
			_patternCounter += _patternDirection;
			_attackCooldown = 0.06f;
		}
		
		prop = null;
	}
	
	/// <summary>
	/// Tracks whichever of two points is nearer by Manhattan distance: the boss's x at the player's
	/// y + 32, or the boss's y at the player's x plus 12 × scaleX.
	/// </summary>
	private void _findTargetPoint(float dt, float pSpeed)
	{
		_testPoint1.to(_pos.x,_player.pos.y + 32f, 0f);
		_testPoint2.to(_player.pos.x + 12f * scaleX, _pos.y,0f);
		if(WMMath.manhattanDistance(_testPoint1, _pos) < WMMath.manhattanDistance(_testPoint2, _pos))
		{
			_dumbTrackPoint(dt, _testPoint1, pSpeed, 0);
		}
		else
		{
			_dumbTrackPoint(dt, _testPoint2, pSpeed, 0);
		}
	}

    /// <summary>
    /// Spawns four minions 24 units from the boss at 45, 135, 225 and 315 degrees, and a fifth at
    /// its centre above desecration 1. All share _COUNCIL_BATCH_ID, so their batch closing starts
    /// emergence. _workPoint is reset with to() before each placement because addPoint adds onto
    /// it.
    /// </summary>
    private void _summonCouncil()
    {
        _workPoint.to(24, 0, 0);
        _workPoint.rotateTo(45);
        _workPoint.addPoint(_pos);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_PURPLE, _workPoint.x, _workPoint.y, PARTICLE_TYPE.NONE, false, false, null, _COUNCIL_BATCH_ID);

        _workPoint.to(24, 0, 0);
        _workPoint.rotateTo(135);
        _workPoint.addPoint(_pos);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_GREEN, _workPoint.x, _workPoint.y, PARTICLE_TYPE.NONE, false, false, null, _COUNCIL_BATCH_ID);

        _workPoint.to(24, 0, 0);
        _workPoint.rotateTo(225);
        _workPoint.addPoint(_pos);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_PINK, _workPoint.x, _workPoint.y, PARTICLE_TYPE.NONE, false, false, null, _COUNCIL_BATCH_ID);

        _workPoint.to(24, 0, 0);
        _workPoint.rotateTo(315);
        _workPoint.addPoint(_pos);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_BLUE, _workPoint.x, _workPoint.y, PARTICLE_TYPE.NONE, false, false, null, _COUNCIL_BATCH_ID);

        if (ConstantsPlayer.instance.gameData.desecration > 1)
        {
            _workPoint.to(0, 0, 0);
            _workPoint.addPoint(_pos);
            ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_BLACK, _workPoint.x, _workPoint.y, PARTICLE_TYPE.NONE, false, false, null, _COUNCIL_BATCH_ID);
        }
    }
	
	protected override void _onDeath()
	{
		// Enters DEAD (death animation, untargetable, deaggro) before the base death handling
		// runs.
		_setState(BOSS_STATE.DEAD);
        base._onDeath();
	}
	
	/// <summary>
	/// Any animation event while AWAKE starts the walk animation, replacing emerge_out.
	/// </summary>
	protected override void _onAnimationEvent()
	{
		switch (_state)
		{
			case BOSS_STATE.AWAKE:
			{
				animate(ANIM.EnemyWorld1BossCrystalCouncil_walk);
				break;
			}

			case BOSS_STATE.DEAD:
				{
						break;
				}
		}
	}

    protected override void _onEventBatchClose(WMEvent pEvent)
    {
        // Batch closes with another id are ignored; this one starts EMERGE, whose entry sets the 3
        // s timer.
        if (pEvent.data.getString("id") != _COUNCIL_BATCH_ID) { return; }
		_setState(BOSS_STATE.EMERGE);
    }
    
	private enum ATTACK_TYPE
	{
		NONE, SINGLE, SPREAD, CRYSTAL, WAVES
	}
	
	private enum BOSS_PHASE
	{
		PHASE_1
	}
	
	private enum BOSS_STATE
	{
		WAIT, AGGRO, EMERGE, AWAKE, DEAD
	}
}
