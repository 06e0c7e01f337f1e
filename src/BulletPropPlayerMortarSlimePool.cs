/*
 * Configures a smaller mortar shell with the same settings pattern as the chaotic mortar, carrying
 * a BulletPropSpawnInstantSlimePool as its death prop.
 */
using UnityEngine;

public class BulletPropPlayerMortarSlimePool : BulletProp {

	public BulletPropPlayerMortarSlimePool()  : base (ANIM.NONE, ANIM.Bullets_bullet_oblong_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		rotationSpeed = 400f;
		rotationRange = 400;
		useLifetimeAsSpeed = true;
		lifetime = 0.25f;
		radius = 20f;
		rotationOffset = 0;
		doEntityCollisions = false;
		doDeathTrigger = true;
		lobHeight = -20;
		seekTarget = true;
		looseTracking = false;
		lockInitialTargetPos = true;
		// Against the chaotic mortar's 90 and 55, lobHeight -50 and lifetime 0.8, this shell uses
		// shorter blind-fire values, a shallower lob and a shorter flight.
		blindFireRange = 28;
		blindFireRandomVariance = 9;
		spawnTelegraphParticle = true;
		overrideSound = SOUND.DS_SFX_WeaponMortar;
		overrideSoundGain = 0.65f;
		hasShadow = true;
		doDeathTrigger = true;
		deathProp = new BulletPropSpawnInstantSlimePool();
	}
}
