using UnityEngine;

/// <summary>
/// Passive ability that reports its type and description key and holds its proc rate.
/// </summary>
public class AbilityDataPassiveProcExplosionRare : AbilityDataPassiveBase {

    private int _procRateNumBullets;

    public AbilityDataPassiveProcExplosionRare(int pProcRateNumBullets) {
        _procRateNumBullets = pProcRateNumBullets;
    }
    /// <summary>
    /// Every this many shots the main attack also fires an exploding bullet; Player adds the
    /// proc.
    /// </summary>
    public int procRateNumBullets { get { return _procRateNumBullets; } }

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_proc_explosion_rare";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _procRateNumBullets };
    }
}
