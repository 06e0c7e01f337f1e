using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen run by WMScreenManager. The manager builds it (_buildScreen, then _onViewportResize),
/// opens it (state IN, then _openScreen, which must end in _onOpenComplete: state OPEN) and closes
/// it (state CLOSE, then _closeScreen, which must end in _onCloseComplete), after which the
/// manager disposes it. Input reaches _onEventInput while the screen is on top. Cursor buttons,
/// added with _addCursorButton, are stepped through with _cursorInc and _cursorDec and clicked
/// with _clickCurrentCursorButton; a cursor marker follows the current one.
/// </summary>
public class ScreenBase : Element
{
	private const float _CURSOR_CHANGE_TIMEOUT = 0.5f;
	private const float _CURSOR_Z = -20f;

	protected SCREEN _id;
	protected SCREEN_STATE _state;
	protected bool _isOnTop;
	protected WMTweener _tween;

	protected List<ButtonBase> _cursorButtons;
	/// <summary>While above 0, pointer hovering does not move the cursor (keys moved it last).</summary>
	protected float _cursorChangeTimeout;
	private List<Vector3> _cursorSpreads;
	private int _cursorIndex;
	private AnimatedElement _cursor;

	private bool _built;
	private bool _closed;

	public ScreenBase( SCREEN pId ) : base( ASSET.NONE, SPRITE.NONE, string.Empty )
	{
		_id = pId;
		_state = SCREEN_STATE.NONE;
		_isOnTop = false;
		_tween = new WMTweener();
		_cursorButtons = new List<ButtonBase>();
		_cursorSpreads = new List<Vector3>();
		_cursorIndex = 0;
		_cursorChangeTimeout = 0;
		_built = false;
		_closed = false;
	}

	public override void dispose()
	{
		// The children go first: they may still stop their tweens on this screen's tweener.
		base.dispose();
		if( _tween != null )
		{
			_tween.dispose();
		}
		_tween = null;
		_cursorButtons = null;
		_cursorSpreads = null;
		_cursor = null;
	}

	// =========================================================
	//
	// LIFECYCLE (driven by WMScreenManager)
	//
	// =========================================================

	public SCREEN id { get { return _id; } }
	public SCREEN_STATE state { get { return _state; } }

	/// <summary>True once the close has completed; the manager then disposes the screen.</summary>
	public bool isClosed { get { return _closed; } }

	/// <summary>Builds the screen and starts opening it; pAnimate false skips the open tween.</summary>
	public void open( bool pAnimate )
	{
		if( !_built )
		{
			_built = true;
			_buildScreen();
			_onViewportResize();
			render();
		}
		_state = SCREEN_STATE.IN;
		if( pAnimate )
		{
			_openScreen();
		}
		else
		{
			_onOpenComplete();
		}
	}

	/// <summary>Starts closing the screen; pAnimate false skips the close tween.</summary>
	public void close( bool pAnimate )
	{
		if( _state == SCREEN_STATE.CLOSE || _closed )
		{
			return;
		}
		_state = SCREEN_STATE.CLOSE;
		_isOnTop = false;
		if( pAnimate )
		{
			_closeScreen();
		}
		else
		{
			_onCloseComplete();
		}
	}

	public void setOnTop( bool pOnTop )
	{
		_isOnTop = pOnTop;
	}

	/// <summary>Passes one input event to the screen: hover moves the cursor, then _onEventInput.</summary>
	public void handleInput( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
	{
		if( _closed )
		{
			return;
		}
		if( pInput == INPUT_TYPE.MOUSE && pPhase == INPUT_PHASE.MOVE && pPointer != null && _cursorChangeTimeout <= 0 )
		{
			WMPoint tPoint = pPointer.viewportAtZ( 0 );
			for( int i = 0; i < _cursorButtons.Count; i++ )
			{
				if( i != _cursorIndex && _cursorButtons[i].visible && _cursorButtons[i]._hitTest( tPoint ) )
				{
					_currentCursorIndex = i;
					break;
				}
			}
		}
		_onEventInput( pInput, pPhase, pPointer );
	}

	protected virtual void _buildScreen() {}

	/// <summary>Default open: no animation.</summary>
	protected virtual void _openScreen()
	{
		_onOpenComplete();
	}

	/// <summary>Default close: no animation.</summary>
	protected virtual void _closeScreen()
	{
		_onCloseComplete();
	}

	protected virtual void _onOpenComplete()
	{
		// A close that started during the open tween wins.
		if( _state == SCREEN_STATE.IN )
		{
			_state = SCREEN_STATE.OPEN;
		}
	}

	protected virtual void _onCloseComplete()
	{
		_state = SCREEN_STATE.NONE;
		_closed = true;
	}

	protected virtual void _onViewportResize() {}

	protected virtual void _onEventInput( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer ) {}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SolterexCloud.instance.dispatcher.addEventListener( EVENT.VIEWPORT_RESIZE, _onEventViewportResize );
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SolterexCloud.instance.dispatcher.removeEventListener( EVENT.VIEWPORT_RESIZE, _onEventViewportResize );
	}

