/*
 * Defines the pink family of player bullets as constructor-only BulletProp settings: a spinning
 * entropy damage-over-time dot, plain main and secondary shots, plague shots whose status carries
 * a plague death proc, and the slower death-proc bullets. Variants differ only in animation,
 * speed, rotation, lifetime, damageMod, immunityCount and the StatusBase they attach.
 */
using UnityEngine;

public class BulletPropPlayerPinkDot : BulletProp {

	public BulletPropPlayerPinkDot() : base (ANIM.Bullets_bullet_black_idle, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 175f;
		rotationSpeed = 950f;
		rotationRange = 360f;
		overrideSound = SOUND.DS_SFX_WeaponEntropic;
		overrideSoundGain = 0.15f;
		scale = 1.5f;
		immunityCount = 2;
		// Only this bullet applies DOT_ENTROPY; its immunityCount of 2 matches the super plague
		// shot and both death-proc bullets.
		statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.DOT_ENTROPY, 5f, 26, DEATH_PROC.NONE, 1f, 0f, 0.5f, false) };
	}

}

public class BulletPropPlayerPinkMain : BulletProp {

	public BulletPropPlayerPinkMain()  : base (ANIM.Bullets_bullet_oblong, ANIM.Bullets_bullet_oblong_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		rotationSpeed = 550f;
	}
		
}

public class BulletPropPlayerPinkPlague : BulletProp {

	public BulletPropPlayerPinkPlague()  : base (ANIM.Bullets_bullet_skull_horns_small, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 250f;
		rotation = -20;
		rotationRange = 40;
		// Only this shot and the virulent death proc set damageMod: 0.92 here against 1.3 there.
		damageMod = 0.92f;
		isTypePlague = true;
		overrideSound = SOUND.DS_SFX_WeaponPlague;
		overrideSoundGain = 0.3f;
		lifetime = 1;
		// The super variant uses the same status type and death proc but passes 10 and 5 where
		// this passes 3 and 3, and adds immunityCount 2.
		statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.DOT_PLAGUE, 3f, 3, DEATH_PROC.EXPLODE_PLAGUE, 1f, 0f, 0.5f, false) };
	}
}

public class BulletPropPlayerPinkPlagueDeathProc : BulletProp {

	public BulletPropPlayerPinkPlagueDeathProc()  : base (ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 50f;
		rotationSpeed = 500f;
		rotationRange = 360f;
		isTypePlague = true;
		lifetime = 0.5f;
		sinWaveRate = 10;
		sinWaveOffset = 1000;
		overrideSound = SOUND.DS_SFX_WeaponPlague;
		overrideSoundGain = 0.3f;
		immunityCount = 2;
		// This weak bullet applies DOT_PLAGUE_WEAK with DEATH_PROC.NONE, so its status names no
		// further proc.
		statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.DOT_PLAGUE_WEAK, 3, 0, DEATH_PROC.NONE, 1f, 0f, 0.5f, false) };
	}
}

public class BulletPropPlayerPinkPlagueSuper : BulletProp {

	public BulletPropPlayerPinkPlagueSuper()  : base (ANIM.Bullets_bullet_skull_horns_small, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 250f;
		rotation = -20;
		rotationRange = 40;
		isTypePlague = true;
		overrideSound = SOUND.DS_SFX_WeaponPlague;
		overrideSoundGain = 0.3f;
		immunityCount = 2;
		lifetime = 1;
		statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.DOT_PLAGUE, 10, 5, DEATH_PROC.EXPLODE_PLAGUE, 1f, 0f, 0.5f, false) };
	}
}

public class BulletPropPlayerPinkPlagueVirulentDeathProc : BulletProp {

	public BulletPropPlayerPinkPlagueVirulentDeathProc()  : base (ANIM.Bullets_bullet_skull_horns_small, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 50f;
		rotationSpeed = 500f;
		rotationRange = 360f;
		isTypePlague = true;
		lifetime = 0.5f;
		sinWaveRate = 10;
		sinWaveOffset = 1000;
		overrideSound = SOUND.DS_SFX_WeaponPlague;
		overrideSoundGain = 0.3f;
		// Unlike the weak death proc, this one keeps DOT_PLAGUE with EXPLODE_PLAGUE and raises
		// damageMod to 1.3, sharing the same 50 speed, 0.5 lifetime and sine-wave settings.
		damageMod = 1.3f;
		immunityCount = 2;
		statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.DOT_PLAGUE, 5, 0.5f, DEATH_PROC.EXPLODE_PLAGUE, 1f, 0f, 0.5f, false) };
	}
}

public class BulletPropPlayerPinkSecondary : BulletProp {

	public BulletPropPlayerPinkSecondary() : base (ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE , PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		moveSpeed = 225f;
	}
}
