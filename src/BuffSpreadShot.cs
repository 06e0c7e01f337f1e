/// <summary>
/// Buff with a 3 s default lifetime and up to 10 stacks. On activation it passes the current stack
/// count to modifySpreadShot, and on expiry it passes 0.
/// </summary>
public class BuffSpreadShot : BuffBase {

    public BuffSpreadShot(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        
    }

    override public BUFF type() {
        return BUFF.SPREAD_SHOT;
    }

    override protected float _lifetimeInit() {
        return 3f;
    }
    override protected int _maxStacks() {
        return 10;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        // Stack adds reactivate the buff, so the count updates at once: with 2 stacks,
        // addStacks(1) sends 3.
        World.player.modifySpreadShot(_stacks);
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.modifySpreadShot(0);
    }
}
