using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A clickable element. Pointer presses inside its hit box dispatch EVENT.DOWN, and a release
/// inside after a press dispatches EVENT.CLICK, each carrying the data added with addDispatchData.
/// The look follows the pointer through the _render* hooks: it grows when hovered, shrinks while
/// pressed and springs back on release.
/// </summary>
public class ButtonBase : Element
{
	private const float _SCALE_OVER = 1.1f;
	private const float _SCALE_DOWN = 0.9f;
	private const float _SCALE_TIME = 0.1f;

	protected WMTweener _tween;
	protected WMEventDispatcher _dispatcher;
	protected List<object> _dispatchData;
	protected float _hitWidth;
	protected float _hitHeight;
	protected bool _isDown;
	protected bool _isOver;
	protected float _baseScale;

	/// <summary>Played on click instead of the standard button click when not NONE.</summary>
	public SOUND clickSoundOverride;

	public ButtonBase( WMTweener tween,
	                   ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "",
	                   float x = 0, float y = 0, float z = 0,
	                   float rotX = 0, float rotY = 0, float rotZ = 0,
	                   float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_tween = tween;
		_dispatcher = new WMEventDispatcher();
		_dispatchData = new List<object>();
		_isDown = false;
		_isOver = false;
		_baseScale = scale;
		clickSoundOverride = SOUND.NONE;
		// Without a custom hit box the sprite's size is used.
		_hitWidth = -1;
		_hitHeight = -1;
	}

	public override void dispose()
	{
		if( _tween != null )
		{
			_tween.stopObject( this );
		}
		_tween = null;
		_dispatcher = null;
		_dispatchData = null;
		base.dispose();
	}

	public WMEventDispatcher dispatcher { get { return _dispatcher; } }

	/// <summary>Adds a key and value to the data of every event this button dispatches.</summary>
	public void addDispatchData( string pKey, object pValue )
	{
		_dispatchData.Add( pKey );
		_dispatchData.Add( pValue );
	}

	/// <summary>Sets the hit box to pWidth x pHeight, centred on the button.</summary>
	public void customHitBox( float pWidth, float pHeight )
	{
		_hitWidth = pWidth;
		_hitHeight = pHeight;
	}

	/// <summary>Plays the click sound and dispatches EVENT.CLICK with the dispatch data.</summary>
	public virtual void doClick()
	{
		SolterexCloud.instance.sound.playClip( ( clickSoundOverride != SOUND.NONE ) ? clickSoundOverride : SOUND.deathstate_sfx_UI_buttonclick );
		_dispatch( EVENT.CLICK );
	}

	/// <summary>Shows the hovered look, as when the screen's cursor moves onto this button.</summary>
	public void doOver()
	{
		_isOver = true;
		_renderOver();
	}

	/// <summary>Shows the normal look, as when the screen's cursor leaves this button.</summary>
	public void doOut()
	{
		_isOver = false;
		_renderOut();
	}

	protected void _dispatch( EVENT pEvent )
	{
		if( _dispatcher != null )
		{
			_dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( pEvent, _dispatchData.ToArray() ) );
		}
	}

	// =========================================================
	//
	// POINTER
	//
	// =========================================================

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SolterexCloud.instance.input.inputEvent += _onEventInput;
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SolterexCloud.instance.input.inputEvent -= _onEventInput;
	}

	private void _onEventInput( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
	{
		if( pInput != INPUT_TYPE.MOUSE || pPointer == null || _root == null || !_root.activeInHierarchy )
		{
			return;
		}
		bool tInside = _hitTest( pPointer.viewportAtZ( 0 ) );
		switch( pPhase )
		{
			case INPUT_PHASE.DOWN:
				if( tInside )
				{
					_isDown = true;
					_renderDown();
					_dispatch( EVENT.DOWN );
				}
				break;
			case INPUT_PHASE.MOVE:
				if( tInside != _isOver )
				{
					_isOver = tInside;
					if( tInside )
						_renderOver();
					else
						_renderOut();
				}
				break;
			case INPUT_PHASE.UP:
				if( _isDown )
				{
					_isDown = false;
					_renderReturnUp();
					if( tInside )
					{
						doClick();
					}
				}
				break;
		}
	}

	/// <summary>Whether pPoint (stage units, y down) lies inside the hit box.</summary>
	internal bool _hitTest( WMPoint pPoint )
	{
		float tWidth = ( _hitWidth >= 0 ) ? _hitWidth : width;
		float tHeight = ( _hitHeight >= 0 ) ? _hitHeight : height;
		return Mathf.Abs( pPoint.x - _globalX() ) <= tWidth * 0.5f && Mathf.Abs( pPoint.y - _globalY() ) <= tHeight * 0.5f;
	}

	// =========================================================
	//
	// LOOK
	//
	// =========================================================

	protected virtual void _renderUp()
	{
		_tweenScale( _baseScale );
	}

	protected virtual void _renderOver()
	{
		_tweenScale( _baseScale * _SCALE_OVER );
	}

	protected virtual void _renderOut()
	{
		_tweenScale( _baseScale );
	}

	protected virtual void _renderDown()
	{
		_tweenScale( _baseScale * _SCALE_DOWN );
	}

	/// <summary>After a press: back to hovered if the pointer is still over, else to up.</summary>
	protected virtual void _renderReturnUp()
	{
		if( _isOver )
			_renderOver();
		else
			_renderUp();
	}

	private void _tweenScale( float pScale )
	{
		if( _tween != null )
		{
			_tween.tween( this, _SCALE_TIME, new Dictionary<string, float>() { { "scale", pScale } }, true, EASE.EASE, 0, "button" );
		}
		else
		{
			scale = pScale;
		}
	}
}
