/*
 * Defines small pink square particles, all using the pink 2x2 animation and all fading over their
 * lifetime. The dodge type uses a 180 velocity angle range and lasts 0.8. The large type derives
 * from the small one: the small constructor runs first, then the large constructor overwrites its
 * ranges, speed and lifetime.
 */
using UnityEngine;

public class ParticlePropPinkSquareDodge : ParticleProp 
{
	public ParticlePropPinkSquareDodge() : base()
	{
		//ranged stuff
		this.randomVelocityAngleRange = 180;
		this.randomOffsetXRange = 10;
		this.randomOffsetYRange = 12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = true;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.PINK_SQUARE_DODGE; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_pink_2x2; }
}

/// <summary>
/// Only the type is overridden, so defaultAnimation and fadeAlphaOverLifetime true come from the
/// small square. For example, lifetime goes from 0.6 to 0.7 and speed from 3 to 10.
/// </summary>
public class ParticlePropPinkSquareLarge : ParticlePropPinkSquareSmall 
{
	public ParticlePropPinkSquareLarge() : base()
	{
		//ranged stuff
		this.randomVelocityAngleRange = 10;
		this.randomOffsetXRange = 24;
		this.randomOffsetYRange = 10;
		this.randomScaleRange = 0.2f;

		//init stuff
		this.initVelocitySpeed = 10;
		
		//fade stuff
		this.initLifetime = 0.7f;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.PINK_SQUARE_LARGE; }
}

public class ParticlePropPinkSquareSmall : ParticleProp 
{
	public ParticlePropPinkSquareSmall() : base()
	{
		//ranged stuff
		this.randomVelocityAngleRange = 5;
		this.randomOffsetXRange = 6;
		this.randomOffsetYRange = 6;
		this.randomScaleRange = 0.2f;

		//init stuff
		this.initVelocitySpeed = 3;
		
		//fade stuff
		this.initLifetime = 0.6f;
		this.fadeAlphaOverLifetime = true;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.PINK_SQUARE_SMALL; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_pink_2x2; }
}
