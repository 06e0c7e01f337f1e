/*
 * Displays one animated banner with an unlocked item's icon and localized name, stacked by its
 * index. A small state machine drives it from HIDDEN through IN and IDLE to OUT and back to
 * HIDDEN, using tweens on this element's alpha and x. Each update copies the element's alpha onto
 * the tray.
 */
using UnityEngine;
using System.Collections.Generic;

internal class UnlockTracker : Element
{
	#region Attributes

	private const float _WIDTH = 350;
	private const float _X_ORIGIN = 0;
	private const float _Y_ORIGIN = 125;
	private const float _Y_SPREAD = 80;
	private const float _DELAY = 0.15f;

	private Element _icon;
	private NineSliceLarge _tray;
	private TextLocalized _text;
	private WMTweener _tween;
	private int _index;

	private STATE _state;

	#endregion

	#region Public Interface

	/// <summary>
	/// Rows stack 80 apart from 125 above the stage's lower reference. For example, index 2 gives y
	/// = -STAGE_CENTER_Y + 285.
	/// </summary>
	public UnlockTracker(int pIndex, WMTweener pTween) : base(ASSET.NONE, SPRITE.NONE, "UnlockTracker", 
		0,
		-ConstantsApp.STAGE_CENTER_Y + _Y_ORIGIN + _Y_SPREAD * pIndex)
	{
		root.layer = 8;

		_tray = addElement<NineSliceLarge>(new NineSliceLarge(_WIDTH, 0, 50));

		_icon = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.sprite_setpiece_chest_gold_01, 
			string.Empty, -275, 25, 0f, 0, 0, 0, 1.5f));
		_icon.root.layer = 8;

		_text = ConstantsUI.addGameText(_tray, "transition_inter_large", TextAnchor.MiddleLeft);
		_text.x = -175;

		_index = pIndex;
		_tween = pTween;

		_setState(STATE.HIDDEN);
	}
	public override void dispose()
	{
		base.dispose();
		_icon = null;
		_tray = null;
		_text = null;
		_tween = null;
	}

	public void setUnlockData(UnlockData pData)
	{
		_icon.setSprite(pData.itemSprite());
		// Sprites wider than 64 or taller than 48 are drawn at scale 1, and smaller ones are
		// doubled.
		if (_icon.sprite.bounds.size.x > 64 || _icon.sprite.bounds.size.y > 48)
		{
			_icon.scale = 1;
		}
		else
		{
			_icon.scale = 2;
		}

		string nameKey = "unlock_name_" + pData.unlockType();
		if (SolterexCloud.instance.localization.hasLocalizationData(nameKey))
		{
			nameKey = SolterexCloud.instance.localization.getLocalizationString(nameKey);
		}
		else
		{
			// On a miss the marker prefixes the full key, not just the unlock type.
			nameKey = "** " + nameKey;
		}

		_text.setText("transition_inter_large", nameKey);
		_setState(STATE.IN);
	}
	public void hide()
	{
		_setState(STATE.OUT);
	}

	public override void	update(float dt)
	{
		base.update(dt);

		// The tweens only change this element's alpha, so the tray is kept in step by copying it
		// here.
		_tray.alpha = alpha;
	}

	#endregion

	#region Private Methods

	private void _setState(STATE pState)
	{
		_state = pState;
		switch (_state)
		{
		case STATE.HIDDEN:
			alpha = 0;
			break;
		case STATE.IN:
			// The banner starts transparent at x -50 and slides to 0 over 0.3 s, after a delay of
			// 0.15 × index, so index 3 waits 0.45 s. It then enters IDLE.
			alpha = 0;
			x = -50;
			_tween.tween(this, 0.3f, new Dictionary<string, float>()
			{
				{"alpha", 1f},
				{"x", 0},
			}, true, EASE.EASE, _DELAY * _index).onComplete(delegate ()
			{
				_setState(STATE.IDLE);
			});
			break;
		case STATE.IDLE:
			break;
		case STATE.OUT:
			// The fade-out has no delay and leaves x unchanged. When it finishes, the banner
			// returns to HIDDEN.
			_tween.tween(this, 0.3f, new Dictionary<string, float>()
			{
				{"alpha", 0f},
			}, true, EASE.EASE).onComplete(delegate ()
			{
				_setState(STATE.HIDDEN);
			});
			break;
		}
	}

	#endregion

	#region Definitions

	private enum STATE
	{
		HIDDEN,
		IN,
		IDLE,
		OUT,
	}

	#endregion
}
