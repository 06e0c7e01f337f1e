/// <summary>
/// Buff with a 4 s default lifetime that allows up to 10 stacks. Activation, which includes each
/// stack add because refresh stays on, and expiry just call the player's onChangeStats.
/// </summary>
public class BuffSpiralShot : BuffBase {

    public BuffSpiralShot(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        
    }

    override public BUFF type() {
        return BUFF.SPIRAL_SHOT;
    }

    override protected float _lifetimeInit() {
        return 4f;
    }
    override protected int _maxStacks() {
        return 10;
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
