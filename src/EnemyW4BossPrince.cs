/*
 * Runs one of two linked bosses: it idles until the player comes close, then cycles through
 * picking a weighted random attack, dashing toward or away from the player, firing a fixed number
 * of volleys, and resting. The per-frame update drives a small state machine; _setState runs entry
 * actions, _setBossAttack loads the volley count and cooldown, and _runAttack spends them. The
 * static twinSister reference and the twin methods tie its damage, phase and death to the Queen.
 * PHASE_1 begins on awakening and PHASE_2 only when twinPhase is called.
 */
using UnityEngine;

public class EnemyW4BossPrince : EnemyBossBase
{
	enum BOSS_ATTACK { NONE,AIMED,BULLETS,DANCE }
	enum BOSS_PHASE { PHASE_0,PHASE_1,PHASE_2 }
	/// <summary>
	/// _state is WAIT by default, so the first transition out of WAIT runs its entry actions but a
	/// request for WAIT while already there does not.
	/// </summary>
	enum BOSS_PRINCE_STATE { WAIT,AGGRO,DASH,ATTACK_DANCE,DEAD }
	
	private const float _AGGRO_RANGE		= 150f;
	private const string _ATTACK_WEIGHT_ID	= "bossWorld4Princeweight";
	private const float _MOVEMENT_SPEED		= 15f;

	private BOSS_PHASE _phase;
	private BOSS_ATTACK _attack;
	private BOSS_PRINCE_STATE _state;
	
	private float _timerAwaken;
	private bool _isAwake;

