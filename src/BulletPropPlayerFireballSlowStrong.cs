/*
 * Sets up a heavier fireball variant with a damageMod of 7 instead of 1.4 and a lifetime of one
 * second. It adds a pink trail, a dust impact with impactParticleOffsetY -19 and a hit shake of 5,
 * and it still ends in BulletPropPlayerFireCrash2.
 */
using UnityEngine;

public class BulletPropPlayerFireballSlowStrong : BulletProp
{
    public BulletPropPlayerFireballSlowStrong() : base(ANIM.Bullets_bullet_fireball, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotateToVelocity = true;
        damageMod = 7f;
        moveSpeed = 250f;
        lifetime = 1f;
        doDeathTrigger = true;
        deathProp = new BulletPropPlayerFireCrash2();
        overrideSound = SOUND.DS_SFX_WeaponFireballFire;
        overrideSoundGain = 0.4f;
        impactParticleOffsetY = -19f;
        isTypeFire = true;
        doEntityCollisions = true;
        trailParticle = PARTICLE_TYPE.BLOCK_PINK_3x3;
        impactParticle = PARTICLE_TYPE.DUST_POOF;
        screenShakeOnHitMagnitude = 5f;
        bounceHit = false;
    }
}
