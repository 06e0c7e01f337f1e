using UnityEngine;

/// <summary>
/// Passive ability that reports its type and description key and holds its proc rate.
/// </summary>
public class AbilityDataPassiveProcKnockbackCommon : AbilityDataPassiveBase {

    private int _procRateNumBullets;

    public AbilityDataPassiveProcKnockbackCommon(int pProcRateNumBullets) {
        _procRateNumBullets = pProcRateNumBullets;
    }
    /// <summary>
    /// Every this many shots the main attack also fires a knockback bullet; Player adds the
    /// proc.
    /// </summary>
    public int procRateNumBullets { get { return _procRateNumBullets; } }

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_proc_knockback_common";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _procRateNumBullets };
    }
}
