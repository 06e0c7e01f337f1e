/*
 * A pooled gold coin that pops in with the base pickup flow and, when collected, passes a fixed 5
 * gold to the player as a GOLD interaction. It needs no confirmation and is never refused, so it
 * is collected as soon as the player is in range. `setReturnFunction` must be set before
 * `dispose`, which returns the instance to its cache after the base deactivates it.
 */
using UnityEngine;

public sealed class PickupGoldBase : PickupBase, ICacheableElement
{
	private int _amt;

	private CacheReturn<ICacheableElement> _returnFunction;

	public PickupGoldBase() : base()
	{

	}

	public PickupGoldBase init(float pX, float pY)
	{
		_baseInit(pX, pY);

		_amt = 5;

		animate(_defaultAsset());

		SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_gold_appear, 0.5f, true, false, false, 0.75f);

		return this;
	}

	public override void dispose()
	{
		base.dispose();

		_returnFunction(this);
	}

	protected override SOUND _dropSound()
	{
		return SOUND.NONE;
	}

	protected override SOUND _pickupSound()
	{
		return SOUND.deathstate_sfx_gameplay_goldpickup;
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		_returnFunction = pReturnFunction;
	}

	protected override void _doInteraction()
	{
		_player.takeInteraction(InteractionPacket.pass(INTERACTION.GOLD, "amt", _amt));
	}

	private string _defaultAsset()
	{
		return SolterexCloud.instance.assets.getAnimationString(ANIM.Pickups_gold_big);
	}

	/// <summary>
	/// Ignores the requested asset and always builds from the pickups asset.
	/// </summary>
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.Pickups, pId, SPRITE.NONE);
	}

	Transform ICacheableElement.rootTransform
	{
		get
		{
			return rootTransform;
		}
	}
}
