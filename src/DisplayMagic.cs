using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's magic: a bar filled to magic / maximum magic with the amount beside it. The
/// fill eases to a new value; it refreshes when CLOUD.FLOAT_GAME_PLAYER_MAGIC or the stats change.
/// </summary>
public class DisplayMagic : DisplayBase
{
	private const float _BAR_WIDTH = 60f;
	private const float _BAR_HEIGHT = 4f;

	private Element _back;
	private Element _fill;
	private TextLocalized _text;
	private float _fillWidth;

	public DisplayMagic( float x, float y, WMTweener pTween )
		: base( pTween, ASSET.NONE, SPRITE.NONE, "Magic", x, y )
	{
		_back = addElement<Element>( new Element( ASSET.NONE, SPRITE.NONE, "MagicBack", 0, 0, 0 ) );
		_back._showSprite( Resources.Load<Sprite>( "Sprites/UI/hud_magic_back" ) );
		_back.width = _BAR_WIDTH;
		_back.height = _BAR_HEIGHT;
		_fill = addElement<Element>( new Element( ASSET.NONE, SPRITE.NONE, "MagicFill", 0, 0, -1 ) );
		_fill._showSprite( Resources.Load<Sprite>( "Sprites/UI/hud_magic_fill" ) );
		_fill.height = _BAR_HEIGHT;
		_text = addElement<TextLocalized>( new TextLocalized( "misc_number", TextAnchor.MiddleLeft, 0, 0, 0, _BAR_WIDTH * 0.5f + 4, 0, -1 ) );
		_refresh();
	}

	public override void dispose()
	{
		_back = null;
		_fill = null;
		_text = null;
		base.dispose();
	}

	/// <summary>Tweened by name; the bar is redrawn from it every frame.</summary>
	public float fillWidth
	{
		get { return _fillWidth; }
		set { _fillWidth = value; }
	}

	protected override CLOUD _updateValue()
	{
		return CLOUD.FLOAT_GAME_PLAYER_MAGIC;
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
		if( _text == null )
		{
			return;
		}
		float tMagic = SolterexCloud.instance.getFloat( CLOUD.FLOAT_GAME_PLAYER_MAGIC );
		float tMax = ConstantsPlayer.instance.gameData.getStatValue( CHARACTER_STAT.MAGIC_MAX );
		float tTarget = ( tMax > 0 ) ? Mathf.Clamp01( tMagic / tMax ) * _BAR_WIDTH : 0;
		_tween.tween( this, 0.2f, new Dictionary<string, float>() { { "fillWidth", tTarget } }, true, EASE.EASE, 0, "fill" );
		_text.setText( "misc_number", Mathf.FloorToInt( tMagic ) );
	}

	public override void update( float dt )
	{
		base.update( dt );
		// Left-aligned: the fill grows from the bar's left end.
		_fill.width = _fillWidth;
		_fill.x = ( _fillWidth - _BAR_WIDTH ) * 0.5f;
	}
}
