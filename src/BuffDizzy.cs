/// <summary>
/// Buff with a 25 s default lifetime that raises the global player-dizzy event with true on
/// activation and false on expiry, without checking for a player.
/// </summary>
public class BuffDizzy : BuffBase {

    public BuffDizzy(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        
    }

    override public BUFF type() {
        return BUFF.DIZZY;
    }

    override protected float _lifetimeInit() {
        return 25f;
    }

    override protected void _activate() {
        ConstantsEvent.instance.playerDizzy(true);
    }
    override protected void _deactivate() {
        ConstantsEvent.instance.playerDizzy(false);
    }
}
