/// <summary>
/// Configures a player greataxe bullet that moves at 200, turns to face its velocity, lasts one
/// second and carries one knockback status.
/// </summary>
public class BulletPropPlayerKnockbackAxe : BulletProp
{
	public BulletPropPlayerKnockbackAxe() : base(ANIM.Bullets_bullet_greataxe_grek, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
	{
		this.moveSpeed = 200f;
		this.rotateToVelocity = true;
		this.rotationOffset = 0f;
		this.lifetime = 1f;
		this.statusInfos = new StatusBase[]
		{
			new StatusBase(STATUS_TYPE.KNOCKBACK, 0.01f, 3f, DEATH_PROC.NONE, 0.06f, 0f, 0.5f, false),
		};
	}
}
