/// <summary>
/// Defines a council crystal boss that registers one default phase with a spread attack. The attack
/// is driven by _modsAttack and fires enemyGreenLarge above desecration 0, or enemyGreenPulseSlow
/// otherwise. Its kill is reported under the purple member's type, it has no bestiary entry, and
/// _buildAsset ignores its arguments in favour of the blue sprite asset.
/// </summary>
public class EnemyW1BossCrystalCouncilBlue : EnemyW1BossCrystalCouncilBase
{
    public EnemyW1BossCrystalCouncilBlue(float pX, float pY): base(pX, pY)
    {
        addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
        {
            new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, _modsAttack, ConstantsPlayer.instance.gameData.desecration > 0 ? ConstantsBullet.enemyGreenLarge : ConstantsBullet.enemyGreenPulseSlow)
        });
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_BLUE;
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
        base._buildAsset(ASSET.EnemyWorld1SkeletonCrystalBlue, string.Empty, SPRITE.NONE);
    }

    protected override float _deathPitch()
    {
        return 0.9f;
    }

    public override void refreshModsAttack()
    {
        base.refreshModsAttack();
        _modsAttack.magnitude = 0;
        // Above desecration 1, each stat gains one: fire rate 2, 3 shots per volley and 2 bullets
        // per shot. Otherwise the values are 1, 2 and 1, and magnitude is always set to 0.
        _modsAttack.fireRate = 1 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 1 : 0);
        _modsAttack.shotsPerVolley = 2 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 1 : 0);
        _modsAttack.bulletsPerShot = 1 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 1 : 0);
    }

    protected override float _startingAngle
    {
        get
        {
            return 315f;
        }
    }
}
