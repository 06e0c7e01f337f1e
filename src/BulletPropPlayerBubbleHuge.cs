/*
 * Sets up a large ice-typed bubble with both rotation and rotationRange at 0. It has speed 55, a
 * lifetime of 1.9 and damage 3, with entity collisions on and bounceHit off.
 */
using UnityEngine;

public class BulletPropPlayerBubbleHuge : BulletProp
{
    public BulletPropPlayerBubbleHuge() : base(ANIM.Bullets_bullet_bubble_big_idle, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.NONE, PARTICLE_TYPE.PINK_SQUARE_LARGE, PARTICLE_TYPE.NONE)
    {
        rotation = 0f;
        rotationRange = 0f;
        moveSpeed = 55f;
        lifetime = 1.9f;
        damage = 3f;
        doEntityCollisions = true;
        overrideSound = SOUND.DS_SFX_WeaponBubble;
        overrideSoundGain = 0.2f;
        isTypeIce = true;
        bounceHit = false;
    }
}
