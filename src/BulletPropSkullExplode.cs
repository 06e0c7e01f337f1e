/*
 * Configures a skull bullet with speed 75, no rotation, a sine-wave wobble of rate 5 and offset
 * 15, no particles, and a BulletPropEnemyFireCrash as its death prop.
 */
using UnityEngine;

public class BulletPropSkullExplode : BulletProp
{
    public BulletPropSkullExplode()
        : base(ANIM.Bullets_bullet_skull_small, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        base.moveSpeed = 75f;
        base.rotation = 0f;
        base.rotationRange = 0f;
        base.sinWaveRate = 5f;
        base.sinWaveOffset = 15f;
        base.deathProp = new BulletPropEnemyFireCrash();
    }
}
