/*
 * Configures a stationary green ground-target circle. Speed, velocity angle and offset ranges are
 * zeroed and rotation is off, so only animation speed varies.
 */
using UnityEngine;

public class ParticlePropGroundTargetCircleGreen : ParticleProp 
{
	public ParticlePropGroundTargetCircleGreen() : base()
	{
		this.randomAnimationSpeedRange = 0.2f;
		this.randomOffsetXRange = 0;
		this.randomOffsetYRange = 0;
		this.initVelocitySpeed = 0;
		this.initVelocityAngle = 0;
		this.allowRotation = false;
		// Lifetime stays at the base -1, which the base class marks as looping.
		this.randomLifetimeRange = 0;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_groundtarget_circle_green; }
}
