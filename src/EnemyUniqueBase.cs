/*
 * Base for unique enemies: they act offscreen, cannot resurrect or flee, and register with the
 * second argument false on every damage and on first aggro. They use one fixed drop table and
 * placeholder text keys.
 */
using UnityEngine;
using WMDebug;


public class EnemyUniqueBase : EnemyBase
{
    public EnemyUniqueBase(float pX, float pY) : base(pX, pY)
    {
        _activeOffscreen = true;
    }

    protected override bool _allowRes() { return false; }
    protected override bool _allowFlee() { return false; }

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

    protected override DROP_TABLE _dropTable()
    {
        return DROP_TABLE.ELITE_QUEEN_UMVORAX;
    }

    public override string textTitle()
    {
        return "boss_title_empty";
    }

    public override string textDesc()
    {
        return "boss_desc_empty";
    }
}
