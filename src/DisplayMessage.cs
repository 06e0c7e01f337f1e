using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's message line. It takes the next message from ConstantsUI's queue, fades it in with
/// its item or sprite beside it, holds it, fades it out and then takes the next one.
/// CLOUD.BOOL_MESSAGE_OPEN is true while a message is up.
/// </summary>
public class DisplayMessage : Element
{
	private const float _FADE_TIME = 0.25f;
	private const float _SHOW_TIME = 3f;
	private const float _ICON_OFFSET = 12f;

	private WMTweener _tween;
	private TextLocalized _text;
	private AnimatedElement _icon;
	private float _timer;
	private bool _showing;

	public DisplayMessage( WMTweener pTween, float y )
		: base( ASSET.NONE, SPRITE.NONE, "Message", 0, y )
	{
		_tween = pTween;
		_text = addElement<TextLocalized>( new TextLocalized( string.Empty, TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -1 ) );
		_icon = addElement<AnimatedElement>( new AnimatedElement( ASSET.Items, "MessageIcon", 0, 0, -1 ) );
		_icon.visible = false;
		_showing = false;
		alpha = 0;
	}

	public override void dispose()
	{
		if( _showing )
		{
			SolterexCloud.instance.setBool( CLOUD.BOOL_MESSAGE_OPEN, false );
		}
		if( _tween != null )
		{
			_tween.stopObject( this );
		}
		_tween = null;
		_text = null;
		_icon = null;
		base.dispose();
	}

	public override void update( float dt )
	{
		base.update( dt );
		if( _showing )
		{
			_timer -= dt;
			if( _timer <= 0 )
			{
				_showing = false;
				SolterexCloud.instance.setBool( CLOUD.BOOL_MESSAGE_OPEN, false );
				_tween.tween( this, _FADE_TIME, new Dictionary<string, float>() { { "alpha", 0 } }, true, EASE.LINEAR, 0, "msg" );
			}
			return;
		}
		// The next message waits for the last one to fade out.
		if( alpha > 0 )
		{
			return;
		}
		HudMessage tMessage = ConstantsUI.instance.nextMessage();
		if( tMessage != null )
		{
			_show( tMessage );
		}
	}

	private void _show( HudMessage pMessage )
	{
		_text.setText( pMessage.id, pMessage.values );

		if( pMessage.item != ITEM.NONE )
		{
			ConstantsItems.instance.setItemIcon( pMessage.item, _icon, 1f );
			_icon.visible = true;
		}
		else if( pMessage.sprite != SPRITE.NONE )
		{
			_icon.setSprite( pMessage.sprite );
			_icon.scale = 1f;
			_icon.visible = true;
		}
		else
		{
			_icon.visible = false;
		}
		_icon.x = -_text.width * 0.5f - _ICON_OFFSET;

		_showing = true;
		SolterexCloud.instance.setBool( CLOUD.BOOL_MESSAGE_OPEN, true );
		_timer = _FADE_TIME + _SHOW_TIME;
		_tween.tween( this, _FADE_TIME, new Dictionary<string, float>() { { "alpha", 1 } }, true, EASE.LINEAR, 0, "msg" );
	}
}
