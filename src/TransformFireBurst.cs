/*
 * An effect sprite that sits on a given `Transform` and flashes when `pulseVisible` is called.
 * `render` tints it with the player's bullet colour at the current alpha and places it at the
 * target's position. It starts hidden at alpha 0 and plays its animation at double speed. Each
 * pulse sets alpha to 1 and tweens it back to 0 through the tweener passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransformFireBurst : AnimatedElement
{
	private Transform _target;
	private WMTweener _tween;
	private Dictionary<string, float> _offDict;

	public TransformFireBurst(Transform pTransform, WMTweener pTween) : base(ASSET.Effects, string.Empty, 0, 0, 0, 0, 0, 0, 1)
	{
		_target = pTransform;
		_tween = pTween;

		animate(ANIM.Effects_player_fire_burst_idle);
		alpha = 0;

		// One reused target dictionary, so each pulse tweens alpha back to 0 without allocating.
		_offDict = new Dictionary<string, float>()
			{
				{"alpha", 0},
			};

		_animator.speed = 2;
	}

	public override void dispose()
	{
		base.dispose();

		_target = null;
		_tween = null;
		_offDict = null;
	}

	public override void render()
	{
		string unused;
		Color nColor = ConstantsBullet.getBulletColor(TARGET_TYPE.PLAYER, out unused);
		nColor.a = alpha;

		_sprite.color = nColor;

		Vector3 nPos = _target.position;
		// Subtracting 50 from z sets the burst apart in depth from the target's position.
		nPos.z -= 50;

		_rootTransform.localPosition = nPos;
	}

	public void pulseVisible()
	{
		_tweenAlpha(1);
	}

	private void _tweenAlpha(float pAlpha)
	{
		// Jumps to full alpha and then tweens back to 0 over 0.2s.
		alpha = 1;

		_tween.tween(this, 0.2f, _offDict, true, EASE.LINEAR, 0.1f);
	}
}
