/*
 * An item drop whose prompt, sounds and pickup effect depend on the item's character slot. `init`
 * looks up the item definition and shows a looping glow unless the player already has that item
 * equipped. The glow is killed when the pickup starts or the object is disposed. Organ slots fly
 * into the player at a slot-specific height and end in a splat. Equipment slots use the base exit
 * tween. The pool's return delegate is called after the base dispose.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class PickupDropBase : PickupBase, ICacheableElement
{
	private ITEM _type;
	private ItemDef _def;

	private CacheReturn<ICacheableElement> _returnFunction;

	private CHARACTER_SLOT _slot;

	private float _particleOffsetY;

	private ParticleBase _particle;

	public PickupDropBase() : base()
	{

	}

	public PickupDropBase init(ITEM pType, float pX, float pY)
	{
		// `_baseInit` runs first so `_pos` is set before the glow particle is placed there.
		_baseInit(pX, pY);

		_type = pType;
		_def = ConstantsItems.instance.getItemDef(_type);
		_slot = _def.slot();

		ConstantsItems.instance.setItemIcon(_type, this);

		if(!ConstantsPlayer.instance.gameData.hasEquippedItem(_type))
		{
			_particle = ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.ITEM_PICKUP_GLOW_LOOP, 0, LAYER.PLAYER_BEHIND, 0, -5, 0, 6);

			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_item_appear_revised3, 0.5f, true);
		}

		return this;
	}

	protected override float _pickupRange()
	{
		return 25;
	}

	protected override bool _confirmPickup()
	{
		return true;
	}

	protected override string _confirmMessage()
	{
		// Uses a non-empty custom string first, then the item's own name key once it is
		// identified, and otherwise a generic organ or relic key chosen by slot.
		if(_def.customPickupString().Length > 0)
		{
			return _def.customPickupString();
		}

		if(ConstantsPlayer.instance.slotData.getItemIdentified(_def.id()))
		{
			return "item_name_" + _def.id();
		}

		switch(_slot)
		{
			case CHARACTER_SLOT.BRAIN:
			case CHARACTER_SLOT.HEART:
			case CHARACTER_SLOT.STOMACH:
			case CHARACTER_SLOT.COSMETIC:
				return "player_int_pickup_organ";
			default:
				return "player_int_pickup_relic";
		}
	}

	protected override SOUND _dropSound()
	{
		return SOUND.NONE;
	}

	protected override SOUND _pickupSound()
	{
		switch(_slot)
		{
			case CHARACTER_SLOT.BRAIN:
			case CHARACTER_SLOT.HEART:
			case CHARACTER_SLOT.STOMACH:
			case CHARACTER_SLOT.COSMETIC:
				return SOUND.deathstate_sfx_gameplay_organ_pickup;
			default:
				return SOUND.deathstate_sfx_gameplay_equipmentpickup;
		}
	}

	public void setReturnFunction(CacheReturn<ICacheableElement> pReturnFunction)
	{
		_returnFunction = pReturnFunction;
	}

	public override void dispose()
	{
		if(_particle != null)
		{
			_particle.doDelete = true;
			_particle = null;
		}

		_def = null;

		base.dispose();

		_returnFunction(this);
	}

	protected override void _doInteraction()
	{
		_player.takeInteraction(InteractionPacket.pass(INTERACTION.DROP, "item", _type));
	}

	protected override bool _allowPickup()
	{
		// With the no-organs ability, brain, heart and stomach drops are refused. Cosmetics and
		// equipment are still allowed. The HUD notice shows only the first time, tracked by a
		// flag.
		if(ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveNoOrgans>())
		{
			switch(_slot)
			{
				case CHARACTER_SLOT.BRAIN:
				case CHARACTER_SLOT.HEART:
				case CHARACTER_SLOT.STOMACH:
					if(ConstantsPlayer.instance.gameData.getFlag(FLAG.STARCREEP_NO_ORGAN_NOTIFY) < 1)
					{
						ConstantsPlayer.instance.gameData.setFlag(FLAG.STARCREEP_NO_ORGAN_NOTIFY, 1);
						ConstantsUI.instance.showHudMessage("gameplay_message_starcreep_no_organ");
					}
					return false;
			}
		}

		return true;
	}

	protected override void _beginPickupTween()
	{
		// WARNING KILL PARTICLE!

		if(_particle != null)
		{
			_particle.doDelete = true;
			_particle = null;
		}

		// WARNING FIRST!
		_particleOffsetY = 0;

		// Equipment slots use the base exit. Organ slots set an offset. Any slot not listed keeps
		// offset 0 but still runs the longer tween below.
		switch(_slot)
		{
			case CHARACTER_SLOT.EQUIP_RELIC:
			case CHARACTER_SLOT.EQUIP_GRIMOIRE:
			case CHARACTER_SLOT.EQUIP_WEAPON:
			case CHARACTER_SLOT.EQUIP_FOLLOWER:
				base._beginPickupTween();
				return;
			case CHARACTER_SLOT.BRAIN:
				_particleOffsetY = -18;
				break;
			case CHARACTER_SLOT.STOMACH:
				_particleOffsetY = -4;
				break;
			case CHARACTER_SLOT.HEART:
			case CHARACTER_SLOT.COSMETIC:
				_particleOffsetY = -10;
				break;
		}

		float nTime = 0.6f;

		// `_pos` is player-local here, so the sway goes outward on the pickup's side, e.g. x = -8
		// swings to -16 over 0.15s and then back to 0 over 0.45s.
		float nOffX = 16;
		if(_pos.x < 0)
		{
			nOffX *= -1;
		}

		_tween.tween(this, nTime * 0.25f, new Dictionary<string, float>()
		{
			{"x", nOffX},
			{"y", 0},
		}, true, EASE.EASE_OUT, 0, "ex");
		_tween.tween(this, nTime * 0.75f, new Dictionary<string, float>()
		{
			{"x", 0},
		}, false, EASE.EASE_IN, 0, "ex");
		_tween.tween(this, nTime, new Dictionary<string, float>()
		{
			{"scaleX", 0.5f},
			{"scaleY", 0.5f},
			{"offsetY", _particleOffsetY}
		}, true, EASE.LINEAR, 0, "ey").onComplete(_tweenOutComplete);
	}

	protected override void _tweenOutComplete()
	{
		base._tweenOutComplete();

		// Only organ slots set a non-zero offset, so only they play the splat and spawn blood at
		// the player at that height.
		if(_particleOffsetY != 0)
		{
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_organ_splat, 0.5f, true);

			ConstantsEvent.instance.spawnParticle(_player.pos, PARTICLE_TYPE.BLOOD_FLY, -Mathf.Infinity, LAYER.PLAYER_HUD_ABOVE, 0, 0, 0, _particleOffsetY);
			ConstantsEvent.instance.spawnParticle(_player.pos, PARTICLE_TYPE.BLOOD_SPLAT, -Mathf.Infinity, LAYER.GAME_STATIC, 0, 0, 0, _particleOffsetY);
		}
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.Items, pId, SPRITE.NONE);
	}

	protected override float _finalScale()
	{
		return 1;
	}

	Transform ICacheableElement.rootTransform
	{
		get
		{
			return rootTransform;
		}
	}
}
