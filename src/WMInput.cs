/*
 * Polls every bound action and the mouse each frame. It turns held states into DOWN and UP events
 * on inputEvent and keeps per-action held and pressed-this-frame flags for polling. enable must
 * run before update, because it creates the PlayerInputActions instance that update, the binding
 * methods and controllerActive read. disable disposes that instance and stops update. Mouse
 * positions are scaled and flipped against the stored screen height before they reach the single
 * shared WMPointer, which also takes synthetic events from fakeMouseEvent.
 */
using System.Collections.Generic;
using InControl;
using UnityEngine;

public class WMInput
{
	public delegate void EventInputListener( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer );
	public event EventInputListener inputEvent;


	private const string _DEFAULT_POINTER = "def";
	private PlayerInputActions _playerInput;
	private WMPointer _pointer;
	private Vector3 _lastMousePosition;
	private WMPoint _joystickLeft;
	private WMPoint _joystickRight;

	private INPUT_TYPE[] _keys;
	/// <summary>
	/// True while the action is held.
	/// </summary>
	private Dictionary<INPUT_TYPE, bool> _inputsDown;
	/// <summary>
	/// True only on the frame a press is first seen.
	/// </summary>
	private Dictionary<INPUT_TYPE, bool> _inputsFresh;

	private bool _fakeMouse;
	private float _scale;
	private int _screenHeight;
	private bool _enabled = true;

	public WMInput()
	{
		inputEvent = null;
		_inputsDown   = new Dictionary<INPUT_TYPE, bool>();
		_inputsFresh  = new Dictionary<INPUT_TYPE, bool>();
		_keys = WMUtils.getEnumList<INPUT_TYPE>();

		// Seeds both tables with every key in _keys, so getInput and getInputFresh never miss for
		// those keys.
		for( var i = 0; i < _keys.Length; i++ )
		{
			_inputsDown.Add( _keys[i], false );
			_inputsFresh.Add( _keys[i], false );
		}

		_lastMousePosition = new Vector3();
		_fakeMouse = false;
		_scale = 1;
		_screenHeight = Screen.height;

		_joystickLeft = new WMPoint(0, 0, 0);
		_joystickRight = new WMPoint(0, 0, 0);
		_pointer = new WMPointer(_DEFAULT_POINTER, 0);
	}


	public void update( float dt )
	{
		if( !_enabled ){ return; }
		for(int i = 0; i < _keys.Length; i++)
		{
			INPUT_TYPE tKey = _keys[i];
			bool tInput = _playerInput.getInputStatus(tKey);
			// Trace: on frame 1 the action is pressed, so down and fresh become true and DOWN
			// fires. On frame 2 it is still pressed, so fresh becomes false. On frame 3 it is
			// released, so down becomes false and UP fires.
			if( _inputsDown[tKey] )
			{
				_inputsFresh[tKey] = false;
				if( !tInput )
				{
					_inputsDown[tKey] = false;
					// Key events carry no pointer.
					_fireEvent(tKey, INPUT_PHASE.UP, null, false);
				}
			}
			else
			{
				if( tInput )
				{
					_inputsDown[tKey] = true;
					_inputsFresh[tKey] = true;
					_fireEvent(tKey, INPUT_PHASE.DOWN, null, false );
				}
			}
		}

		_joystickLeft.to(_playerInput.move.X, _playerInput.move.Y, 0);
		_joystickRight.to(_playerInput.dodge.X, _playerInput.dodge.Y, 0);

		Vector3 tMousePosition = Input.mousePosition;
		// The scale applies only to real mouse input; fakeMouseEvent coordinates reach the
		// handlers unscaled.
		tMousePosition.x *= _scale;
		tMousePosition.y *= _scale;


		// If the button goes down and up in the same frame, only the down is handled.
		if( Input.GetMouseButtonDown( 0 ) )
		{
			_onPointerDown(tMousePosition.x, tMousePosition.y, false);
		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			_onPointerUp(tMousePosition.x, tMousePosition.y, false);
		}

		// The stored last position is the scaled one, so a move also fires right after a change of
		// scale.
		if( _lastMousePosition != tMousePosition )
		{
			_onPointerMove(tMousePosition.x, tMousePosition.y, false);
			_lastMousePosition = tMousePosition;
		}

		// Advances the pointer's timer for its deltaLine window.
		_pointer.update( dt );
	}

	public void enable()
	{
		_enabled = true;
		_playerInput = new PlayerInputActions();
	}

	public void disable()
	{
		_enabled = false;
		_playerInput.dispose();
		_playerInput = null;
	}

