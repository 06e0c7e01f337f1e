/// <summary>
/// Timed status effect driven by update(dt). Its lifetime counts down from _lifetimeMax, which is a
/// positive custom lifetime if one is given and otherwise _lifetimeInit. Ticks fire on their own
/// countdown, and on expiry the buff sets doDelete and calls _deactivate once. Subclasses override
/// the protected hooks. The constructor calls _init but never _activate, which runs only through
/// doActivate or addStacks.
/// </summary>
public class BuffBase {
    protected WMTweener _tween;
    protected float _lifetimeMax;
    protected float _lifetime;
    protected int _stacks;
    private float _ticktime;
    private bool _doDelete;

    public BuffBase(WMTweener pTween, float pCustomLifetime) {
        _doDelete = false;
        if (pCustomLifetime > 0f) {
            _lifetimeMax = pCustomLifetime;
        } else {
            _lifetimeMax = this._lifetimeInit();
        }
        _lifetime = _lifetimeMax;
        // Starts below zero, so the first update calls _tick at once.
        _ticktime = -1f;
        _stacks = 1;
        _tween = pTween;
        this._init();
    }
    public virtual void dispose() {
        _tween = null;
    }
    public bool doDelete { get { return _doDelete; } }

    public void addStacks(int pAmt) {
        // Example: with _maxStacks 1, addStacks(3) clamps 4 down to 1. Any add also restores the
        // full lifetime.
        _stacks = UnityEngine.Mathf.Clamp(_stacks + pAmt, 1, this._maxStacks());
        _lifetime = _lifetimeMax;

        if (this._refreshOnAddStack()) {
            this.doActivate();
        }
    }
    public void doActivate() {
        this._activate();
    }
    public void remove() {
        // Expiry comes on the next update with a positive dt, and that update also calls
        // _deactivate.
        _lifetime = 0f;
    }
    public void update(float dt) {
        if (_doDelete) {
            return;
        }

        _ticktime -= dt;
        if (_ticktime < 0f) {
            _ticktime = this._ticktimeInit();
            this._tick();
        }

        _lifetime -= dt;
        if (_lifetime < 0f) {
            _doDelete = true;
            this._deactivate();
        }
    }

    virtual public BUFF type() {
        return BUFF.NONE;
    }

    virtual protected float _lifetimeInit() {
        return 20f;
    }
    virtual protected float _ticktimeInit() {
        return 1f;
    }
    virtual protected int _maxStacks() {
        return 1;
    }
    virtual protected bool _refreshOnAddStack() {
        return true;
    }
    virtual protected void _init() { }
    virtual protected void _activate() { }
    virtual protected void _tick() { }
    virtual protected void _deactivate() { }
}