	/// <summary>
	/// Delay between volleys within one attack; PHASE_2 BULLETS fires every 0.5 s, everything else
	/// every 0.25 s.
	/// </summary>
	private float _ATTACK_COOLDOWN	
	{
		get { 
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_2:
					switch (_attack)
					{
						case BOSS_ATTACK.BULLETS:
							return 0.5f;
						default:
							return 0.25f;
					}
				default:
					return 0.25f;
			}
		}
	}
	/// <summary>
	/// Rest before the next attack is drawn, shortened once desecration exceeds 1, e.g. 3 s becomes
	/// 2 s outside PHASE_2.
	/// </summary>
	private float _VOLLEY_COOLDOWN
	{
		get {
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_2:
					return ConstantsPlayer.instance.gameData.desecration > 1 ? 1.5f : 2f;
				default:
					return	ConstantsPlayer.instance.gameData.desecration > 1 ? 2f : 3f;
			}
		}

	}
	private int _BULLETS_PER_VOLLEY_AIMED
	{
		get {
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_2:
					return 5;
				default:
					return 3;
			}
		}
	}
	/// <summary>
	/// PHASE_2 uses fewer BULLETS volleys, but each one is fired at the 0.5 s spacing from
	/// _ATTACK_COOLDOWN.
	/// </summary>
	private int _BULLETS_PER_VOLLEY_BULLETS
	{
		get {
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_2:
					return 10;
				default:
					return 20;
			}
		}
	}
	private int _BULLETS_PER_VOLLEY_DANCE
	{
		get {
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_2:
					return 8;
				default:
					return 5;
			}
		}
	}

	private BulletProp _BULLET_TYPE_AIMED	{ get { return ConstantsBullet.mortarFireBounce; } }
	private BulletProp _BULLET_TYPE_BULLETS { get { return ConstantsBullet.enemyGreenShort; } }
	/// <summary>
	/// Alternates the bullet type by the parity of the remaining volley count.
	/// </summary>
	private BulletProp _BULLET_TYPE_DANCE	
	{ 
		get {
			if (_attackCount % 2 == 0)
				return ConstantsBullet.mortarFireBounce;
			else 
				return ConstantsBullet.enemyGreenShort; 
		}
	}
	private float _attackCooldown;
	private int _attackCount;
	
	private float _rootAngle;
	
	private float _deceleration;
	private float _dashSpeed;
	private float _dashAngle;
	
	/// <summary>
	/// Set by other code; _onDamage calls it without a null check, so it must be assigned before
	/// the Prince takes damage.
	/// </summary>
	public static EnemyW4BossQueen twinSister;		//BossQueen
	private bool _twinDead;
	
	public EnemyW4BossPrince (float pX, float pY) : base(pX, pY) 
	{
		_pickRandomFacing ();
		_animator.speed = 1f;

		_attackCooldown = _VOLLEY_COOLDOWN;
		// Since _state already defaults to WAIT, this returns at once without calling _onDeaggro
		// or the idle animation.
		_setState (BOSS_PRINCE_STATE.WAIT);
		_setBossPhase (BOSS_PHASE.PHASE_0);
		
		_activeOffscreen = true;
		
		_timerAwaken = 0f;
		_isAwake = false;

		_activeOffscreen = true;
		
		// Only AIMED (weight 5) and BULLETS (weight 4) are registered, so the weighted draw in
		// _runAttack never yields DANCE.
		SolterexCloud.instance.random.startWeight (_ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight (BOSS_ATTACK.AIMED, 5, _ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight (BOSS_ATTACK.BULLETS, 4, _ATTACK_WEIGHT_ID);
		
		_dashSpeed		= 0f;
		_deceleration	= 0f;
		_dashAngle		= 0f;
		
		_twinDead = false;
		// Links the pair in both directions; the Queen is expected to call twinDeath, twinPhase
		// and twinAggro on this instance.
		EnemyW4BossQueen.twinBrother = this;
	}
	
	public override ENEMY_TYPE enemyType ()
	{
		return ENEMY_TYPE.ENEMY_W4_BOSS_PRINCE;
	}
	
	public override string textTitle ()
	{
		return "boss_title_w4_princeboss";
	}
	
	public override string textDesc ()
	{
		return "boss_desc_w4_princeboss";
	}

	protected override DROP_TABLE _dropTable ()
	{
		return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
	}
	
	protected override void _doDeathEffect (float pAngle = float.PositiveInfinity)
	{
		_doRoar();

		ConstantsEvent.instance.spawnParticle (_pos, PARTICLE_TYPE.BLOOD_SPLAT, 	float.NegativeInfinity, 15, 0f, 0f, 0f, -16f, 0f);
		ConstantsEvent.instance.spawnParticle (_pos, PARTICLE_TYPE.BLOOD_FLY, 	float.NegativeInfinity, 6, 0f, 0f, 0f, -16f, 0f);
		ConstantsEvent.instance.screenShake (90f, 2f, 10f, 50f, true);
	}
	
	protected override int _collisionWidth ()
	{
		return 45;
	}
	
	protected override float _getInitialHealth ()
	{
		return 10000f;
	}
	
	protected override float _tetherRange {
		get {
			return -1f;
		}
	}
	
	public override bool hasShadow
	{
		get {
			return true;
		}
	}
	
	protected override bool _allowRes ()
	{
		return false;
	}

	protected override bool _allowFlee ()
	{
		return false;
	}
	
	/// <summary>
	/// The Prince cannot die from its own health; it dies only after twinDeath has set _twinDead.
	/// </summary>
	protected override bool _allowDeath {
		get {
			return _twinDead;
		}
	}
	
	protected override bool _useBossCamera {
		get {
			return false;
		}
	}
	
	public override float projectileSpawnOffsetX {
		get {
			return 0;
		}
	}

	public override float projectileSpawnOffsetY {
		get {
			return -50;
		}
	}

	protected override void _buildAsset (ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset (ASSET.EnemyWorld4BossPrinceAnim, pId, SPRITE.NONE);
	}
	
	public override BestiaryData bestiaryData ()
	{
		bool bossPortrait = _isBoss ();
		return new BestiaryData(enemyType(), ANIM.Bestiary_w4_boss_prince_idle, 1, 10, false, false, 2f, bossPortrait); 
	}
	
	private void _doRoar ()
	{
	}
	
	/// <summary>
	/// A cooldown of -1 makes the first volley fire on the first _runAttack call after the dash
	/// ends; for NONE it is replaced by the longer rest.
	/// </summary>
	private void _setBossAttack (BOSS_ATTACK pMode)
	{
		_attack = pMode;
		_attackCooldown = -1;
		switch (pMode)
		{
			case BOSS_ATTACK.NONE:
				_attackCooldown = _VOLLEY_COOLDOWN;
				_setState (BOSS_PRINCE_STATE.AGGRO);
				animate(ANIM.EnemyWorld4BossPrinceAnim_idle);
				break;
			case BOSS_ATTACK.AIMED:
				_setState (BOSS_PRINCE_STATE.DASH);

				_attackCount = _BULLETS_PER_VOLLEY_AIMED;
				break;
			case BOSS_ATTACK.BULLETS:
				_setState (BOSS_PRINCE_STATE.DASH);
				_attackCount = _BULLETS_PER_VOLLEY_BULLETS;
				break;
			case BOSS_ATTACK.DANCE:
				_attackCount = _BULLETS_PER_VOLLEY_DANCE;
				break;
		}
	}
	
	protected override void _onDeath ()
	{
		_setState (BOSS_PRINCE_STATE.DEAD);
		base._onDeath ();
	}
	
	protected override void _doFireDeathBullet (BulletProp pProp = null)
	{
	}
	
	/// <summary>
	/// Starts a 1 s grace period during which the AGGRO update returns early, and pauses component
	/// attacks until that timer runs out.
	/// </summary>
	protected virtual void _onAwaken ()
	{
		_doRoar();
		ConstantsEvent.instance.screenShake (90f, 2f, 10f, 50f, true);

		_timerAwaken = 1.0f;
		_setState (BOSS_PRINCE_STATE.AGGRO);
		_setBossAttack (BOSS_ATTACK.NONE);
		_pauseAllComponentAttacks ();
	}

	protected override void _onAggro ()
	{
		_flagAggro = true;
	}
	
	private void _setState (BOSS_PRINCE_STATE pState)
	{
		// Entry actions run only on a real change of state, so repeated calls such as AGGRO from
		// _setBossAttack(NONE) do nothing.
		if (_state == pState)
			return;
		
		switch (pState)
		{
			case BOSS_PRINCE_STATE.WAIT:
				_onDeaggro ();
				animate(ANIM.EnemyWorld4BossPrinceAnim_idle);
				_velocity.to(0f, 0f, 0f);
				break;
			
			case BOSS_PRINCE_STATE.AGGRO:
				_onAggro ();
				break;
			
			// Reads _attack, so _attack must be set before the DASH state is requested, as
			// _setBossAttack does.
			case BOSS_PRINCE_STATE.DASH:
				switch (_attack)
				{
					case BOSS_ATTACK.AIMED:
						_dashAwayPlayer();
						_attackCount = _BULLETS_PER_VOLLEY_AIMED;
						break;
					case BOSS_ATTACK.BULLETS:
						_dashTowardsPlayer();
						_attackCount = _BULLETS_PER_VOLLEY_BULLETS;
						break;
				}
				break;


			case BOSS_PRINCE_STATE.ATTACK_DANCE:
				animate (ANIM.EnemyWorld4BossPrinceAnim_attack_dance);
				break;
			case BOSS_PRINCE_STATE.DEAD:
				_onDeaggro ();
				_targetable = false;
				animate(ANIM.EnemyWorld4BossPrinceAnim_death);
				_velocity.to(0f, 0f, 0f);
				break;
		}
		
		_state = pState;
	}
	
	private void _dashTowardsPlayer ()
	{
		_workPoint.to (1f, 0f, 0f);
		_workPoint.rotateTo (_calcPlayerAngle ());
		_workPoint.normalize ();
		_workPoint.multiply (200f);
		
		_dashAngle = _workPoint.angle;
		_dashSpeed = _workPoint.length;
		_deceleration = -400f;
	}
	
	private void _dashAwayPlayer ()
	{
		_workPoint.to (1f, 0f, 0f);
		_workPoint.rotateTo (_calcPlayerAngle ());
		_workPoint.normalize ();
		// Negating the scale points the vector opposite the player; its length is still 200 and
		// its angle is turned by 180 degrees.
		_workPoint.multiply (-200f);
		
		_dashAngle = _workPoint.angle;
		_dashSpeed = _workPoint.length;
		_deceleration = -400f;
	}
	
	/// <summary>
	/// Only PHASE_2 has side effects; the other phases just change the values returned by the
	/// phase-dependent properties.
	/// </summary>
	private void _setBossPhase (BOSS_PHASE pPhase)
	{
		_phase = pPhase;
		switch (_phase)
		{
			case BOSS_PHASE.PHASE_0:
				break;
			case BOSS_PHASE.PHASE_1:
				break;
			case BOSS_PHASE.PHASE_2:
				_doRoar();
				ConstantsEvent.instance.screenShake (0, 1f, 10f, 50f, true);
				break;
		}
	}

	protected override void _updateEnemy (float dt)
	{
		base._updateEnemy (dt);

		switch (_state)
		{
			case BOSS_PRINCE_STATE.WAIT:
				// Awakening needs all three conditions together: within 150 units, a clear tiled
				// line of sight, and being visible.
				if (_quickIsPlayerInRange(_AGGRO_RANGE) && 
					_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f) && _isVisible())
				{
					_onAwaken();
					_setBossPhase(BOSS_PHASE.PHASE_1);
				}
				break;
			case BOSS_PRINCE_STATE.AGGRO:
				
				// Until the awaken timer expires, the whole AGGRO update is skipped, so there is
				// no movement and no attacks; it runs once, because _isAwake then stays true.
				if (_timerAwaken > 0f && !_isAwake)
				{
					_timerAwaken -= dt;
					if (_timerAwaken <= 0f)
					{
						_isAwake = true;
						_unpauseAllComponentAttacks ();
					}
					else
						return;
				}
				
				// Only the resting NONE attack chases the player at _MOVEMENT_SPEED; during an
				// attack the boss stands still.
				switch (_attack)
				{
					case BOSS_ATTACK.NONE:
						_dumbTrackPlayer(dt, _MOVEMENT_SPEED, 0f);
						_facePlayer = true;	
						break;
					default:
						_velocity.to (0f, 0f, 0f);
						_facePlayer = false;
						break;
				}
				
				_runAttack (dt);
				break;
			
			case BOSS_PRINCE_STATE.DASH:
				_facePlayer = true;
				// With speed 200 and deceleration -400, the dash lasts 0.5 s before the speed
				// drops to zero.
				_dashSpeed += _deceleration * dt;
				
				if (_dashSpeed > 0f)
					_trackAngle (dt, _dashAngle, _dashSpeed, 0f);
				else
				{
					_velocity.to (0f, 0f, 0f);
					switch (_attack)
					{
						case BOSS_ATTACK.AIMED:
							animate (ANIM.EnemyWorld4BossPrinceAnim_attack);
							break;
						case BOSS_ATTACK.BULLETS:
							switch (_phase)
							{
								case BOSS_PHASE.PHASE_1:
									animate (ANIM.EnemyWorld4BossPrinceAnim_attack_strong);
									break;
								case BOSS_PHASE.PHASE_2:
									animate (ANIM.EnemyWorld4BossPrinceAnim_attack_dance);
									break;
							}
							break;
					}
					// After the dash, the AGGRO state runs _runAttack, which fires the volleys
					// loaded by _setBossAttack.
					_setState (BOSS_PRINCE_STATE.AGGRO);
				}
				break;
		}
	}
	
	private void _runAttack (float dt)
	{
		_attackCooldown -= dt;
		// When the cooldown is still at or above zero, nothing happens, including the
		// end-of-attack check below.
		if (_attackCooldown >= 0)
			return;

		_attackCooldown = _ATTACK_COOLDOWN;

		switch (_attack)
		{
			case BOSS_ATTACK.NONE:
				// Returns before the count check, so drawing a new attack does not use up a
				// volley.
				_setBossAttack (SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT_ID));
				return;


			case BOSS_ATTACK.AIMED:
				// BUFF
				if (ConstantsPlayer.instance.gameData.desecration > 2)
				{
					float playerAngle = _calcPlayerAngle();
					// Five shots spread 15 degrees apart, covering the player angle plus or minus
					// 30 degrees.
					for (int i =0; i<5; i++)
					{
						_fireBulletAngle(_BULLET_TYPE_AIMED, playerAngle -30 + 15*i, projectileSpawnOffsetX, 0, TARGET_TYPE.PLAYER, 1f, -1f);
					}
				}
				else
					_fireBulletAtTarget (_BULLET_TYPE_AIMED, _player, projectileSpawnOffsetX, 0, TARGET_TYPE.PLAYER);
				break;
			case BOSS_ATTACK.BULLETS:

				float startAngle;
				float angleIncrement;

				switch (_phase)
				{
					case BOSS_PHASE.PHASE_1:
						angleIncrement = 60f;
						// The ring turns 14 degrees per volley as the count falls; with count 20
						// the six shots go to 220, 160, 100, 40, -20 and -80 degrees.
						startAngle = 14 * _attackCount;
						for (int i=0; i<6 ; i++)
						{
							startAngle-=angleIncrement;
							_fireBulletAngle(ConstantsBullet.enemyGreenShort,
								startAngle, projectileSpawnOffsetX , projectileSpawnOffsetY);
						}
						break;
					case BOSS_PHASE.PHASE_2:

						UnityEngine.Debug.Log ("dance dance dance!");

						angleIncrement = 60f;
						startAngle = 14 * _attackCount;
						// 360 / 60 gives six shots per ring, matching the PHASE_1 pattern.
						for (int i=0; i<(360f/angleIncrement) ; i++)
						{
							startAngle -= angleIncrement;

							// Even counts fire green shots from the vertical spawn offset, odd
							// counts fire mortar shots from offset 0.
							if (_attackCount % 2 == 0)
							{
								_fireBulletAngle(ConstantsBullet.enemyGreenShort, 
								                 startAngle, 
								                 projectileSpawnOffsetX , projectileSpawnOffsetY);
							}
							else
							{
								_fireBulletAngle(_BULLET_TYPE_AIMED, 
								                 startAngle, 
								                 projectileSpawnOffsetX , 0);
							}
						}
						break;
						
				}
				break;

			case BOSS_ATTACK.DANCE:
				break;
		}
		
		// The count is tested before the decrement, so a count of 3 fires four volleys (3, 2, 1,
		// 0) before returning to NONE.
		if (_attackCount-- <= 0)
			_setBossAttack (BOSS_ATTACK.NONE);
	}
	
	/// <summary>
	/// Switches to the looping hold version of the attack animation that matches the current
	/// attack.
	/// </summary>
	protected override void _onAnimationEvent ()
	{
		switch (_attack)
		{
			case BOSS_ATTACK.BULLETS:
				animate (ANIM.EnemyWorld4BossPrinceAnim_attack_strong_hold);
				break;
			case BOSS_ATTACK.AIMED:
				animate (ANIM.EnemyWorld4BossPrinceAnim_attack_hold);
				break;
		}
	}

	public override void refreshModsAttack ()
	{
		base.refreshModsAttack();
		_modsAttack.bulletsPerShot = 2;
	}

	protected override void _onDamage (float pAmt = 0)
	{
		base._onDamage (pAmt);
		// Every hit on the Prince passes half its amount to the Queen.
		twinSister.twinDamage (pAmt * 0.5f);
	}
	
	public void twinDeath ()
	{
		UnityEngine.Debug.Log ("twin death, kill prince");
		// Guards against a second call, which would count the kill twice.
		if (_twinDead)
			return;
		
		_twinDead = true;
		if (enemyType () != ENEMY_TYPE.EMPTY)
			ConstantsPlayer.instance.gameData.incrementEnemyKillCount (_killToCount(), _specialStatus > 0, _isBoss());
		
		_doDeath (float.PositiveInfinity);
	}
	
	/// <summary>
	/// The only path into PHASE_2, which changes volley counts, cooldowns and the BULLETS pattern.
	/// </summary>
	public void twinPhase ()
	{
		UnityEngine.Debug.Log ("prince phase 2)");
		_setBossPhase (BOSS_PHASE.PHASE_2);
	}
	
	/// <summary>
	/// Lets the Queen wake the Prince without the range and sight checks used in WAIT.
	/// </summary>
	public void twinAggro ()
	{
		_onAwaken ();
		_setBossPhase (BOSS_PHASE.PHASE_1);
	}
}
