using UnityEngine;

public class ParticlePropItemDustPoof : ParticleProp 
{
	public ParticlePropItemDustPoof() : base()
	{
		this.randomAnimationSpeedRange = 0.2f;
		this.randomOffsetXRange = 0;
		this.randomOffsetYRange = 0;
		this.initVelocitySpeed = 0;
		this.initVelocityAngle = 0;
		// Lifetime stays at -1 and speed at 0, so the poof stays put and has no timed end.
		this.allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.DUST_POOF; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_dust_puff; }
}

//an outline that glows with particles around the border of the image, used for item highlights
public class ParticlePropItemPickupGlow : ParticleProp 
{
	public ParticlePropItemPickupGlow() : base()
	{
		// The one-shot glow fades out over 1.85. The loop variant below reuses the same animation
		// but keeps the -1 loop lifetime.
		this.initLifetime = 1.85f;
		this.fadeAlphaOverLifetime = true;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.ITEM_PICKUP_GLOW; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_item_pulse; }
}

//an outline that glows with particles around the border of the image, used for item highlights
public class ParticlePropItemPickupGlowLoop : ParticleProp 
{
	public ParticlePropItemPickupGlowLoop() : base()
	{
		this.randomLifetimeRange = 0;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.ITEM_PICKUP_GLOW_LOOP; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_item_pulse; }
}
