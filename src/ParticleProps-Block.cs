/*
 * Defines square block particles in blue, green, orange and pink at two sizes, plus an entropy
 * damage-over-time particle. The blue, green and orange blocks share identical numbers: velocity
 * angle 270, speed 3, speed range 10 and lifetime 0.8. They differ only in type and animation. The
 * entropy particle uses the same numbers except velocity angle 90. The pink blocks keep the base
 * velocity angle and widen the X offset range to 10. None of these types fades over its lifetime.
 */
using UnityEngine;

/// <summary>
/// Blue 3x3 holds the values that the blue 5x5, green and orange blocks repeat exactly, so a tuning
/// change must be copied into each of them.
/// </summary>
public class ParticlePropBlockBlue3x3 : ParticleProp 
{
	public ParticlePropBlockBlue3x3() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_BLUE_3x3; }

	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_blue_3x3; }
}

/// <summary>
/// Identical to the blue 3x3 except for its type and animation.
/// </summary>
public class ParticlePropBlockBlue5x5 : ParticleProp 
{
	public ParticlePropBlockBlue5x5() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_BLUE_5x5; }

	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_blue_5x5; }
}

/// <summary>
/// Velocity angle 90 is the only value that differs from the blocks, which use 270.
/// </summary>
public class ParticlePropEntropyDoT : ParticleProp 
{
	public ParticlePropEntropyDoT() : base()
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
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.ENTROPY_DOT; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_entropy_dot; }
}

/// <summary>
/// Green blocks repeat the blue block values exactly.
/// </summary>
public class ParticlePropBlockGreen3x3 : ParticleProp 
{
	public ParticlePropBlockGreen3x3() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_GREEN_3x3; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_green_3x3; }
}

public class ParticlePropBlockGreen5x5 : ParticleProp 
{
	public ParticlePropBlockGreen5x5() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_GREEN_5x5; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_green_5x5; }
}

/// <summary>
/// Orange blocks repeat the blue block values exactly.
/// </summary>
public class ParticlePropBlockOrange3x3 : ParticleProp 
{
	public ParticlePropBlockOrange3x3() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_ORANGE_3x3; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_orange_3x3; }
}

public class ParticlePropBlockOrange5x5 : ParticleProp 
{
	public ParticlePropBlockOrange5x5() : base()
	{
		//ranged stuff
		this.randomOffsetXRange = 5f;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.initVelocityAngle = 270;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_ORANGE_5x5; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_orange_4x4; }
}

/// <summary>
/// Pink blocks do not set initVelocityAngle, so it stays at the base -1. Per the base class
/// comment, -1 means the system picks an angle toward the direction the particle comes from. They
/// set a velocity angle range of -180 instead.
/// </summary>
public class ParticlePropBlockPink3x3 : ParticleProp 
{
	public ParticlePropBlockPink3x3() : base()
	{
		//ranged stuff
		this.randomVelocityAngleRange = -180;
		this.randomOffsetXRange = 10;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_PINK_3x3; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_pink_3x3; }
}

/// <summary>
/// Pink 5x5 repeats the pink 3x3 values with its own type and animation.
/// </summary>
public class ParticlePropBlockPink5x5 : ParticleProp 
{
	public ParticlePropBlockPink5x5() : base()
	{
		//ranged stuff
		this.randomVelocityAngleRange = -180;
		this.randomOffsetXRange = 10;
		this.randomOffsetYRange = -12;
		this.randomScaleRange = 0.3f;

		//init stuff
		this.initVelocitySpeed = 3;
		this.randomVelocitySpeedRange = 10;

		//fade stuff
		this.initLifetime = 0.8f;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.BLOCK_PINK_5x5; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_particle_block_pink_5x5; }
}
