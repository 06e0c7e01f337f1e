/*
 * Reused large magic pickup that plays an appear sound on init, refuses pickup while the player's
 * magic is full, and grants 50 magic through an interaction packet. While idle it loops a scale
 * pulse. dispose returns it to its cache through the delegate passed to setReturnFunction, so that
 * delegate must be set before dispose is called.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class PickupMagicGlobeLarge:PickupBase, ICacheableElement
{
	CacheReturn<ICacheableElement> _returnFunction;
    public PickupMagicGlobeLarge()
        : base()
    {
        
    }

	public PickupMagicGlobeLarge init(float pX, float pY)
	{
		this._baseInit(pX, pY);
		this.animate(ANIM.Pickups_magic_pickup_large);
		SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_manapip_appear_revised2, 0.6f);
		return this;
	}

	override public void dispose()
	{
		base.dispose();
		this._returnFunction(this);
	}

	override protected SOUND _dropSound()
	{
		return SOUND.NONE;
	}

	override protected SOUND _pickupSound()
	{
		return SOUND.deathstate_sfx_gameplay_manapip_pickup_revised2;
	}

	override protected bool _allowPickup()
	{
		if (ConstantsPlayer.instance.gameData.playerMagicIsMax())
		{
			return false;
		}
		return true;
	}

	override protected void _doInteraction()
	{
		this._player.takeInteraction(InteractionPacket.pass(INTERACTION.MAGIC, new object[]{"amt", 50}));
	}

	override protected void _runIdleTween()
	{
		// Jumps to 1.2 and eases back to 1 over 0.2 s. The 0.8 s tween to the same scale holds it
		// there, and its completion restarts the pulse, about once per second.
		this.scale = 1.2f;
		//pulse
		this._tween.tween(this, 0.2f, new Dictionary<string, float>(){{"scale", 1}}, true, EASE.EASE_OUT, 0, string.Empty, 0);
		this._tween.tween(this, 0.8f, new Dictionary<string, float>(){{"scale", 1}}, false, EASE.LINEAR, 0, string.Empty, 0).onComplete(this._runIdleTween);
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		this._returnFunction = pReturnFunction;
	}

	override protected void _buildAsset (ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.Pickups, pId, SPRITE.NONE);
	}

	Transform ICacheableElement.rootTransform
	{
		get
		{
			return this.rootTransform;
		}
	}
}
