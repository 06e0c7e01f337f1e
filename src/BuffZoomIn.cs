using System.Collections.Generic;

public class BuffZoomIn : BuffBase {
    private List<ZoomData> _zoomData;

    public BuffZoomIn(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        _zoomData = new List<ZoomData>();
    }
    override public void dispose() {
        _zoomData = null;
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.ZOOM_IN;
    }

    override protected float _lifetimeInit() {
        return 15f;
    }

    override protected void _activate() {
        // At most two zoom entries are kept. Further activations from added stacks do nothing.
        if (_zoomData.Count >= 2) {
            return;
        }

        float lifetime = 1.25f;
        // The zoom eases in over 1.25 s, or 1.875 s with the sacred type that lengthens eye
        // potions, and holds until the buff ends.
        if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.INCREASE_EYE_POTION_LENGTH)) {
            lifetime *= 1.5f;
        }
        _zoomData.Add(
            ConstantsEvent.instance.setZoom(0.5f, lifetime, -1f)
        );
    }
    override protected void _deactivate() {
        // On expiry every zoom entry is flagged for deletion. The list itself is kept until
        // dispose.
        for (int i = 0; i < _zoomData.Count; i++) {
            _zoomData[i].doDelete = true;
        }
    }
}
