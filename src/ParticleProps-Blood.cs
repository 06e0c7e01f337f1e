/*
 * Defines blood particles: a fading drip at velocity angle 90, two flying droplets and a splat.
 * BloodFlySmall derives from BloodFly, so it starts from the parent's values and overrides only
 * what it sets. The fly and splat types keep the base -1 looping lifetime.
 */
using UnityEngine;

public class ParticlePropBloodDrip : ParticleProp 
{
	public ParticlePropBloodDrip() : base()
	{
		this.initVelocityAngle = 90;
		this.randomVelocityAngleRange = 70;

		this.initVelocitySpeed = 45;
		this.randomVelocitySpeedRange = 15;

		// Lifetime 0.75 with a range of 0.25 replaces the base looping value of -1.
		this.initLifetime = 0.75f;
		this.randomLifetimeRange = 0.25f;

		this.fadeAlphaOverLifetime = true;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOOD_DRIP; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_blood_drip; }
}

public class ParticlePropBloodFly : ParticleProp 
{
	public ParticlePropBloodFly() : base()
	{
		this.randomVelocityAngleRange = 10;
		this.randomAnimationSpeedRange = 0.2f;
		this.randomOffsetXRange = 5;
		this.randomScaleRange = 0.2f;
		this.initVelocitySpeed = 25;
		this.initImageAngle = 180;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOOD_FLY; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_blood_fly; }
}

public class ParticlePropBloodFlySmall : ParticlePropBloodFly 
{
	/// <summary>
	/// The BloodFly constructor runs first, so these lines overwrite its values. The X offset range
	/// is set to the same 5, and the velocity angle range widens from 10 to 30.
	/// </summary>
	public ParticlePropBloodFlySmall() : base()
	{
		this.randomOffsetXRange = 5;
		this.randomVelocityAngleRange = 30;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOOD_FLY_SMALL; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_blood_fly_small; }
}


//not a lot of these going out at once so stick with a non-pooled blood splat
public class ParticlePropBloodSplat : ParticleProp 
{
	public ParticlePropBloodSplat() : base()
	{
		this.randomVelocityAngleRange = 10;
		this.randomAnimationSpeedRange = 0.2f;
		this.randomScaleRange = 0.2f;
		this.randomOffsetXRange = 5;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOOD_SPLAT; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_blood_splat; }
}
