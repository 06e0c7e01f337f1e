/*
 * Configures a non-rotating potion effect that bounces in and lasts 2.5. It does not override
 * defaultAnimation, so the base ANIM.NONE is returned.
 */
using UnityEngine;

public class ParticlePropPotionDrink : ParticleProp 
{
	public ParticlePropPotionDrink() : base()
	{
		this.allowRotation = false;
		this.tweenBounceIn = true;
		this.initLifetime = 2.5f;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.POTION_DRINK; }
}
