/*
 * Defines two explosion effects with identical settings: no speed or scale variation, an offset
 * range of 3 on each axis and lifetime 2. They differ only in type and animation.
 */
using UnityEngine;

public class ParticlePropExplosionSmallCentered : ParticleProp 
{
	public ParticlePropExplosionSmallCentered() : base()
	{
		this.randomVelocityAngleRange = 0;
		this.randomOffsetXRange = 3;
		this.randomOffsetYRange = 3;
		this.randomScaleRange = 0;
		this.initVelocitySpeed = 0;
		// Lifetime 2 replaces the base -1, which the base class marks as looping.
		this.initLifetime = 2;
		this.fadeAlphaOverLifetime = false;
		this.disposeOnAnimationEvent = true;
	}

	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.EXPLOSION_SMALL_CENTERED; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_explosion_small_centered; }
}

public class ParticlePropExplosionSmallGeneric : ParticleProp 
{
	public ParticlePropExplosionSmallGeneric() : base()
	{
		this.randomVelocityAngleRange = 0;
		this.randomOffsetXRange = 3;
		this.randomOffsetYRange = 3;
		this.randomScaleRange = 0;
		this.initVelocitySpeed = 0;
		this.initLifetime = 2;
		this.fadeAlphaOverLifetime = false;
		this.disposeOnAnimationEvent = true;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.EXPLOSION_SMALL_GENERIC; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_explosion_small_generic; }
}
