/*
 * Makes a unique variant of EnemyW3Beholder with its own drop table, text keys, asset and health
 * (280). It has a default-phase spread attack using the refreshed _modsAttack, and a second, timed
 * phase that fires a spiral of chaotic mortar bullets. Like EnemyUniqueBase, it registers with the
 * second argument false on damage and on first aggro.
 */
using UnityEngine;
using WMDebug;


public class EnemyUniqueBeholder : EnemyW3Beholder
{
    public EnemyUniqueBeholder(float pX, float pY) : base(pX, pY)
    {
        _FIRE_TIME = 0.6f;
        // Runs after _FIRE_TIME is set and before addPhase, so phase 1 receives the refreshed
        // _modsAttack.
        refreshModsAttack();
        // The second mods set is used only by the spiral phase: magnitude 0, fire rate 10, 8 shots
        // per volley, 5 bullets per shot.
        ModsAttackInfo newInfo = new ModsAttackInfo(1, 1, 1, 0, 1, 1, 1, 1, false);
        newInfo.magnitude = 0;
        newInfo.fireRate = 10f;
        newInfo.shotsPerVolley = 8;
        newInfo.bulletsPerShot = 5;

        addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
            new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, _modsAttack, ConstantsBullet.enemyGreenLarge));
        addPhase(2, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_TIMED_EVERY_THIRTY,
            new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPIRAL, newInfo, ConstantsBullet.playerMortarChaotic));
    }

    public override ENEMY_TYPE enemyType()
    {
        return ENEMY_TYPE.ENEMY_UNIQUE_BEHOLDER;
    }

    protected override DROP_TABLE _dropTable() { return DROP_TABLE.ELITE_UNIQUE_BEHOLDER; }

    protected override COLLISION[] _collisionArray() { return _COLLISION_DEFAULT; }
    protected override bool _allowDrop() { return true; }

    public override string textTitle()
    {
        return "unique_title_observer";
    }

    public override string textDesc()
    {
        return "unique_desc_observer";
    }

    protected override bool _allowRes() { return false; }
    protected override bool _allowFlee() { return false; }

    /// <summary>
    /// Registers on every damage call, not only the first.
    /// </summary>
    protected override void _onDamage(float pAmt = 0f)
    {
        ConstantsEvent.instance.registerBoss(this, false);
    }

    protected override void _onAggro()
    {
        if (!_flagAggro)
        {
            ConstantsEvent.instance.registerBoss(this, false);
        }

        base._onAggro();
    }

    public override BestiaryData bestiaryData()
    {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w3_unique_beholder, 1, 5, false, false, 2f);
    }

    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
    {
        base._buildAsset(ASSET.EnemyWorld3BeholderUnique, pId, SPRITE.NONE);
    }
    protected override float _getInitialHealth() { return 280; }

    protected override float _desecrationHealthMultiplier { get { return 25f; } }
}
