using UnityEngine;

//a representation of the stuff that makes up a sprite
public class ParticlePropSkullWhite : ParticleProp 
{
	//constructor
	public ParticlePropSkullWhite() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;
		
		//init stuff
		this.initVelocitySpeed = 3;
		// These numbers copy the block presets, so later changes to those presets are not picked
		// up here.
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;
		
		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.SKULL_WHITE; }

	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_bone_skull; }
}
