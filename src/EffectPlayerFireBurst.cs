/*
 * Shows a fire-burst effect that follows a target entity at a set offset, hidden until shown and
 * drawn only when its owner calls updatePos. init rebinds a reused instance to a target and hides
 * it. onPlayerFire plays the fire animation, and the next animation event returns it to idle.
 */
using UnityEngine;

public sealed class EffectPlayerFireBurst:TileEntity
{
    TileEntity _target;
    float _offsetX;
    float _offsetY;

    public EffectPlayerFireBurst()
        : base(ENTITY_TYPE.NON_TRACKED, ASSET.Effects)
    {
		this.animate(ANIM.Effects_player_fire_burst_idle);
		this.setColor(World.player.bulletColor.r, World.player.bulletColor.g, World.player.bulletColor.b, World.player.bulletColor.a);
	}

	public EffectPlayerFireBurst init(TileEntity pTarget)
	{
		this.doDelete = false;
		this._root.SetActive(true);
		this._target = pTarget;
		this.animate(ANIM.Effects_player_fire_burst_idle);
		this.hide();
		return this;
	}

	/// <summary>
	/// The sort key is the y position minus 2, floored, so a y of 10.5 gives 8.
	/// </summary>
	override protected int _sortY()
	{
		return Mathf.FloorToInt(this._pos.y - 2);
	}

	override public void dispose()
	{
		this._target = null;
		this._root.SetActive(false);
	}

	override protected COLLISION[] _collisionArray()
	{
		return TileEntity._COLLISION_NONE;
	}

	/// <summary>
	/// init must run first because this reads the target's position. A pFlipOffsetX of -1 mirrors
	/// the X offset.
	/// </summary>
	public void updatePos(float pFlipOffsetX = 1)
	{
		if (!this.doDelete)
		{
			this._pos.to(this._target.pos.x + this._offsetX * pFlipOffsetX, this._target.pos.y + this._offsetY);
			this._doApplyRenderable();
		}
	}

	public void hide()
	{
		this.alpha = 0;
	}

	public void show()
	{
		this.alpha = 1;
	}

	override public void render()
    {
	}

	public void setOffset(float pOffsetX, float pOffsetY)
	{
		this._offsetX = pOffsetX;
		this._offsetY = pOffsetY;
	}

	void _doApplyRenderable()
	{
		base.render();
	}

	public void onPlayerFire()
	{
		this.animate(ANIM.Effects_player_fire_burst_fire);
	}

	override protected void _onAnimationEvent()
	{
		this.animate(ANIM.Effects_player_fire_burst_idle);
	}
}
