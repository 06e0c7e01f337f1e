/*
 * Base for ground pickups that pop in, wait in IDLE until the player comes close, then attach to
 * the player and shrink away. `_baseInit` plays the pop tweens, whose completion moves the pickup
 * from IN to IDLE. `_update` checks range and, for pickups that need confirming, the interact
 * input. `_doPickup` then runs the hook chain of sound, HUD message, `_doInteraction`, USED and
 * `_onUsed`, whose exit tween ends by setting `doDelete`. Subclasses change behaviour through the
 * virtual hooks for range, sounds, scale, permission, confirmation and idle animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickupBase : TileEntity
{
	protected PICKUP_STATE _state;

	protected bool _inPlayer;

	public PickupBase() : base(ENTITY_TYPE.NON_TRACKED, ASSET.NONE, string.Empty, 0, 0, -4, 0, 0, 0, 1)
	{
		// asset is set in generic pick-up init
	}

	/// <summary>
	/// Resets a reused instance and starts it tiny at 0.1 scale in state IN. Only the completion of
	/// the bounce tween moves it to IDLE.
	/// </summary>
	protected void _baseInit(float pX, float pY)
	{
		_root.SetActive(true);

		doDelete = false;
		alpha = 1;

		_inPlayer = false;

		scaleX = 0.1f;
		scaleY = 0.1f;

		_state = PICKUP_STATE.IN;

		_pos.to(pX, pY);

		if(_dropSound() != SOUND.NONE)
		{
			SolterexCloud.instance.sound.playClip(_dropSound(), 0.35f, true);
		}

		// The pop time is 0.5–0.75s, e.g. a roll of 60 gives 0.6s: a 0.15s rise to offset -20,
		// then a 0.6s bounce back to 0.
		float nPopTime = SolterexCloud.instance.random.getRandomFloat(50, 75) * (1 / 100.0f);

		_tween.tween(this, nPopTime * 0.25f, new Dictionary<string, float>()
			{
				{"offsetY", -20}
		}, true, EASE.EASE_OUT, 0, "o");
		_tween.tween(this, nPopTime, new Dictionary<string, float>()
			{
				{"offsetY", 0}
		}, false, EASE.EASE_BOUNCE_OUT, 0, "o").onComplete(_onInComplete);
		_tween.tween(this, 0.2f, new Dictionary<string, float>()
			{
				{"scaleX", _finalScale()},
				{"scaleY", _finalScale()},
		}, true, EASE.EASE, 0, "s");
	}

	/// <summary>
	/// Only deactivates. Pooled subclasses return themselves to their cache after calling this.
	/// </summary>
	public override void dispose()
	{
		_root.SetActive(false);
	}

	protected override COLLISION[] _collisionArray()
	{
		return TileEntity._COLLISION_NONE;
	}

	protected override int _collisionWidth()
	{
		return 0;
	}

	protected enum PICKUP_STATE
	{
		IN,
		IDLE,
		USED
	}

	protected virtual string _messageText()
	{
		return string.Empty;
	}

	protected virtual float _pickupRange()
	{
		return 20;
	}

	protected virtual SOUND _pickupSound()
	{
		return SOUND.NONE;
	}

	protected virtual SOUND _dropSound()
	{
		return SOUND.NONE;
	}

	protected virtual float _finalScale()
	{
		return 1;
	}

	public override float radius()
	{
		return 15;
	}

	protected virtual bool _allowPickup()
	{
		return true;
	}

	protected virtual bool _confirmPickup()
	{
		return false;
	}

	protected virtual string _confirmMessage()
	{
		return string.Empty;
	}

	/// <summary>
	/// Once attached to the player, the pickup sorts one unit below the player's y so it draws in
	/// front.
	/// </summary>
	protected override int _sortY()
	{
		if(_inPlayer)
		{
			return Mathf.FloorToInt(_player.y + 1);
		}
		else
		{
			return base._sortY();
		}
	}

	protected override void _update(float dt)
	{
		base._update(dt);

		// Off-screen pickups skip range checks entirely, so one cannot be collected while its
		// sprite is not visible.
		if(!_sprite.isVisible)
		{
			// for the sake of performance

			return;
		}

		switch(_state)
		{
			case PICKUP_STATE.IDLE:
				if(_allowPickup())
				{
					// pick-ups get mixed with player depth at the last minute, so we can ignore y offset checking

					if(_quickIsPlayerInRange(_pickupRange()))
					{
						// Confirmed pickups use the shared interaction flag so only one prompt is
						// claimed while no message is open. Even then they wait for a fresh
						// interact press, unless auto-pickup is on.
						if(_confirmPickup() && !ConstantsApp.prefs.autoPickup)
						{
							if(!SolterexCloud.instance.getBool(CLOUD.BOOL_PLAYER_HAS_INTERACTION))
							{
								if(!SolterexCloud.instance.getBool(CLOUD.BOOL_MESSAGE_OPEN))
								{
									SolterexCloud.instance.setBool(CLOUD.BOOL_PLAYER_HAS_INTERACTION, true);

									ConstantsEvent.instance.setInteractText(_confirmMessage(), _pos.x, _pos.y);

									if(SolterexCloud.instance.input.getInputFresh(INPUT_TYPE.PLAYER_INTERACT))
									{
										_doPickup();
									}
								}
							}
						}
						else
						{
							_doPickup();
						}
					}
				}
				break;
			case PICKUP_STATE.USED:

				break;
		}
	}

	/// <summary>
	/// Setting USED before `_onUsed` keeps the IDLE branch from picking the same item up twice.
	/// </summary>
	protected virtual void _doPickup()
	{
		if(_pickupSound() != SOUND.NONE)
		{
			SolterexCloud.instance.sound.playClip(_pickupSound(), 0.6f, true);
		}

		ConstantsUI.instance.showHudMessage(_messageText());

		_doInteraction();

		_state = PICKUP_STATE.USED;

		_onUsed();
	}

	protected virtual void _doInteraction()
	{

	}

	protected virtual void _onUsed()
	{
		// Reparents to the player and turns the position into player-local coordinates, e.g. a
		// pickup at (110, 50) with the player at (100, 40) becomes (10, 10).
		_rootTransform.parent = _player.rootTransform;

		_pos.to(_pos.x - _player.pos.x, _pos.y - _player.pos.y);

		_inPlayer = true;

		_beginPickupTween();
	}

	protected virtual void _beginPickupTween()
	{
		// Over 0.15s the pickup slides to the player's origin, halves in size and rises to offset
		// -12. Completion marks it for deletion.
		float nTime = 0.15f;

		_tween.tween(this, nTime, new Dictionary<string, float>()
			{
				{"x", 0},
		}, true, EASE.EASE_IN, 0, "ex");
		_tween.tween(this, nTime, new Dictionary<string, float>()
			{
				{"scaleX", 0.5f},
				{"scaleY", 0.5f},
				{"y", 0},
				{"offsetY", -12},
		}, true, EASE.EASE_OUT, 0, "ey").onComplete(_tweenOutComplete);
	}

	protected virtual void _onInComplete()
	{
		_state = PICKUP_STATE.IDLE;

		_runIdleTween();
	}

	/// <summary>
	/// Empty here. Globe subclasses loop a pulse from it.
	/// </summary>
	protected virtual void _runIdleTween()
	{
		// overridden by children
	}

	protected virtual void _tweenOutComplete()
	{
		doDelete = true;
	}
}
