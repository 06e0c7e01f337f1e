/*
 * Six particle property classes, one "In" and one "Out" per colour, each fixing a PARTICLE_TYPE
 * and a default ANIM and switching off rotation in its constructor. The three "Out" classes also
 * override sound() with the same teleport sound. The "In" classes inherit whatever sound
 * ParticleProp returns.
 */
using UnityEngine;

public class ParticlePropWarpGreenIn : ParticleProp {
	public ParticlePropWarpGreenIn() {
		// Set in the constructor so the value is in place before any caller reads it; all six
		// classes do the same.
		allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.WARP_GREEN_IN; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_warpgreenin; }
}
public class ParticlePropWarpGreenOut : ParticleProp {
	public ParticlePropWarpGreenOut() {
		allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.WARP_GREEN_OUT; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_warpgreenout; }
	
	/// <summary>
	/// Only the Out variants override sound(), and all three return this same value; the In
	/// variants fall back to the base ParticleProp result.
	/// </summary>
	public override SOUND sound() { return SOUND.deathstate_sfx_enemies_teleport; }
}
public class ParticlePropWarpOrangeIn : ParticleProp {
	public ParticlePropWarpOrangeIn() {
		allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.WARP_ORANGE_IN; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_warporangein; }
}
public class ParticlePropWarpOrangeOut : ParticleProp {
	public ParticlePropWarpOrangeOut() {
		allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.WARP_ORANGE_OUT; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_warporangeout; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_enemies_teleport; }
}
public class ParticlePropWarpPinkIn : ParticleProp {
	public ParticlePropWarpPinkIn() {
		allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.WARP_PINK_IN; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_warppinkin; }
}
public class ParticlePropWarpPinkOut : ParticleProp {
	public ParticlePropWarpPinkOut() {
		allowRotation = false;
	}
	
	public override PARTICLE_TYPE type() { return PARTICLE_TYPE.WARP_PINK_OUT; }
	
	public override ANIM defaultAnimation() { return ANIM.Effects_warppinkout; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_enemies_teleport; }
}
