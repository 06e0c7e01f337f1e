/*
 * Defines a lobbed organ jar that seeks a locked target position, with a blind-fire variance of up
 * to 70 and tinting off. Where it ends, it spawns a TANK_TRAIL_SLIME enemy with an orange target
 * circle, then fires a ring of enemyGreenPulseSlow bullets whose size grows with desecration.
 */
using UnityEngine;

public class BulletPropPlayerMortarToxicJar : BulletProp
{
    public BulletPropPlayerMortarToxicJar() : base(ANIM.Bullets_organjar_fly, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 400f;
        rotationRange = 400f;
        useLifetimeAsSpeed = true;
        lifetime = 0.8f;
        radius = 20f;
        rotationOffset = 0f;
        doTint = false;
        doEntityCollisions = false;
        doDeathTrigger = true;
        lobHeight = -50f;
        seekTarget = true;
        looseTracking = false;
        lockInitialTargetPos = true;
        blindFireRange = 90f;
        blindFireRandomVariance = 70f;
        spawnTelegraphParticle = true;
        hasShadow = true;
        doDeathTrigger = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.TANK_TRAIL_SLIME, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_ORANGE, false, false, new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f), string.Empty);
        float angleStep = 360f;
        float angle = 0f;
        // A desecration of 0 gives 3 bullets, and each extra point adds one more.
        int bulletCount = 3 + ConstantsPlayer.instance.gameData.desecration;
        angle = 0f;
        // This is integer division done before the conversion to float. 3 bullets give 120-degree
        // steps (120, 240, 360), while 7 bullets give 51, placing the shots at 51 through 357.
        angleStep = 360 / bulletCount;
        for (int i = 0; i < bulletCount; i++)
        {
            angle += angleStep;
            // Each pulse keeps the jar's target and uses a damageMod of 1.
            _fireBulletAngle(pBullet, ConstantsBullet.enemyGreenPulseSlow, angle, 0f, 0f, pBullet.info.target, 1f, -1f, null);
        }
    }
}
