using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One puff of the fog that rims the screen in foggy worlds. It drifts in alpha between
/// _ALPHA_LOW and _ALPHA_HIGH, each puff starting at a random point of the cycle.
/// </summary>
public class FogLayer : Element
{
	private const float _ALPHA_LOW = 0.5f;
	private const float _ALPHA_HIGH = 0.9f;
	private const float _CYCLE_TIME = 3f;

	private WMTweener _tween;

	public FogLayer( WMTweener pTween, float x, float y, float pScale )
		: base( ASSET.NONE, SPRITE.NONE, "Fog", x, y, 0, 0, 0, 0, pScale )
	{
		_tween = pTween;
		_showSprite( Resources.Load<Sprite>( "Sprites/UI/fog" ) );
		alpha = SolterexCloud.instance.random.getRandomFloat( _ALPHA_LOW, _ALPHA_HIGH );
		_drift();
	}

	public override void dispose()
	{
		if( _tween != null )
		{
			_tween.stopObject( this );
		}
		_tween = null;
		base.dispose();
	}

	private void _drift()
	{
		if( _tween == null )
		{
			return;
		}
		float tTarget = ( alpha < ( _ALPHA_LOW + _ALPHA_HIGH ) * 0.5f ) ? _ALPHA_HIGH : _ALPHA_LOW;
		_tween.tween( this, _CYCLE_TIME, new Dictionary<string, float>() { { "alpha", tTarget } }, true, EASE.EASE, 0, "fog" ).onComplete( _drift );
	}
}
