/// <summary>
/// Buff with a 10 s default lifetime whose activate and deactivate hooks are empty. It carries only
/// its CONFUSE type and timing.
/// </summary>
public class BuffConfuse : BuffBase {

    public BuffConfuse(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        
    }

    override public BUFF type() {
        return BUFF.CONFUSE;
    }

    override protected float _lifetimeInit() {
        return 10f;
    }

    override protected void _activate() {
    }
    override protected void _deactivate() {
    }
}
