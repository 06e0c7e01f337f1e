using UnityEngine;

/// <summary>
/// A framed panel of a set width and height. The frame is one sliced sprite on a "Back" child
/// scaled to the panel's size, so anything added to the panel keeps its own scale. A height
/// below the frame's minimum (for example 0) takes the minimum.
/// </summary>
public class NineSliceBase : Element
{
	protected Element _back;
	protected float _width;
	protected float _height;

	public NineSliceBase( float width, float height = 0,
	                      float x = 0, float y = 0, float z = 0,
	                      float rotX = 0, float rotY = 0, float rotZ = 0,
	                      float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0,
	                      int layer = 0 )
		: base( ASSET.NONE, SPRITE.NONE, string.Empty, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_back = addElement<Element>( new Element( ASSET.NONE, SPRITE.NONE, "Back", 0, 0, 1 ) );
		_back._showSprite( Resources.Load<Sprite>( _slicePath() ) );
		if( layer != 0 )
		{
			_root.layer = layer;
			_back.root.layer = layer;
		}
		this.width = width;
		this.height = height;
	}

	public override void dispose()
	{
		_back = null;
		base.dispose();
	}

	/// <summary>Resource path of the frame sprite; each kind of panel has its own.</summary>
	protected virtual string _slicePath()
	{
		return "Sprites/UI/nineslice_small";
	}

	/// <summary>The smallest width or height the frame can be drawn at (two corners).</summary>
	protected virtual float _minSize()
	{
		return 10;
	}

	public override float width
	{
		get { return _width; }
		set
		{
			_width = Mathf.Max( value, _minSize() );
			_back.scaleX = _width / _back.sprite.sprite.bounds.size.x;
		}
	}

	public override float height
	{
		get { return _height; }
		set
		{
			_height = Mathf.Max( value, _minSize() );
			_back.scaleY = _height / _back.sprite.sprite.bounds.size.y;
		}
	}
}
