/*
 * Configures a melee punch with fixed velocity angle and scale, a small X offset range and varied
 * animation speed. It keeps the base looping lifetime.
 */
using UnityEngine;

public class ParticlePropMeleePunch : ParticleProp 
{
	public ParticlePropMeleePunch() : base()
	{
		this.randomVelocityAngleRange = 0;
		this.randomAnimationSpeedRange = 0.2f;
		this.randomScaleRange = 0;
		this.randomOffsetXRange = 5;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.MELEE_PUNCH; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_melee_punch; }
}
