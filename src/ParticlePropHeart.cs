/*
 * Configures a heart particle. It moves at velocity angle 90 with speed 10 and a speed range of
 * 10, fades over its 0.8 lifetime, and stays upright because rotation is off.
 */
using UnityEngine;

public class ParticlePropHeart : ParticleProp 
{
	public ParticlePropHeart() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.2f;
		this.randomImageAngleRange = 5;

		//init stuff
		this.initVelocitySpeed = 10;
		this.initVelocityAngle = 90;
		this.initImageAngle = -90;
		this.initScale = 0.8f;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = true;

		//stay vertical
		this.allowRotation = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.HEART; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_heart; }
}