	public void saveInputBindings()
	{
		for( int i = 0; i < ConstantsPlayer.instance.savedKeys.Length; i++ )
		{
			INPUT_TYPE type  = ConstantsPlayer.instance.savedKeys[ i ];
			InputData data = _playerInput.getInputData( type );
			// Stores key, mouse and controller bindings for each saved action, then writes
			// preferences once.
			ConstantsApp.prefs.setInput( type, data.key, data.mouse, data.controller);
		}	
		ConstantsApp.savePreferences();
	}

	public void loadInputBindings()
	{
		for( int i = 0; i < ConstantsPlayer.instance.savedKeys.Length; i++ )
		{
			INPUT_TYPE tType = ConstantsPlayer.instance.savedKeys[ i ];
			if( !ConstantsApp.prefs.hasInput( tType ) ){ continue; }
			InputData data = ConstantsApp.prefs.getInput( tType );
			GameBinding tBind = _playerInput.getGameBinding( tType );
			if( tBind == null ){ continue; }
			// A keyboard binding takes precedence over a mouse one; the controller binding is
			// applied on its own.
			if( data.key != Key.None )  { tBind.setBindings( data.key, true );   }
			else if( data.mouse != Mouse.None )  { tBind.setBindings( data.mouse, true ); }
			else { Debug.Log("Ignoring binding-less input "+tType.ToString()); }

			if( data.controller != InputControlType.None )
			{
				tBind.setBindings( data.controller, true );
			}

			tBind = null;
		}


	}

	public void setScale(float pScale, int pScreenHeight){ _scale = pScale; _screenHeight = pScreenHeight; }

	private void _fireEvent( INPUT_TYPE pId, INPUT_PHASE pPhase, WMPointer pPointer, bool pFake )
	{	
		// Records whether the latest mouse event was synthetic; other inputs leave the flag
		// unchanged.
		if(pId == INPUT_TYPE.MOUSE){ _fakeMouse = pFake; }
		if(inputEvent != null){	inputEvent( pId, pPhase, pPointer ); }
	}

	public bool getInput( INPUT_TYPE pType ){ return _inputsDown[pType]; }
	public bool getInputFresh( INPUT_TYPE pType ){ return _inputsFresh[pType]; }
	public WMPoint joystickVectorLeft(){ return _joystickLeft; }
	public WMPoint joystickVectorRight(){ return _joystickRight; }
	public bool controllerActive(){  return _playerInput.LastInputType == BindingSourceType.DeviceBindingSource;  }

	public WMPointer pointer
	{
		get{ return _pointer; }
	}

	public bool fakeMouse
	{
		get{ return _fakeMouse; }
	}

	public GameBinding getGameBinding( INPUT_TYPE pType ){ return _playerInput.getGameBinding( pType ); }

	public GameBinding getGameBindingByName( string pName ){ return _playerInput.getGameBindingByName( pName ); }

	public void setGameBindingDefaultLeft()
	{
		_playerInput.setDefaultBindingsLeft();
	}

	public void setGameBindingDefaultRight()
	{
		_playerInput.setDefaultBindingsRight();
	}

	public void setGameBindingDefault360()
	{
		_playerInput.setDefaultBindingsController();
	}

	public void fakeMouseEvent(INPUT_PHASE pPhase, float pX, float pY)
	{
		// Phases other than DOWN, MOVE and UP are ignored.
		switch(pPhase)
		{
			case INPUT_PHASE.DOWN: _onPointerDown(pX, pY, true); break;
			case INPUT_PHASE.MOVE: _onPointerMove(pX, pY, true); break;
			case INPUT_PHASE.UP:   _onPointerUp  (pX, pY, true); break;
		}
	}

	private void _onPointerDown(float pX, float pY, bool pFake)
	{
			// Flips y so it counts down from the top; with a screen height of 1080, a y of 100
			// becomes 980.
			_pointer.begin(pX, _screenHeight-pY);
			_fireEvent(INPUT_TYPE.MOUSE, INPUT_PHASE.DOWN, _pointer, pFake);
	}

	private void _onPointerMove(float pX, float pY, bool pFake)
	{
			_pointer.move(pX, _screenHeight-pY);
			_fireEvent(INPUT_TYPE.MOUSE, INPUT_PHASE.MOVE, _pointer, pFake);

	}

	private void _onPointerUp(float pX, float pY, bool pFake)
	{
			_pointer.end(pX, _screenHeight-pY);
			_fireEvent(INPUT_TYPE.MOUSE, INPUT_PHASE.UP, _pointer, pFake);
	}

}
