/// <summary>
/// Defines the purple council crystal, whose type the blue, green and pink members report their
/// kills under. It fires an aimed attack with enemyGreenLarge at every desecration level. It is the
/// only member with a bestiary entry, and it does not override _killToCount.
/// </summary>
public class EnemyW1BossCrystalCouncilPurple : EnemyW1BossCrystalCouncilBase
{
    public EnemyW1BossCrystalCouncilPurple(float pX, float pY) : base(pX, pY)
    {
        addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
        {
            new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, _modsAttack, ConstantsPlayer.instance.gameData.desecration > 0 ? ConstantsBullet.enemyGreenLarge : ConstantsBullet.enemyGreenLarge)
        });
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_PURPLE;
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w1_skeletoncrystal_purple, 1, 50, false, false, 2f, false);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1SkeletonCrystalPurple, string.Empty, SPRITE.NONE);
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        // Above desecration 1, fire rate goes from 1 to 2 and shots per volley from 1 to 4, while
        // bullets per shot stays 1.
        _modsAttack.fireRate = 1 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 1 : 0);
        _modsAttack.shotsPerVolley = 1 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 3 : 0);
        _modsAttack.bulletsPerShot = 1;
    }

    protected override float _deathPitch()
    {
        return 1.2f;
    }

    /// <summary>
    /// The four members start at 45, 135, 225 and 315 degrees, a quarter turn apart.
    /// </summary>
    protected override float _startingAngle
    {
        get
        {
            return 45f;
        }
    }
}
