/*
 * Sets up a spooky-sprite bullet at speed 200 for one second that applies a FEAR status.
 * overrideSoundStack is set to false, which no other prop here sets.
 */
using UnityEngine;

public class BulletPropPlayerFear : BulletProp
{
    public BulletPropPlayerFear() : base(ANIM.Bullets_bullet_spooky, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 200f;
        rotateToVelocity = true;
        rotationOffset = 0f;
        overrideSound = SOUND.DS_SFX_WeaponFear;
        overrideSoundGain = 0.15f;
        overrideSoundStack = false;
        lifetime = 1f;
        statusInfos = new StatusBase[]
        {
            new StatusBase(STATUS_TYPE.FEAR, 1.3f, 1f, DEATH_PROC.NONE, 0.11f, 0.4f, 0.5f, false)
        };
    }
}
