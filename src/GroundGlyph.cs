using UnityEngine;

/// <summary>
/// A pooled glyph drawn on the ground by abilities: the bright sprite flashes in, the dim one
/// stays and fades out, then the glyph removes itself. An EXPLODE glyph is drawn larger.
/// </summary>
public class GroundGlyph : GameElement, ICacheableElement
{
	private const float _FLASH_TIME = 0.2f;
	private const float _LIFE_TIME = 1.4f;

	private CacheReturn<ICacheableElement> _returnFunction;
	private SPRITE _dim;
	private float _time;
	private bool _dimmed;

	public GroundGlyph() : base( ASSET.NONE, "GroundGlyph" )
	{
	}

	public void setReturnFunction( CacheReturn<ICacheableElement> pReturnFunction )
	{
		_returnFunction = pReturnFunction;
	}

	/// <summary>Pooled: the glyph goes back to its cache instead of being destroyed.</summary>
	public override void dispose()
	{
		_root.SetActive( false );
		_returnFunction( this );
	}

	public GroundGlyph init( float pX, float pY, Color pColor, WMTweener pTween, SPRITE pBright, SPRITE pDim, GLYPH_POWER pPower )
	{
		doDelete = false;
		_root.SetActive( true );
		visible = true;

		_pos.to( pX, pY, 0 );
		_dim = pDim;
		_time = 0;
		_dimmed = false;
		scale = pPower == GLYPH_POWER.EXPLODE ? 1f : 0.6f;

		setSortingLayer( "Shadow" );
		setSprite( pBright );
		setColor( pColor.r, pColor.g, pColor.b, 1 );
		return this;
	}

	protected override void _update( float dt )
	{
		_time += dt;
		if( !_dimmed && _time >= _FLASH_TIME )
		{
			_dimmed = true;
			setSprite( _dim );
		}
		if( _dimmed )
			alpha = Mathf.Clamp01( 1f - ( _time - _FLASH_TIME ) / ( _LIFE_TIME - _FLASH_TIME ) );
		if( _time >= _LIFE_TIME )
			doDelete = true;
	}
}
