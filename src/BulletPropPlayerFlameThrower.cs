/*
 * Sets up a fire-typed flame puff with speed 150, a rotationRange of 360, a radius of 5 and a
 * spawnDistance of 15, flipped at random on x. doDeathTrigger is on, but this prop sets no
 * deathProp and no trigger override.
 */
using UnityEngine;

public class BulletPropPlayerFlameThrower : BulletProp
{
    public BulletPropPlayerFlameThrower() : base(ANIM.Bullets_bullet_fire_idle, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 0f;
        doEntityCollisions = true;
        doDeathTrigger = true;
        moveSpeed = 150f;
        rotationRange = 360f;
        lifetime = 0.5f;
        radius = 5f;
        spawnDistance = 15f;
        isTypeFire = true;
        overrideSound = SOUND.DS_SFX_WeaponFlamethrower;
        overrideSoundGain = 0.5f;
        randomFlipXScale = true;
    }
}
