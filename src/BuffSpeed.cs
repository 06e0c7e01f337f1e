/*
 * Slows enemies for 8 s by default, never less than 1.3 s. Activation tweens
 * gameData.enemyTimeScale to 0.15 over 1.25 s, and expiry tweens it back to 1, both without
 * checking for a player. A world_zone overlay lasts from construction until dispose.
 */
using System.Collections.Generic;

public class BuffSpeed : BuffBase {
    private OverlayParams _overlayData;

    public BuffSpeed(WMTweener pTween, float pCustomLifetime) : base(pTween, pCustomLifetime) {
        // The first value, 5.5, is the only one set; every other entry is -999f, IGNORE or empty.
        _overlayData = new OverlayParams(
            5.5f, -999f, -999f, -999f, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE,
            -999f, -999f, -999f, -999f,
            -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f,
            -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f,
            PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f
        );
        OverlayManager.instance.addParams(_overlayData, "world_zone");

        // A custom lifetime below 1.3 s is raised to 1.3 s. This leaves at least 0.05 s after the
        // 1.25 s ease-in before the restoring tween starts.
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
        return BUFF.SPEED;
    }

    override protected float _lifetimeInit() {
        return 8f;
    }

    override protected void _activate() {
        // Uses the tweener passed to the constructor, which dispose nulls. Both tweens pass the
        // same "sy" string.
        _tween.tween(ConstantsPlayer.instance.gameData, 1.25f, new Dictionary<string, float> {
            { "enemyTimeScale", 0.15f },
        }, true, EASE.EASE, 0f, "sy", 0f);
    }
    override protected void _deactivate() {
        _tween.tween(ConstantsPlayer.instance.gameData, 1.25f, new Dictionary<string, float> {
            { "enemyTimeScale", 1f },
        }, true, EASE.EASE, 0f, "sy", 0f);
    }
}
