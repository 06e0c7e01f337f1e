/*
 * Configures a plague damage-over-time particle. It moves at velocity angle 90 with speed 3 and a
 * speed range of 10, and lasts 0.8 without fading.
 */
using UnityEngine;

public class ParticlePropPlagueDoT : ParticleProp 
{
	public ParticlePropPlagueDoT() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;
		
		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 90;
		this.randomVelocitySpeedRange = 10;
		
		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.PLAGUE_DOT; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_plague_dot; }
}
