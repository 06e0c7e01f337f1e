using UnityEngine;

//a representation of the stuff that makes up a sprite
public class ParticlePropIceRoot : ParticleProp 
{
	//constructor
	public ParticlePropIceRoot() : base()
	{
		//ranged stuff
		this.initVelocityAngle = -90;
		// The -90 set above is a real angle. It is not the -1 value that asks for a source-based
		// direction.
		this.randomVelocityAngleRange = 180;
		this.randomOffsetXRange = 10;
		this.randomOffsetYRange = 10;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.randomVelocitySpeedRange = 20;

		//fade stuff
		this.initLifetime = 0.4f;
		this.initScale = 0.65f;
		this.randomImageAngleRange = 45;
		this.fadeAlphaOverLifetime = false;

	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.ICE_ROOT; }

	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_ice_flake; }
}

//a representation of the stuff that makes up a sprite
public class ParticlePropIceSlow : ParticleProp 
{
	//constructor
	public ParticlePropIceSlow() : base()
	{
		//ranged stuff
		this.randomVelocityAngleRange = -180;
		// initVelocityAngle is not set, so IceSlow keeps -1 and takes its direction from where it
		// comes from, as the pink presets do.
		this.randomOffsetXRange = 10;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.initScale = 0.5f;
		this.fadeAlphaOverLifetime = false;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.ICE_SLOW; }

	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_ice_flake; }
}
