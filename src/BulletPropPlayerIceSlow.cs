/*
 * Sets up an ice flake at speed 190 with sinWaveRate 1 and sinWaveOffset 15 that lives 0.7 and
 * applies SLOW_ICE. Its sound settings match the ice root shards.
 */
using UnityEngine;

public class BulletPropPlayerIceSlow : BulletProp
{
    public BulletPropPlayerIceSlow() : base(ANIM.Bullets_bullet_ice_flake, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 190f;
        rotateToVelocity = true;
        rotationOffset = 0f;
        sinWaveRate = 1f;
        sinWaveOffset = 15f;
        overrideSound = SOUND.DS_SFX_WeaponChilly;
        overrideSoundGain = 0.4f;
        lifetime = 0.7f;
        statusInfos = new StatusBase[]
        {
            new StatusBase(STATUS_TYPE.SLOW_ICE, 4f, 3f, DEATH_PROC.NONE, 0.3f, 0f, 0.5f, false)
        };
    }
}
