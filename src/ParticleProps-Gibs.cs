/*
 * Defines gib particles that use gravity. Each starts with speed 30 and a speed range of 30, a 360
 * velocity angle range, and a Z velocity of -80 with a range of 20. The three types differ in
 * lifetime, z-sort settings and animation. Meat and skull gibs set zSortOffset to -5 and turn off
 * sorting by Y offset.
 */
using UnityEngine;

public class ParticlePropGibId : ParticleProp 
{
	public ParticlePropGibId() : base()
	{
		this.initVelocitySpeed = 30;
		this.initVelocityAngle = 0;
		this.randomVelocitySpeedRange = 30;
		this.randomVelocityAngleRange = 360;
		this.initVelZ = -80;
		this.randomVelZRange = 20;
		this.initLifetime = 1.7f;
		this.useGravity = true;
		this.fadeAlphaOverLifetime = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.GIB_ID; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_particle_block_pink_5x5; }
}

public class ParticlePropGibMeat : ParticleProp 
{
	public ParticlePropGibMeat() : base()
	{
		this.initVelocitySpeed = 30;
		this.initVelocityAngle = 0;
		this.allowRotation = true;
		this.randomVelocitySpeedRange = 30;
		this.randomVelocityAngleRange = 360;
		this.initVelZ = -80;
		this.randomVelZRange = 20;
		this.initLifetime = 2.6f;
		this.useGravity = true;
		this.fadeAlphaOverLifetime = false;
		this.zSortOffset = -5;
		this.zSortWithOffsetY = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.GIB_MEAT; }
	
	public override ANIM defaultAnimation()
	{
		// Values 0 through 5 each map to one of six meat animations. Any other value reaches the
		// final return, which also gives the sixth animation, so the method always returns a meat
		// animation.
		int r = SolterexCloud.instance.random.getRandomInt(0, 5);

		if(r == 0) return ANIM.Effects_gib_meat_1;
		if(r == 1) return ANIM.Effects_gib_meat_2;
		if(r == 2) return ANIM.Effects_gib_meat_3;
		if(r == 3) return ANIM.Effects_gib_meat_4;
		if(r == 4) return ANIM.Effects_gib_meat_5;
		if(r == 5) return ANIM.Effects_gib_meat_6;

		return ANIM.Effects_gib_meat_6;
	}
}

public class ParticlePropGibSkull : ParticleProp 
{
	public ParticlePropGibSkull() : base()
	{
		this.initVelocitySpeed = 30;
		this.initVelocityAngle = 0;
		this.allowRotation = true;
		this.randomVelocitySpeedRange = 30;
		this.randomVelocityAngleRange = 360;
		this.initVelZ = -80;
		this.randomVelZRange = 20;
		this.initLifetime = 2.4f;
		this.useGravity = true;
		this.fadeAlphaOverLifetime = false;
		this.zSortOffset = -5;
		this.zSortWithOffsetY = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.GIB_SKULL; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_particle_bone_skull; }
}
