/// <summary>
/// Works like the plain invincibility buff: setInvincible(true) on activation and false on expiry,
/// a 3 s default lifetime, and no action without a player. Its world_zone overlay differs and lives
/// from construction until dispose flags it.
/// </summary>
public class BuffInvincibleEnrage : BuffBase {
    private OverlayParams _overlayData;

    public BuffInvincibleEnrage(WMTweener pTween, float pCustomLifetime) : base(pTween, pCustomLifetime) {
        // Only three entries are set, 1.6, 255 and 190; every other entry is -999f, IGNORE or
        // empty.
        _overlayData = new OverlayParams(
            -999f, -999f, -999f, -999f, -999f,
            -999f, -999f, 1.6f, -999f, -999f, -999f, 255f, -999f, -999f,
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, 190f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, -999f,
            -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");
    }
    override public void dispose() {
        // Expiry leaves the overlay in place, so it is removed only here.
        _overlayData.doDelete = true;
        _overlayData = null;
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.INVINCIBLE_ENRAGE;
    }

    override protected float _lifetimeInit() {
        return 3f;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        World.player.setInvincible(true);
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.setInvincible(false);
    }
}
