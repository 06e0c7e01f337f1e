/// <summary>
/// Configures a player mortar shell: a lobbed skull bullet that seeks a target position locked at
/// launch, shows a green ground-target telegraph, skips entity collisions and hands off to an
/// explosion prop when it dies.
/// </summary>
public class BulletPropPlayerMortar : BulletProp
{
	public BulletPropPlayerMortar() : base(ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		this.rotationSpeed = 400f;
		this.rotationRange = 400f;
		this.useLifetimeAsSpeed = true;
		this.lifetime = 0.8f;
		this.radius = 20f;
		this.rotationOffset = 0f;
		this.doEntityCollisions = false;
		this.doDeathTrigger = true;
		this.lobHeight = -50f;
		this.seekTarget = true;
		this.looseTracking = false;
		this.lockInitialTargetPos = true;
		this.blindFireRange = 90f;
		this.blindFireRandomVariance = 0f;
		this.spawnTelegraphParticle = true;
		this.overrideSound = SOUND.DS_SFX_WeaponMortar;
		this.overrideSoundGain = 0.65f;
		this.hasShadow = true;
		this.doDeathTrigger = true;
		// Created in this constructor, so each mortar prop gets its own explosion prop instance.
		this.deathProp = new BulletPropPlayerMortarExplode();
	}
}
