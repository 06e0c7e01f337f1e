using UnityEngine;

/// <summary>
/// Shows the key or button currently bound to an input, kept up to date when the binding
/// changes.
/// </summary>
public class DisplayInput : Element
{
	private INPUT_TYPE _input;
	private bool _short;
	private string _shown;
	private TextLocalized _text;

	/// <summary>
	/// pLayer (when not 0) is the GameObject layer, pTextScale the text's scale, pShade its grey
	/// level, and pShort picks the binding's short name over its full one.
	/// </summary>
	public DisplayInput( INPUT_TYPE pInput, float x = 0, float y = 0, float z = 0,
	                     int pLayer = 0, float pTextScale = 0.25f, float pShade = 0.6f, bool pShort = false )
		: base( ASSET.NONE, SPRITE.NONE, "Input" + pInput, x, y, z )
	{
		_input = pInput;
		_short = pShort;
		_shown = null;
		_text = addElement<TextLocalized>( new TextLocalized( "gameplay_input", TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, 0, 0, 0, 0, pTextScale, 0, 0, 0, string.Empty ) );
		setTextColor( pShade, pShade, pShade, 1 );
		if( pLayer != 0 )
		{
			_root.layer = pLayer;
			_text.root.layer = pLayer;
		}
		_refresh();
	}

	public override void dispose()
	{
		_text = null;
		base.dispose();
	}

	public void setTextColor( float r, float g, float b, float a )
	{
		_text.setColor( r, g, b, a );
	}

	public override void setRenderDepth( int pDepth )
	{
		base.setRenderDepth( pDepth );
		_text.setRenderDepth( pDepth );
	}

	public override void setSortingLayer( string pLayer )
	{
		base.setSortingLayer( pLayer );
		_text.setSortingLayer( pLayer );
	}

	public override void update( float dt )
	{
		base.update( dt );
		_refresh();
	}

	private void _refresh()
	{
		GameBinding tBinding = SolterexCloud.instance.input.getGameBinding( _input );
		string tName = ( tBinding == null ) ? string.Empty : ( _short ? tBinding.localizedNameShort : tBinding.localizedName );
		if( tName != _shown )
		{
			_shown = tName;
			_text.setText( "gameplay_input", tName );
		}
	}
}
