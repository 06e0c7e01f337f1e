/*
 * Defines green fire particles and a red variant. The loop type has no offset or lifetime range
 * and lifetime 3. The small green fire uses offset ranges of 25 and lifetime 18 with a range of 6.
 * The red fire derives from the small green fire and changes only its type and animation.
 */
using UnityEngine;

public class ParticlePropFireGreenLoop : ParticleProp 
{
	public ParticlePropFireGreenLoop() : base()
	{
		this.randomAnimationSpeedRange = 0.2f;
		this.randomOffsetXRange = 0;
		this.randomOffsetYRange = 0;
		this.initVelocityAngle = 0;
		this.allowRotation = false;
		this.initLifetime = 3;
		this.randomLifetimeRange = 0;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.FIRE_GREEN_LOOP; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_small_fire_green_idle; }
}

public class ParticlePropFireGreenSmall : ParticleProp 
{
	public ParticlePropFireGreenSmall() : base()
	{
		this.randomAnimationSpeedRange = 0.2f;
		this.randomOffsetXRange = 25;
		this.randomOffsetYRange = 25;
		this.initVelocityAngle = 0;
		this.allowRotation = false;
		this.initLifetime = 18;
		this.randomLifetimeRange = 6;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.FIRE_GREEN_SMALL; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_small_fire_green; }
}



//you can just change the variables directly, but this could be useful if we have more sprites
//also again proof that this mostly works xD
public class ParticlePropFireRedSmall : ParticlePropFireGreenSmall 
{
	/// <summary>
	/// The body is empty, so every number comes from ParticlePropFireGreenSmall. Editing that class
	/// also changes the red fire.
	/// </summary>
	public ParticlePropFireRedSmall() : base()
	{}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.FIRE_SMALL_RED; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_small_red_fire; }
}
