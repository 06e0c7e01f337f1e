/*
 * Runs one pooled visual particle: `init` rolls its scale, lifetime, velocity, image angle and
 * colour from a `ParticleProp`, and `_update` moves it and counts down its delay and lifetime
 * until it sets `doDelete`. A particle either follows a `WMPoint` source (with `pX`/`pY`/`pZ` kept
 * as offsets from it) or gets its own fixed point. Height `_posZ` has no axis of its own. It is
 * folded into the screen y with gravity and bounce, so a particle can hop on the ground.
 * `setReturnFunction` must be called before `dispose`, because `dispose` hands the instance back
 * to its cache through that delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class ParticleBase : TileEntity, ICacheableElement
{
	private const float _GRAVITY = 250.0f;

	private CacheReturn<ICacheableElement> _returnFunction;

	private WMPoint _source;

	private PARTICLE_STATE _state;
	private ParticleProp _prop;

	private float _delay;
	private float _lifetime;

	private float _modX;
	private float _modY;
	private float _modZ;
	private float _velX;
	private float _velY;
	private float _velZ;
	private bool _useGravity;
	private float _posZ;

	public ParticleBase() : base(ENTITY_TYPE.NON_TRACKED, ASSET.Effects, string.Empty, 0, 0, 0, 0, 0, 0, 1)
	{
		// asset set in init
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		_returnFunction = pReturnFunction;
	}

	public ParticleBase init(WMPoint pSource, float pAngle, float pX, float pY, float pDelay, float pOffsetX, float pOffsetY, ParticleProp pProp, int pLayer, float pZ)
	{
		// Same as the full overload with a mid-grey tint of 0.5 in each channel.
		return init(pSource, pAngle, pX, pY, pDelay, pOffsetX, pOffsetY, pProp, pLayer, new Color(0.5f, 0.5f, 0.5f), pZ);
	}

	public ParticleBase init(WMPoint pSource, float pAngle, float pX, float pY, float pDelay, float pOffsetX, float pOffsetY, ParticleProp pProp, int pLayer, Color pColor, float pZ)
	{
		_prop = pProp;

		// Pooled instances are reused, so the delete flag and every motion field below are reset
		// on each init.
		doDelete = false;

		_root.layer = pLayer;

		_modX = 0;
		_modY = 0;
		_modZ = 0;

		_velX = 0;
		_velY = 0;
		_velZ = 0;

		_posZ = 0;

		// With a source, the particle tracks it and the arguments are offsets. Without one, a
		// private point pins it at `pX`/`pY` and `pZ` starts as height.
		if(pSource != null)
		{
			_source = pSource;
			_modX = pX;
			_modY = pY;
			_modZ = pZ;
		}
		else
		{
			_source = new WMPoint(pX, pY);
			_posZ = pZ;
		}

		offsetX = pOffsetX;
		offsetY = pOffsetY;

		// A unit vector along x gives `rotateTo` and `normalizeTo` a non-zero direction, so they
		// set the angle and the speed.
		_velocity.to(1, 0);
		rotationZ = 0;

		_state = PARTICLE_STATE.WAIT;
		_delay = pDelay;

		_pos.to(_source.x + _modX, _source.y + _modY + _posZ + _modZ);

		setColor(pColor.r, pColor.g, pColor.b, 1);

		if(_prop.unscaledTime)
		{
			_animator.updateMode = AnimatorUpdateMode.UnscaledTime;
		}
		else
		{
			_animator.updateMode = AnimatorUpdateMode.Normal;
		}

		// A negative `initLifetime` stores -1. `_update` only counts down positive lifetimes, so
		// such a particle ends only on an animation event or an outside delete.
		if(_prop.initLifetime < 0)
		{
			_lifetime = -1;
		}
		else
		{
			_lifetime = _getRandomFloat(_prop.initLifetime, _prop.randomLifetimeRange);
		}

		scaleX = scaleY = _getRandomFloat(pProp.initScale, _prop.randomScaleRange);

		_animator.speed = _getRandomFloat(1, _prop.randomAnimationSpeedRange);

		alpha = pProp.initAlpha;

		offsetX = _getRandomFloat(pOffsetX, _prop.randomOffsetXRange);
		offsetY = _getRandomFloat(pOffsetY, _prop.randomOffsetYRange);

		float nAngle = 0;

		// A non-negative prop angle wins. Otherwise `allowRotation` uses `pAngle`, or a random
		// 0–360 when `pAngle` is negative infinity. If neither applies, the angle stays 0.
		if(_prop.initVelocityAngle >= 0)
		{
			nAngle = _prop.initVelocityAngle;
		}
		else
		{
			if(_prop.allowRotation)
			{
				if(!float.IsNegativeInfinity(pAngle))
				{
					nAngle = pAngle;
				}
				else
				{
					nAngle = SolterexCloud.instance.random.getRandomFloat(0, 360);
				}
			}
		}

		_velocity.rotateTo(_getRandomFloat(nAngle, _prop.randomVelocityAngleRange));

		_velocity.normalizeTo(_getRandomFloat(_prop.initVelocitySpeed, _prop.randomVelocitySpeedRange));

		if(_prop.forceImageToFollowVelocity)
		{
			rotationZ = _velocity.angle + _prop.initImageAngle;
		}
		else
		{
			rotationZ = _getRandomFloat(_prop.initImageAngle, _prop.randomImageAngleRange);
		}

		_useGravity = _prop.useGravity;
		// A non-zero `initVelZ` starts vertical motion from `pZ`. It only rises or falls if the
		// prop also uses gravity.
		if(_prop.initVelZ != 0)
		{
			_posZ = pZ;
			_velZ = _prop.initVelZ + _getRandomFloat(0, _prop.randomVelZRange);
		}

		// With no delay the particle shows and animates at once. Otherwise it stays hidden in WAIT
		// until `_update` uses up the delay.
		if(_delay <= 0)
		{
			_root.SetActive(true);

			visible = true;
			_state = PARTICLE_STATE.IDLE;

			animate(_prop.defaultAnimation());

			_runTweenIn();
		}
		else
		{
			visible = false;
		}

		_applyColor();

		// The sound plays at init even when the particle itself is delayed.
		if(pProp.sound() != SOUND.NONE)
		{
			SolterexCloud.instance.sound.playClip(pProp.sound(), pProp.soundVol, true);
		}

		return this;
	}

	/// <summary>
	/// Returns `pBase` unchanged when the range is zero or negative. Otherwise it adds a random
	/// value between minus and plus the range, e.g. base 1 with range 0.2 gives 0.8–1.2.
	/// </summary>
	private float _getRandomFloat(float pBase, float pRandomRange)
	{
		if(pRandomRange <= 0)
		{
			return pBase;
		}
		return pBase + SolterexCloud.instance.random.getRandomFloat(-pRandomRange, pRandomRange);
	}

	/// <summary>
	/// Clears the source reference and deactivates the object before handing the instance back to
	/// its cache.
	/// </summary>
	public override void dispose()
	{
		_source = null;

		_root.SetActive(false);

		_returnFunction(this);
	}

	protected override bool _initCollision()
	{
		return false;
	}

	/// <summary>
	/// Depth follows only the source y, the optional y offset and the prop's sort offset, e.g.
	/// 100.6 + 0 + 3 floors to 103. Drift and height are ignored.
	/// </summary>
	protected override int _sortY()
	{
		return Mathf.FloorToInt(_source.y + (_prop.zSortWithOffsetY ? _modY : 0) + _prop.zSortOffset);
	}

	protected override COLLISION[] _collisionArray()
	{
		return TileEntity._COLLISION_NONE;
	}

	public override float timeScale()
	{
		return 1;
	}

	protected override void _update(float dt)
	{
		base._update(dt);

		switch(_state)
		{
			// The delay counts down with raw `dt`, while the lifetime below is scaled by the enemy
			// time scale.
			case PARTICLE_STATE.WAIT:
				_delay -= dt;

				if(_delay <= 0)
				{
					_state = PARTICLE_STATE.IDLE;
					visible = true;

					render(); // for first frame in case it's small / weird / z height / etc

					animate(_prop.defaultAnimation());

					_runTweenIn();
				}
				break;
			case PARTICLE_STATE.IDLE:
				_updateType(dt);
				break;
		}

		// In the last 0.2 of lifetime alpha fades linearly, e.g. 0.1 remaining gives alpha 0.5.
		if(_prop.fadeAlphaOverLifetime && _lifetime < 0.2f)
		{
			alpha = Mathf.Clamp(_lifetime / 0.2f, 0, 1);
		}

		if(_lifetime > 0)
		{
			_lifetime -= dt * ConstantsPlayer.instance.gameData.enemyTimeScale;
			if(_lifetime <= 0)
			{
				doDelete = true;
			}
		}

		// `_velocity` is the velocity. `_velX`/`_velY` accumulate the distance travelled from the
		// anchor.
		_velX += _velocity.x * dt;
		_velY += _velocity.y * dt;

		if(_useGravity)
		{
			// Positive `_posZ` counts as below ground. On crossing 0 it is clamped and the
			// vertical speed is reversed at 55%. Once the rebound is under 10, gravity stops, e.g.
			// a hit at 15 rebounds at -8.25 and the particle settles.
			_velZ += _GRAVITY * dt;
			_posZ += _velZ * dt;
			if(_posZ > 0)
			{
				_posZ = 0;
				_velZ *= -0.55f;

				if(Mathf.Abs(_velZ) < 10)
				{
					_velZ = 0;
					_useGravity = false;
				}
			}
		}

		_pos.to(_source.x + _modX + _velX, _source.y + _modY + _velY + _posZ + _modZ);
	}

	private void _runTweenIn()
	{
		// Drops `offsetY` to a quarter and bounces it back to its value over 0.25s, ending both
		// scales at 1.
		if(_prop.tweenBounceIn)
		{
			float nPosY = offsetY;
			offsetY = offsetY / 4;
			_tween.tween(this, 0.25f, new Dictionary<string, float>()
			{
				{"scaleX", 1},
				{"scaleY", 1},
				{"offsetY", nPosY}
			}, true, EASE.EASE_BOUNCE_OUT);
		}
	}

	private enum PARTICLE_STATE
	{
		WAIT,
		IDLE
	}

	/// <summary>
	/// Per-type motion runs only in IDLE. A blood drip's velocity gains 25 units/s downward in y
	/// each second.
	/// </summary>
	private void _updateType(float dt)
	{
		PARTICLE_TYPE nParticleType = _prop.type();

		switch(nParticleType)
		{
			case PARTICLE_TYPE.BLOOD_DRIP:
				_velocity.y += 25 * dt;
				break;
		}
	}

	protected override void _onAnimationEvent()
	{
		if(_prop.disposeOnAnimationEvent)
		{
			doDelete = true;
		}
	}

	Transform ICacheableElement.rootTransform
	{
		get
		{
			return rootTransform;
		}
	}
}
