/*
 * Reused potion pickup of one POTION_TYPE that asks for confirmation and swaps with any potion the
 * player already holds. The prompt shows the potion's name once it is identified or the player has
 * the passive identify ability; otherwise it shows a generic key. While idle it wobbles in a
 * looping rotation tween. dispose stops that tween before the instance goes back to its cache
 * through the return delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using FORGE3D;

public sealed class PickupPotionBase:PickupBase, ICacheableElement
{
	POTION_TYPE _type;
	CacheReturn<ICacheableElement> _returnFunction;
    public PickupPotionBase()
        : base()
    {
        
    }

	public PickupPotionBase init(float pX, float pY, POTION_TYPE pType)
	{
		_baseInit(pX, pY);
		// Clears any tilt a reused instance may keep from its idle wobble.
		this.rotationZ = 0;
		this._type = pType;
		this.animate(this._defaultAsset());
		return this;
	}

	override public void dispose()
	{
		if (this._tween != null)
		{
			// Stopping tweens first keeps the self-restarting idle loop from running on an
			// instance that is back in the cache.
			this._tween.stopObject(this);
		}
		base.dispose();
		this._returnFunction(this);
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		this._returnFunction = pReturnFunction;
	}

	override protected bool _confirmPickup()
	{
		return true;
	}

	override protected string _confirmMessage()
	{
		if (ConstantsPlayer.instance.gameData.isPotionIdentified(_type) || ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveIdentifyPotions>())
		{
			return ConstantsPotions.instance.getCurrentPotionName(this._type);	
		}
		
		return "player_int_pickup_potion";
	}

	string _defaultAsset()
	{
		return ConstantsPotions.instance.getPotionAssetName(this._type);
	}

	override protected void _buildAsset (ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.Pickups, pId, SPRITE.NONE);
	}

	override protected string _messageText()
	{
		return ConstantsPotions.instance.getPotionMessageText(this._type);
	}

	override protected float _pickupRange()
	{
		return 25f;
	}

	override protected void _postRender()
	{
		base._postRender();
	}

	override protected SOUND _pickupSound()
	{
		return SOUND.deathstate_sfx_gameplay_potionpickup;
	}

	override protected SOUND _dropSound()
	{
		return SOUND.deathstate_sfx_gameplay_potion_appear;
	}

	override protected void _doPickup()
	{
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.GetPotion, _type.ToString());
		// A potion the player already holds is spawned back into the world before it is replaced,
		// so picking one up swaps potions rather than discarding one.
		if (ConstantsPlayer.instance.gameData.potionCurrent != POTION_TYPE.NONE)
		{
			ConstantsEvent.instance.spawnPotion(ConstantsPlayer.instance.gameData.potionCurrent);
		}
		ConstantsPlayer.instance.gameData.potionCurrent = this._type;
		this._state = PICKUP_STATE.USED;
		this._onUsed();
	}

	override protected void _onUsed()
	{	
		base._onUsed();
	}

	override protected void _runIdleTween()
	{
		// Each loop picks a new duration between 0.3 and 0.5. With 0.4 it tilts to -8 over 0.3,
		// swings to +8 and then -8 over 0.4 each, settles to 0 over 0.2, and then repeats.
		float _tweenTimeMod = SolterexCloud.instance.random.getRandomFloat(0.3f, 0.5f, string.Empty);
		float offSet = 8f;
        
		this._tween.tween(this, _tweenTimeMod * 0.75f, new Dictionary<string, float>(){{"rotation", -offSet}}, true, EASE.EASE_OUT, 0.8f);
		this._tween.tween(this, _tweenTimeMod, new Dictionary<string, float>(){{"rotation", offSet}}, false, EASE.EASE);
		this._tween.tween(this, _tweenTimeMod, new Dictionary<string, float>(){{"rotation", -offSet}}, false, EASE.EASE);
		this._tween.tween(this, _tweenTimeMod * 0.5f, new Dictionary<string, float>(){{"rotation", 0}}, false, EASE.EASE_IN).onComplete(this._runIdleTween);
	}

	override protected void _update(float dt)
	{	
		base._update(dt);
		if (!this._sprite.isVisible)
		{
			return;
		}
	}

	Transform ICacheableElement.rootTransform
	{
		get
		{
			return this.rootTransform;
		}
	}
}
