/// <summary>
/// Stops time around the player for 2 s by default, never less than 1.3 s. Activation sends
/// timeStop(true) at the player's position, and expiry sends timeStop(false). A world_zone overlay
/// lives from construction until dispose.
/// </summary>
public class BuffTimeStop : BuffBase {
    private OverlayParams _overlayData;

    public BuffTimeStop(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        // The first value, 7, is the only one set; every other entry is -999f, IGNORE or empty.
        _overlayData = new OverlayParams(
            7f, -999f, -999f, -999f, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, -999f,
            -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");

        // Applied after the base constructor so that it overrides even a shorter custom lifetime.
        // The current lifetime is reset too.
        if (_lifetimeMax < 1.3f) {
            _lifetimeMax = 1.3f;
            _lifetime = _lifetimeMax;
        }
    }
    override public void dispose() {
        _overlayData.doDelete = true;
        _overlayData = null;
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.TIME_STOP;
    }

    override protected float _lifetimeInit() {
        return 2f;
    }

    /// <summary>
    /// With no player, activation sends nothing at all.
    /// </summary>
    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        ConstantsEvent.instance.timeStop(true, World.player.pos, false);
    }
    override protected void _deactivate() {
        // Expiry still sends the stop-off event when there is no player, using a default position,
        // so time is switched back on regardless.
        ConstantsEvent.instance.timeStop(false, World.player != null ? World.player.pos : default, false);
    }
}
