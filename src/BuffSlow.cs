/*
 * Slows the player for 8 s by default. Activation tweens gameData.playerTimeScale to 0.6 over 1.25
 * s, and expiry tweens it back to 1 over the same time. An overlay registered at construction
 * stays until dispose. With the default lifetime the slow is fully reached at 1.25 s, and the
 * return starts at 8 s.
 */
using System.Collections.Generic;

public class BuffSlow : BuffBase {
    private OverlayParams _overlayData;

    public BuffSlow(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        // The first value, -1.5, is the only one set; every other entry is -999f, IGNORE or empty.
        _overlayData = new OverlayParams(
            -1.5f, -999f, -999f, -999f, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, -999f,
            -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");
    }
    override public void dispose() {
        _overlayData.doDelete = true;
        _overlayData = null;
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.SLOW;
    }

    override protected float _lifetimeInit() {
        return 8f;
    }

    override protected void _activate() {
        // Uses the tweener passed to the constructor, so this must run before dispose nulls it.
        // Both tweens pass the same "sx" string.
        _tween.tween(ConstantsPlayer.instance.gameData, 1.25f, new Dictionary<string, float> {
            { "playerTimeScale", 0.6f },
        }, true, EASE.EASE, 0f, "sx", 0f);
    }
    override protected void _deactivate() {
        _tween.tween(ConstantsPlayer.instance.gameData, 1.25f, new Dictionary<string, float> {
            { "playerTimeScale", 1f },
        }, true, EASE.EASE, 0f, "sx", 0f);
    }
}
