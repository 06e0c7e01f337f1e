/// <summary>
/// Makes the player invincible for 3 s by default, skipping both toggles when there is no player.
/// An overlay is registered under world_zone in the constructor and stays for the buff's whole
/// life, until dispose flags it for deletion.
/// </summary>
public class BuffInvincible : BuffBase {
    private OverlayParams _overlayData;

    public BuffInvincible(WMTweener pTween, float pCustomLifetime) : base(pTween, pCustomLifetime) {
        // Only three entries are set, 1, 1.6 and 1.6; every other entry is -999f, IGNORE or empty.
        _overlayData = new OverlayParams(
            -999f, -999f, -999f, -999f, -999f,
            1f, 1.6f, 1.6f, -999f, -999f, -999f, -999f, -999f, -999f,
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, -999f,
            -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");
    }
    override public void dispose() {
        // The flag is set before the reference is dropped. _deactivate never touches the overlay,
        // so it stays registered until this runs.
        _overlayData.doDelete = true;
        _overlayData = null;
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.INVINCIBLE;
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
