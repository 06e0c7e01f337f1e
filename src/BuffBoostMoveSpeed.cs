/// <summary>
/// Buff that calls setBoostMoveSpeed(true, 1.8) on activation and switches it off on expiry, with a
/// 4 s default lifetime that is never below 1.3 s. An overlay registered under world_zone lasts
/// from construction until dispose, not just until expiry.
/// </summary>
public class BuffBoostMoveSpeed : BuffBase {
    private OverlayParams _overlayData;

    public BuffBoostMoveSpeed(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        // Only two entries differ from the -999f, IGNORE or empty values used everywhere else: 0.5
        // and 0.6.
        _overlayData = new OverlayParams(
            -999f, -999f, -999f, -999f, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, 0.5f,
            -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, 0.6f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");

        // Runs after the base constructor, so a custom lifetime of 0.5 s becomes 1.3 s. Both the
        // max and the current value are set, so the buff starts full.
        if (_lifetimeMax < 1.3f) {
            _lifetimeMax = 1.3f;
            _lifetime = _lifetimeMax;
        }
    }
    override public void dispose() {
        // _deactivate leaves the overlay alone, so this flag is what removes it.
        _overlayData.doDelete = true;
        _overlayData = null;
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.BOOST_MOVE_SPEED;
    }

    override protected float _lifetimeInit() {
        return 4f;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        World.player.setBoostMoveSpeed(true, 1.8f);
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.setBoostMoveSpeed(false, 0f);
    }
}
