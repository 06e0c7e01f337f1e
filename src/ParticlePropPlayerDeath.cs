/*
 * Configures the player death effect. It only turns off rotation and keeps every other base
 * default, including the looping lifetime.
 */
using UnityEngine;

public class ParticlePropPlayerDeath : ParticleProp 
{
	public ParticlePropPlayerDeath() : base()
	{
		this.allowRotation = false;
	}
	
	public override PARTICLE_TYPE type(){ return PARTICLE_TYPE.PLAYER_DEATH; }
	
	public override ANIM defaultAnimation(){ return ANIM.Effects_player_death; }
}
