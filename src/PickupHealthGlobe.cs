/*
 * A pooled health globe that pops in, pulses while idle, and heals one pip when collected.
 * `_allowPickup` refuses it while the player's health is full, so it stays on the ground until
 * then. Collecting it changes the health-pips-total flag and passes a HEALTH interaction of 1 to
 * the player. `dispose` deactivates the globe through the base and then returns it through the
 * delegate set by `setReturnFunction`.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class PickupHealthGlobe : PickupBase, ICacheableElement
{
	private CacheReturn<ICacheableElement> _returnFunction;

	public PickupHealthGlobe() : base()
	{

	}

	public PickupHealthGlobe init(float pX, float pY)
	{
		_baseInit(pX, pY);

		animate(ANIM.Pickups_health_pickup);

		SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_healthpip_appear_revised2, 0.5f, true);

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
		return SOUND.deathstate_sfx_gameplay_healthpip_pickup_revised2;
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		_returnFunction = pReturnFunction;
	}

	protected override bool _allowPickup()
	{
		// Refused at full health, so the globe stays IDLE and is checked again every frame.
		if(ConstantsPlayer.instance.gameData.playerHealthIsMax())
		{
			return false;
		}

		return true;
	}

	protected override void _doInteraction()
	{
		ConstantsPlayer.instance.gameData.modifyFlag(FLAG.PLAYER_HEALTH_PIPS_TOTAL, 1);
		_player.takeInteraction(InteractionPacket.pass(INTERACTION.HEALTH, "amt", 1));
	}

	/// <summary>
	/// Each cycle jumps to 1.2 scale, eases back to 1 over 0.2s, then holds for 0.8s. The second
	/// tween's completion restarts the cycle, so it pulses once a second.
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
