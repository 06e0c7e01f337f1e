/// <summary>
/// Turns on the player's reverse damage with a count of 3 for a 1 s default lifetime and shows an
/// overlay with the custom tint and the "rev_dmg" string. Unlike most overlay buffs, the overlay is
/// released in _deactivate at expiry, and dispose leaves it alone.
/// </summary>
public class BuffReverseDamage : BuffBase {
    private OverlayParams _overlayData;

    public BuffReverseDamage(WMTweener pTween, float pCustomLifetime) : base(pTween, pCustomLifetime) {
        
        // The set entries are 0.4, the trio 1, 1.5 and 1, the CUSTOM tint and "rev_dmg"; the rest
        // are -999f, IGNORE or empty.
        _overlayData = new OverlayParams(
            -999f, -999f, -999f, -999f, -999f,
            0.4f, -999f, -999f, -999f, -999f, -999f,
            1f, 1.5f, 1f,
            TINT_TYPE.IGNORE, TINT_TYPE.CUSTOM, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, -999f,
            -999f, "rev_dmg", PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");
    }
    override public void dispose() {
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.REVERSE_DAMAGE;
    }

    override protected float _lifetimeInit() {
        return 1f;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        World.player.setReverseDamage(true, 3);
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.setReverseDamage(false, 3);

        // Released at expiry so the overlay ends together with the effect. The reference is nulled
        // afterwards, so the flag is set only once.
        _overlayData.doDelete = true;
        _overlayData = null;
    }
}
