/*
 * Sets up a stronger ROOT_ICE shard with the same speed and sound as BulletPropPlayerIceRoot. It
 * adds penetration 8 and immunityCount 3, and its StatusBase passes 5 and 1 where the basic shard
 * passes 3 and 0.35.
 */
using UnityEngine;

public class BulletPropPlayerIceRootPowerful : BulletProp
{
    public BulletPropPlayerIceRootPowerful() : base(ANIM.Bullets_bullet_ice_shard, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 350f;
        rotateToVelocity = true;
        rotationOffset = 0f;
        penetration = 8;
        immunityCount = 3;
        overrideSound = SOUND.DS_SFX_WeaponChilly;
        overrideSoundGain = 0.4f;
        lifetime = 1f;
        statusInfos = new StatusBase[]
        {
            new StatusBase(STATUS_TYPE.ROOT_ICE, 5f, 3f, DEATH_PROC.NONE, 1f, 0f, 0.5f, false)
        };
    }
}
