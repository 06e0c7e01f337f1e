/*
 * Sets up a fast ice shard with speed 350 and a lifetime of one second that faces its velocity and
 * applies ROOT_ICE. Its StatusBase values 3 and 0.35 become 5 and 1 in
 * BulletPropPlayerIceRootPowerful.
 */
using UnityEngine;

public class BulletPropPlayerIceRoot : BulletProp
{
    public BulletPropPlayerIceRoot() : base(ANIM.Bullets_bullet_ice_shard, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 350f;
        rotateToVelocity = true;
        rotationOffset = 0f;
        overrideSound = SOUND.DS_SFX_WeaponChilly;
        overrideSoundGain = 0.4f;
        lifetime = 1f;
        statusInfos = new StatusBase[]
        {
            new StatusBase(STATUS_TYPE.ROOT_ICE, 3f, 3f, DEATH_PROC.NONE, 0.35f, 0f, 0.5f, false)
        };
    }
}
