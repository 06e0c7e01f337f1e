/*
 * Configures an impact burst with lifetime 0.6. Each call to defaultAnimation picks the long or
 * the normal animation variant from a random integer.
 */
using UnityEngine;

public class ParticlePropImpactBurst : ParticleProp 
{
	public ParticlePropImpactBurst() : base()
	{
		this.initLifetime = 0.6f;
		this.initVelocitySpeed = 1;
		this.randomImageAngleRange = 3;
		// This matches the base class default, so the line leaves the flag as it was.
		this.disposeOnAnimationEvent = true;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.IMPACT_BURST; }
	
	public override ANIM defaultAnimation(){ 
		if(SolterexCloud.instance.random.getRandomInt(0, 1) == 1)
			return ANIM.Effects_particle_impact_burst_long;
		else
			return ANIM.Effects_particle_impact_burst;
	}
}
