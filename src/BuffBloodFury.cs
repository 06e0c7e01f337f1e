/// <summary>
/// Buff with a 6 s default lifetime that turns the player's blood fury on when activated and off on
/// expiry. Both steps do nothing while World.player is null.
/// </summary>
public class BuffBloodFury : BuffBase {

    public BuffBloodFury(WMTweener pTween, float pCustomLifetime)
        : base(pTween, pCustomLifetime) {
        
    }
    override public void dispose() {
        base.dispose();
    }

    override public BUFF type() {
        return BUFF.BLOOD_FURY;
    }

    override protected float _lifetimeInit() {
        return 6f;
    }

    override protected void _activate() {
        if (World.player == null) {
            return;
        }
        World.player.setBloodFury(true);
    }
    override protected void _deactivate() {
        if (World.player == null) {
            return;
        }
        World.player.setBloodFury(false);
    }
}
