/// <summary>
/// Buff with a 4 s default lifetime and a single stack that holds no state itself. Activation and
/// expiry only call the player's onChangeStats, so whatever changes is decided by that stat
/// recalculation.
/// </summary>
public class BuffFireCrasher : BuffBase {

    public BuffFireCrasher(WMTweener pTween, float pCustomLifetime) : base(pTween, pCustomLifetime) {
        
    }

    override public BUFF type() {
        return BUFF.FIRE_CRASHER;
    }

    override protected float _lifetimeInit() {
        return 4f;
    }
    override protected int _maxStacks() {
        return 1;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        World.player.onChangeStats();
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.onChangeStats();
    }
}
