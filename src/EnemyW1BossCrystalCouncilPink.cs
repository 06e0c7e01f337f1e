/// <summary>
/// Defines the pink council crystal, which aims at the player instead of spreading. It fires
/// playerMortar above desecration 0 and enemyGreenPulseSlow otherwise. Like blue and green, its
/// kill counts as the purple type, it has no bestiary entry, and its asset is fixed to the pink
/// sprite.
/// </summary>
public class EnemyW1BossCrystalCouncilPink : EnemyW1BossCrystalCouncilBase
{
    public EnemyW1BossCrystalCouncilPink(float pX, float pY) : base(pX, pY)
    {
        addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
        {
            new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, _modsAttack, ConstantsPlayer.instance.gameData.desecration > 0 ? ConstantsBullet.playerMortar : ConstantsBullet.enemyGreenPulseSlow)
        });
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_PINK;
    }

    protected override ENEMY_TYPE _killToCount()
    {
        return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_PURPLE;
    }

    public override BestiaryData bestiaryData()
    {
        return null;
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld1SkeletonCrystalPink, string.Empty, SPRITE.NONE);
    }

    protected override float _deathPitch()
    {
        return 1.1f;
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        _modsAttack.fireRate = 1f;
        // Only the shot count scales: 4 shots per volley above desecration 1, otherwise 1. Fire
        // rate and bullets per shot stay at 1, and magnitude keeps whatever base.refreshModsAttack
        // leaves.
        _modsAttack.shotsPerVolley = 1 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 3 : 0);
        _modsAttack.bulletsPerShot = 1;
    }

    protected override float _startingAngle
    {
        get
        {
            return 225f;
        }
    }
}
