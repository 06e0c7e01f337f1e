/*
 * Configures two player mortar props in their constructors: a lobbed, target-seeking shell with a
 * shadow and telegraph particle, and the short explosion prop that each new shell creates as its
 * deathProp.
 */
using UnityEngine;

public class BulletPropPlayerMortarChaotic : BulletProp {

	public BulletPropPlayerMortarChaotic () : base (ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		rotationSpeed = 400f;
		rotationRange = 400;
		useLifetimeAsSpeed = true;
		lifetime = 0.8f;
		radius = 20f;
		rotationOffset = 0;
		doEntityCollisions = false;
		doDeathTrigger = true;
		lobHeight = -50;
		seekTarget = true;
		looseTracking = false;
		lockInitialTargetPos = true;
		blindFireRange = 90;
		blindFireRandomVariance = 55;
		spawnTelegraphParticle = true;
		overrideSound = SOUND.DS_SFX_WeaponMortar;
		overrideSoundGain = 0.65f;
		hasShadow = true;
		doDeathTrigger = true;
		// Entity collisions are off on the shell and on in this death prop, which also keeps
		// living after an entity hit for its 0.1 lifetime.
		deathProp = new BulletPropPlayerMortarExplode();
	}

}

public class BulletPropPlayerMortarExplode : BulletProp {

	public BulletPropPlayerMortarExplode()  : base (ANIM.NONE, ANIM.Bullets_bullet_oblong_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 1;
		lifetime = 0.1f;
		radius = 25f;
		doEntityCollisions = true;
		doDieOnEntityCollision = false;
	}
}
