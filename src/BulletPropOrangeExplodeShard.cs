/*
 * Sets up a claymore-sprite shard that deals 35 damage and faces its velocity.
 * doDieOnEntityCollision is off, and it plays a sheen sound at 0.6 gain.
 */
using UnityEngine;

public class BulletPropOrangeExplodeShard : BulletProp
{
    public BulletPropOrangeExplodeShard() : base(ANIM.Bullets_bullet_claymore, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        lifetime = 0.65f;
        rotationSpeed = 300f;
        damage = 35f;
        moveSpeed = 175f;
        moveSpeedRange = 100f;
        doDieOnEntityCollision = false;
        rotateToVelocity = true;
        immunityCount = 4;
        overrideSound = SOUND.deathstate_sfx_gameplay_sheen;
        overrideSoundGain = 0.6f;
    }
}
