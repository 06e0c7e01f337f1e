/*
 * Configures a small flying bone particle. It starts with speed 25 and image angle 180, and has
 * lifetime 18 with a lifetime range of 6 instead of the base class's looping -1.
 */
using UnityEngine;

public class ParticlePropBonesFlySmall : ParticleProp 
{
	public ParticlePropBonesFlySmall() : base()
	{
		//random values
		this.randomVelocityAngleRange = 10;
		this.randomAnimationSpeedRange = 0.2f;
		this.randomScaleRange = 0.2f;
		this.randomOffsetXRange = 24f;
		this.randomOffsetYRange = 10;

		//initial values
		this.initVelocitySpeed = 25;
		this.initLifetime = 18;
		this.randomLifetimeRange = 6;
		this.initImageAngle = 180;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BONES_FLY_SMALL; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_bone; }
}
