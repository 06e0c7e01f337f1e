/*
 * A pooled magic globe with the same pop-in and one-second idle pulse as the health globes. It is
 * refused while the player's magic is full, and once collected it passes a MAGIC interaction of 15
 * to the player. `dispose` deactivates it through the base and then returns it through the
 * delegate from `setReturnFunction`.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class PickupMagicGlobe : PickupBase, ICacheableElement
{
	private CacheReturn<ICacheableElement> _returnFunction;

	public PickupMagicGlobe() : base()
	{

	}

	public PickupMagicGlobe init(float pX, float pY)
	{
		_baseInit(pX, pY);

		animate(ANIM.Pickups_magic_pickup);

		SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_manapip_appear_revised2, 0.5f, true);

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
		return SOUND.deathstate_sfx_gameplay_manapip_pickup_revised2;
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		_returnFunction = pReturnFunction;
	}

	protected override bool _allowPickup()
	{
		// At full magic the globe is refused and stays IDLE until magic drops.
		if(ConstantsPlayer.instance.gameData.playerMagicIsMax())
		{
			return false;
		}

		return true;
	}

	protected override void _doInteraction()
	{
		_player.takeInteraction(InteractionPacket.pass(INTERACTION.MAGIC, "amt", 15));
	}

	/// <summary>
	/// Scale snaps to 1.2 and eases back to 1 over 0.2s. After a 0.8s hold the cycle restarts from
	/// the completion callback.
	/// </summary>
	protected override void _runIdleTween()
	{
		scale = 1.2f;

		_tween.tween(this, 0.2f, new Dictionary<string, float>()
		{
			{"scale", 1},
		}, true, EASE.EASE_OUT);

		_tween.tween(this, 0.8f, new Dictionary<string, float>()
		{
			{"scale", 1},
		}, false, EASE.LINEAR).onComplete(_runIdleTween);
	}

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
