/*
 * Sets up a fireball with a damageMod of 1.4 and a lifetime of 0.5, using
 * BulletPropPlayerFireCrash2 as its deathProp. It sets penetration to -1, which
 * BulletPropPlayerFireballSlowStrong does not.
 */
using UnityEngine;

public class BulletPropPlayerFireball : BulletProp
{
    public BulletPropPlayerFireball() : base(ANIM.Bullets_bullet_fireball, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotateToVelocity = true;
        damageMod = 1.4f;
        moveSpeed = 250f;
        lifetime = 0.5f;
        penetration = -1;
        doDeathTrigger = true;
        deathProp = new BulletPropPlayerFireCrash2();
        overrideSound = SOUND.DS_SFX_WeaponFireballFire;
        overrideSoundGain = 0.4f;
        isTypeFire = true;
        doEntityCollisions = true;
        bounceHit = false;
    }
}
