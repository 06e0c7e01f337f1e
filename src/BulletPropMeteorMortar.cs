/*
 * Defines a short, non-seeking mortar with a lifetime of 0.3 and a lob height of -30. When it dies
 * it fires a ring of the shared ConstantsBullet.playerFireCrash bullets and shakes the screen.
 */
using UnityEngine;

public class BulletPropMeteorMortar : BulletProp
{
    public BulletPropMeteorMortar() : base(ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 400f;
        rotationRange = 400f;
        useLifetimeAsSpeed = true;
        lifetime = 0.3f;
        radius = 20f;
        rotationOffset = 0f;
        doEntityCollisions = false;
        doDeathTrigger = true;
        lobHeight = -30f;
        seekTarget = false;
        looseTracking = false;
        lockInitialTargetPos = true;
        blindFireRange = 90f;
        blindFireRandomVariance = 0f;
        spawnTelegraphParticle = true;
        overrideSound = SOUND.DS_SFX_WeaponMortar;
        overrideSoundGain = 0.65f;
        hasShadow = true;
        doDeathTrigger = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        float bulletCount = 5f;
        BulletProp playerFireCrash = ConstantsBullet.playerFireCrash;
        // With 5 bullets the step is 360 / 5 = 72 degrees.
        float angleStep = 360f / bulletCount;
        float angle = 0f;
        for (int i = 0; i < bulletCount; i++)
        {
            // The step is added before each shot, so the first shot goes at about 72 degrees and
            // the last near 360.
            angle += angleStep;
            // The jitter is added to the running angle rather than to each shot separately, so it
            // accumulates and the fifth shot can be off by as much as 12.5 degrees.
            angle += SolterexCloud.instance.random.getRandomFloat(-2.5f, 2.5f, string.Empty);
            // Every shot reuses the dying shell's target and damageMod.
            _fireBulletAngle(pBullet, playerFireCrash, angle, 0f, -36f, pBullet.info.target, pBullet.info.damageMod, -1f, null);
        }
        ConstantsEvent.instance.screenShake(90f, 0.75f, 15f, 70f, true);
    }
}
