/*
 * Defines green slime effects. The bubble is stationary, with zero speed, offset and lifetime
 * range and no rotation. The splat uses small angle, scale and X offset ranges. Both keep the base
 * lifetime of -1, which the base class marks as looping.
 */
using UnityEngine;

public class ParticlePropGreenSlime : ParticleProp 
{
	public ParticlePropGreenSlime() : base()
	{
		this.randomAnimationSpeedRange = 0.2f;
		this.randomOffsetXRange = 0;
		this.randomOffsetYRange = 0;
		this.initVelocitySpeed = 0;
		this.initVelocityAngle = 0;
		this.allowRotation = false;
		this.randomLifetimeRange = 0;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.GREEN_SLIME_BUBBLE; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_slime_bubbles; }
}

//not a lot of these going out at once so stick with a non-pooled splat
public class ParticlePropGreenSlimeSplat : ParticleProp 
{
	public ParticlePropGreenSlimeSplat() : base()
	{
		this.randomVelocityAngleRange = 10;
		this.randomAnimationSpeedRange = 0.2f;
		this.randomScaleRange = 0.2f;
		this.randomOffsetXRange = 5;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.GREEN_SLIME_SPLAT; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_slime_splat; }
}
