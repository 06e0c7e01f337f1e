using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates screens from their registered types, keeps the stack of open screens (last opened on
/// top), tells each whether it is on top, updates and renders them, hands input to the top one,
/// and disposes screens once their close has finished.
/// </summary>
public class WMScreenManager
{
	private const string _UI_ROOT = "UI Content";

	private Dictionary<SCREEN, Type> _types;
	private List<ScreenBase> _screens;
	private Transform _container;
	/// <summary>The screen that was on top when each input went down; only it gets the release.</summary>
	private Dictionary<INPUT_TYPE, ScreenBase> _downTargets;

	public WMScreenManager()
	{
		_types = new Dictionary<SCREEN, Type>();
		_screens = new List<ScreenBase>();
		_downTargets = new Dictionary<INPUT_TYPE, ScreenBase>();

		// Screens hang under the scene's UI root, or under a root of their own without one.
		GameObject tHolder = GameObject.Find( _UI_ROOT );
		if( tHolder == null )
		{
			tHolder = new GameObject( _UI_ROOT );
		}
		_container = tHolder.transform;

		SolterexCloud.instance.input.inputEvent += _onEventInput;
	}

	/// <summary>Registers the class that openScreen builds for pId; it needs a (SCREEN) constructor.</summary>
	public void addScreen( SCREEN pId, Type pType )
	{
		_types[pId] = pType;
	}

	/// <summary>
	/// Builds the screen registered for pId and opens it on top of the others. A screen of that id
	/// that is already open is left as it is and returned.
	/// </summary>
	public ScreenBase openScreen( SCREEN pId, bool pAnimate )
	{
		ScreenBase tScreen = _findOpen( pId );
		if( tScreen != null )
		{
			return tScreen;
		}
		tScreen = (ScreenBase)Activator.CreateInstance( _types[pId], pId );
		tScreen.rootTransform.SetParent( _container, false );
		_screens.Add( tScreen );
		_refreshTop();
		tScreen.open( pAnimate );
		return tScreen;
	}

	/// <summary>Starts closing the open screen pId; the screen below becomes the top one once it is disposed.</summary>
	public void closeScreen( SCREEN pId, bool pAnimate )
	{
		ScreenBase tScreen = _findOpen( pId );
		if( tScreen == null )
		{
			return;
		}
		tScreen.close( pAnimate );
		_refreshTop();
	}

	/// <summary>Closes every open screen, then opens pId on its own.</summary>
	public ScreenBase changeScreenTo( SCREEN pId, bool pAnimate )
	{
		foreach( ScreenBase tScreen in _screens.ToArray() )
		{
			if( tScreen.id != pId )
			{
				tScreen.close( pAnimate );
			}
		}
		_refreshTop();
		return openScreen( pId, pAnimate );
	}

	/// <summary>Whether pId is open or opening (a screen that is closing does not count).</summary>
	public bool isScreenOpen( SCREEN pId )
	{
		return _findOpen( pId ) != null;
	}

	/// <summary>Updates and renders every screen, then disposes the ones whose close has finished.</summary>
	public void update( float dt )
	{
		foreach( ScreenBase tScreen in _screens.ToArray() )
		{
			if( tScreen.isClosed )
			{
				continue;
			}
			tScreen.update( dt );
			if( !tScreen.isClosed )
			{
				tScreen.render();
			}
		}

		bool tRemoved = false;
		for( int i = _screens.Count - 1; i >= 0; i-- )
		{
			if( _screens[i].isClosed )
			{
				ScreenBase tScreen = _screens[i];
				_screens.RemoveAt( i );
				tScreen.dispose();
				tRemoved = true;
			}
		}
		if( tRemoved )
		{
			_refreshTop();
		}
	}

	private void _onEventInput( INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer )
	{
		ScreenBase tTop = _top();
		// A key that closed a screen on its press must not act again, on release, on the screen
		// that is on top by then.
		if( pPhase == INPUT_PHASE.DOWN )
		{
			_downTargets[pInput] = tTop;
		}
		else if( pPhase == INPUT_PHASE.UP )
		{
			ScreenBase tTarget;
			_downTargets.TryGetValue( pInput, out tTarget );
			_downTargets.Remove( pInput );
			if( tTarget != tTop )
			{
				return;
			}
		}
		if( tTop != null )
		{
			tTop.handleInput( pInput, pPhase, pPointer );
		}
	}

	private static bool _isLive( ScreenBase pScreen )
	{
		return !pScreen.isClosed && pScreen.state != SCREEN_STATE.CLOSE;
	}

	private ScreenBase _findOpen( SCREEN pId )
	{
		foreach( ScreenBase tScreen in _screens )
		{
			if( tScreen.id == pId && _isLive( tScreen ) )
				return tScreen;
		}
		return null;
	}

	/// <summary>
	/// The last screen, while it is live. One that is closing (or closed, until update disposes it)
	/// leaves no screen on top, so the keys that closed it don't act on the screen below.
	/// </summary>
	private ScreenBase _top()
	{
		if( _screens.Count == 0 || !_isLive( _screens[_screens.Count - 1] ) )
		{
			return null;
		}
		return _screens[_screens.Count - 1];
	}

	private void _refreshTop()
	{
		ScreenBase tTop = _top();
		foreach( ScreenBase tScreen in _screens )
		{
			tScreen.setOnTop( tScreen == tTop );
		}
	}
}
