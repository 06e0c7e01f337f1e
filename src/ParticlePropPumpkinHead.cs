/*
 * Configures a pumpkin head particle at scale 0.5 that moves at velocity angle 270 and fades over
 * 0.8. Both rotation and forceImageToFollowVelocity are turned off.
 */
using UnityEngine;

public class ParticlePropPumpkinHead : ParticleProp 
{
	public ParticlePropPumpkinHead() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.initScale = 0.5f;
		this.randomScaleRange = 0.2f;
		
		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.allowRotation = false;
		this.randomVelocitySpeedRange = 10;
		
		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = true;
		this.forceImageToFollowVelocity = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.PUMPKIN_HEAD; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_pumpkin_head; }
}
