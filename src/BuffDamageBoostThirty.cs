/// <summary>
/// Adds a 0.3 damage boost to the player on activation and takes 0.3 away on expiry, over a 6 s
/// default lifetime. Both steps are skipped when there is no player.
/// </summary>
public class BuffDamageBoostThirty : BuffBase {

    public BuffDamageBoostThirty(WMTweener pTween, float pCustomLifetime) : base(pTween, pCustomLifetime) {
        
    }

    override public void dispose() {
        base.dispose();
    }

    /// <summary>
    /// Adding stacks only restores the lifetime and never reactivates. Repeated adds therefore do
    /// not pile up +0.3 boosts that the single _deactivate would remove only once.
    /// </summary>
    override protected bool _refreshOnAddStack() {
        return false;
    }
    override protected int _maxStacks() {
        return 1;
    }

    override public BUFF type() {
        return BUFF.DAMAGE_BOOST_THIRTY;
    }

    override protected float _lifetimeInit() {
        return 6f;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        World.player.addBuffDamageBoost(0.3f, true, true);
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.reduceBuffDamageBoost(0.3f, true);
    }
}
