/*
 * Configures a tethered claymore bullet that does not die on wall or entity hits and lasts
 * lifetime 5.
 */
using UnityEngine;

public class BulletPropPlayerSpiral : BulletProp {

	public BulletPropPlayerSpiral() : base (ANIM.Bullets_bullet_claymore, ANIM.Bullets_bullet_bubble_small_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 150;
		rotationSpeed = 500;
		doDieOnWallCollision = false;
		doDieOnEntityCollision = false;
		tether = true;
		tetherDirection = 1;
		// Evaluates to 3 (0.1 × 30); tetherGrowthRate is set separately to 75.
		tetherDistance = 0.1f * 30f;
		tetherGrowthRate = 75f;
		tetherMoveTangent = true;
		radius = 15;
		lifetime = 5;
		overrideSound = SOUND.deathstate_sfx_gameplay_sheen;
		overrideSoundGain = 0.6f;
	}
}
