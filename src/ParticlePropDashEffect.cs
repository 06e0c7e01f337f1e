using UnityEngine;

//a representation of the stuff that makes up a sprite
public class ParticlePropDashEffect : ParticleProp 
{
	//constructor
	public ParticlePropDashEffect() : base()
	{
		// The dash starts at alpha 0, so it stays invisible until something raises the alpha.
		this.initAlpha = 0;
	}

	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.DASH_BLUR; }

	public override ANIM defaultAnimation(){ return ANIM.Effects_dash; }
}
