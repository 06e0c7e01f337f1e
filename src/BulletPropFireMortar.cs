/*
 * Defines a lobbed mortar shell that seeks a target position locked at launch and has entity
 * collisions off. When it dies it spawns an EXPLODING_X enemy near where it ended. The constructor
 * sets the flight values and the deathProp, and runDeathTrigger performs the spawn.
 */
using UnityEngine;

public class BulletPropFireMortar : BulletProp
{
    public BulletPropFireMortar() : base(ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 400f;
        rotationRange = 400f;
        useLifetimeAsSpeed = true;
        lifetime = 0.8f;
        radius = 20f;
        rotationOffset = 0f;
        doEntityCollisions = false;
        doDeathTrigger = true;
        lobHeight = -50f;
        seekTarget = true;
        looseTracking = false;
        lockInitialTargetPos = true;
        blindFireRange = 90f;
        blindFireRandomVariance = 0f;
        spawnTelegraphParticle = true;
        overrideSound = SOUND.DS_SFX_WeaponMortar;
        overrideSoundGain = 0.65f;
        hasShadow = true;
        doDeathTrigger = true;
        // Every shell builds its own BulletPropPlayerMortarExplode, so constructing this prop also
        // constructs that one.
        deathProp = new BulletPropPlayerMortarExplode();
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        ConstantsEvent instance = ConstantsEvent.instance;
        ENEMY_TYPE pEnemyType = ENEMY_TYPE.EXPLODING_X;
        float pX = pBullet.pos.x;
        // The enemy is placed 15 units along y from the shell's position, and x is left unchanged.
        float pY = pBullet.pos.y + 15f;
        PARTICLE_TYPE pParticleType = PARTICLE_TYPE.NONE;
        bool pDoParticleEvent = false;
        bool pPreEmptive = false;
        // A new random integer between 1 and 3 goes into the ParticleParams on every death, so
        // repeated spawns can differ.
        ParticleParams b = new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f);
        instance.spawnEnemyUnsafe(pEnemyType, pX, pY, pParticleType, pDoParticleEvent, pPreEmptive, b, string.Empty);
    }
}
