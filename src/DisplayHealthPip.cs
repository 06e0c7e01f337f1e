/*
 * Turns the player's health into a row of sprites beneath this display: DisplayBase calls _refresh
 * when the cloud value named by _updateValue changes, and the stats listener calls it when maximum
 * health may have changed. Each refresh resizes the pip list to maximum health, then gives every
 * pip its full or empty sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's health as a row of pips, one per point of maximum health, full up to the current
/// health. It refreshes when CLOUD.FLOAT_GAME_PLAYER_HP or the stats change.
/// </summary>
public class DisplayHealthPip : DisplayBase
{
	private const float _PIP_SPACING = 10f;

	private List<Element> _pips;
	private int _full;

	public DisplayHealthPip( float x, float y, WMTweener pTween )
		: base( pTween, ASSET.NONE, SPRITE.NONE, "HealthPips", x, y )
	{
		_pips = new List<Element>();
		_refresh();
	}

	public override void dispose()
	{
		_pips = null;
		base.dispose();
	}

	protected override CLOUD _updateValue()
	{
		return CLOUD.FLOAT_GAME_PLAYER_HP;
	}

	protected override void _addEventListeners()
	{
		base._addEventListeners();
		SolterexCloud.instance.dispatcher.addEventListener( EVENT.PLAYER_CHANGE_STATS, _onEventStats );
	}

	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
		SolterexCloud.instance.dispatcher.removeEventListener( EVENT.PLAYER_CHANGE_STATS, _onEventStats );
	}

	private void _onEventStats( WMEvent pEvent )
	{
		_refresh();
	}

	protected override void _refresh()
	{
		// The guard covers _refresh running before the list exists, as from DisplayBase's
		// constructor.
		if( _pips == null )
		{
			return;
		}
		// Maximum health rounds up and never goes below 0, so 4.2 gives 5 pips.
		int tMax = Mathf.Max( 0, Mathf.CeilToInt( ConstantsPlayer.instance.gameData.getStatValue( CHARACTER_STAT.HP_MAX ) ) );
		// Current health 2.1 with 5 pips gives 3 full ones.
		_full = Mathf.Clamp( Mathf.CeilToInt( SolterexCloud.instance.getFloat( CLOUD.FLOAT_GAME_PLAYER_HP ) ), 0, tMax );

		while( _pips.Count < tMax )
		{
			// New pips go on the end at count times the spacing, so existing pips keep their
			// places.
			_pips.Add( addElement<Element>( new Element( ASSET.NONE, SPRITE.NONE, "Pip", _pips.Count * _PIP_SPACING, 0, 0 ) ) );
		}
		while( _pips.Count > tMax )
		{
			// Flagging doDelete lets Element.update dispose and remove the child on its next pass.
			_pips[_pips.Count - 1].doDelete = true;
			_pips.RemoveAt( _pips.Count - 1 );
		}
		for( int i = 0; i < _pips.Count; i++ )
		{
			_pips[i]._showSprite( Resources.Load<Sprite>( ( i < _full ) ? "Sprites/UI/hud_health_pip_full" : "Sprites/UI/hud_health_pip_empty" ) );
		}
	}
}