	private void _onEventViewportResize( WMEvent pEvent )
	{
		if( _built && !_closed )
		{
			_onViewportResize();
		}
	}

	/// <summary>A short burst of screen static over the top overlay zone, pTime seconds long.</summary>
	protected void _doPulse( float pTime )
	{
		OverlayManager.instance.addPulse( pTime );
	}

	public override void update( float dt )
	{
		_tween.update( dt );
		if( _cursorChangeTimeout > 0 )
		{
			_cursorChangeTimeout -= dt;
		}
		base.update( dt );
		_placeCursor();
	}

	// =========================================================
	//
	// CURSOR
	//
	// =========================================================

	/// <summary>
	/// Registers pButton as the next cursor stop. The cursor marker sits at the button's position
	/// plus (spreadX, spreadY, spreadZ). pSelected makes it the current stop.
	/// </summary>
	protected T _addCursorButton<T>( T pButton, bool pSelected = false, float spreadX = 0, float spreadY = 0, float spreadZ = 0 ) where T : ButtonBase
	{
		_cursorButtons.Add( pButton );
		_cursorSpreads.Add( new Vector3( spreadX, spreadY, spreadZ ) );
		if( _cursor == null )
		{
			_cursor = addElement<AnimatedElement>( new AnimatedElement( ASSET.UIAnim, "Cursor", 0, 0, _CURSOR_Z ) );
			_cursor.animate( "cursoridle" );
		}
		if( pSelected || _cursorButtons.Count == 1 )
		{
			_currentCursorIndex = _cursorButtons.Count - 1;
		}
		return pButton;
	}

	/// <summary>Index of the current cursor stop; setting it moves the cursor there.</summary>
	protected int _currentCursorIndex
	{
		get { return _cursorIndex; }
		set
		{
			if( _cursorButtons.Count == 0 )
			{
				return;
			}
			int tIndex = Mathf.Clamp( value, 0, _cursorMaxIndex );
			if( _cursorIndex >= 0 && _cursorIndex < _cursorButtons.Count && _cursorIndex != tIndex )
			{
				_cursorButtons[_cursorIndex].doOut();
			}
			_cursorIndex = tIndex;
			_cursorButtons[_cursorIndex].doOver();
			_placeCursor();
		}
	}

	/// <summary>Index of the last cursor stop (-1 without any).</summary>
	protected int _cursorMaxIndex { get { return _cursorButtons.Count - 1; } }

	/// <summary>Moves to the next stop; past the last it wraps to the first, or stays when pWrap is false.</summary>
	protected void _cursorInc( bool pWrap = true )
	{
		_stepCursor( 1, pWrap );
	}

	/// <summary>Moves to the previous stop; before the first it wraps to the last, or stays when pWrap is false.</summary>
	protected void _cursorDec( bool pWrap = true )
	{
		_stepCursor( -1, pWrap );
	}

	private void _stepCursor( int pStep, bool pWrap )
	{
		if( _cursorButtons.Count == 0 )
		{
			return;
		}
		int tIndex = _cursorIndex + pStep;
		if( tIndex > _cursorMaxIndex )
		{
			tIndex = pWrap ? 0 : _cursorMaxIndex;
		}
		else if( tIndex < 0 )
		{
			tIndex = pWrap ? _cursorMaxIndex : 0;
		}
		if( tIndex != _cursorIndex )
		{
			SolterexCloud.instance.sound.playClip( SOUND.deathstate_sfx_UI_cursormoveclick );
		}
		_currentCursorIndex = tIndex;
		_cursorChangeTimeout = _CURSOR_CHANGE_TIMEOUT;
	}

	protected void _clickCurrentCursorButton()
	{
		if( _cursorIndex >= 0 && _cursorIndex < _cursorButtons.Count )
		{
			_cursorButtons[_cursorIndex].doClick();
		}
	}

	/// <summary>Puts the cursor marker beside the current stop, hidden if that button is hidden.</summary>
	private void _placeCursor()
	{
		if( _cursor == null || _cursorButtons.Count == 0 )
		{
			return;
		}
		ButtonBase tButton = _cursorButtons[_cursorIndex];
		Vector3 tSpread = _cursorSpreads[_cursorIndex];
		_cursor.pos.to( tButton._globalX() - _globalX() + tSpread.x, tButton._globalY() - _globalY() + tSpread.y, _CURSOR_Z + tSpread.z );
		bool tShow = tButton.root != null && tButton.root.activeInHierarchy;
		if( _cursor.visible != tShow )
		{
			_cursor.visible = tShow;
		}
	}
}
