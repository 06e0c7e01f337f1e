/*
 * Effect sprite on the Bullets sorting layer whose y is read from the player's targetOffsetY when
 * built and on every update, so it keeps that height.
 */
using UnityEngine;

public class HitBox:AnimatedElement
{
	Player _player;
    public HitBox(Player pPlayer)
        : base(ASSET.Effects)
    {
		this._player = pPlayer;
		this.y = this._player.targetOffsetY();
		this.animate(ANIM.Effects_player_hitbox);
		this.setSortingLayer("Bullets");
	}

	override public void dispose()
	{
		base.dispose();
		this._player = null;
	}

	override public void update(float dt)
	{
		base.update(dt);
		this.y = this._player.targetOffsetY();
	}
}
