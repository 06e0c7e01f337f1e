/*
 * Sets up a slow ice-typed bubble with a radius of 8 and a lifetime of 5. It puts
 * PINK_SQUARE_LARGE in the fourth base argument and plays the bubble sound at 0.2 gain.
 */
using UnityEngine;

public class BulletPropPlayerBubble : BulletProp
{
    public BulletPropPlayerBubble() : base(ANIM.Bullets_bullet_bubble_small_idle, ANIM.Bullets_bullet_bubble_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.PINK_SQUARE_LARGE, PARTICLE_TYPE.NONE)
    {
        radius = 8f;
        moveSpeed = 32f;
        lifetime = 5f;
        isTypeIce = true;
        overrideSound = SOUND.DS_SFX_WeaponBubble;
        overrideSoundGain = 0.2f;
    }
}
