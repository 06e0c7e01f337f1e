using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of the display tree over one GameObject. Position, rotation, scale, colour and
/// visibility are kept here and written to the GameObject's Transform, SpriteRenderer and active
/// flag when render runs. Y grows downward and is negated on the Transform.
/// </summary>
public class Element
{
	protected GameObject _root;
	protected Transform _rootTransform;
	protected SpriteRenderer _sprite;

	protected WMPoint _pos;
	protected List<Element> _children;
	protected Element _parent;

	protected bool _dirty;
	protected bool _visible;
	protected bool _doDelete;

	protected float _offsetX;
	protected float _offsetY;
	protected float _offsetZ;
	protected float _rotationX;
	protected float _rotationY;
	protected float _rotationZ;
	protected float _scaleX;
	protected float _scaleY;
	protected float _scaleZ;
	protected float _overrideScaleX;
	protected float _overrideScaleY;
	protected float _overrideScaleZ;

	protected float _red;
	protected float _green;
	protected float _blue;
	protected float _alpha;
	/// <summary>Own alpha times the parent's, as last applied.</summary>
	protected float _worldAlpha;

	private SPRITE _pendingSprite;

	protected string _sortingLayer;
	protected int _renderDepth;

	public Element( ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "",
	                float x = 0, float y = 0, float z = 0,
	                float rotX = 0, float rotY = 0, float rotZ = 0,
	                float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
	{
		_buildAsset( asset, id, sprite );

		_pos = new WMPoint( x, y, z );
		_children = new List<Element>();

		_rotationX = rotX;
		_rotationY = rotY;
		_rotationZ = rotZ;
		// A zero axis scale means "use the uniform scale".
		_scaleX = ( scaleX != 0 ) ? scaleX : scale;
		_scaleY = ( scaleY != 0 ) ? scaleY : scale;
		_scaleZ = ( scaleZ != 0 ) ? scaleZ : scale;
		_overrideScaleX = _overrideScaleY = _overrideScaleZ = 1;

		_red = _green = _blue = _alpha = _worldAlpha = 1;
		_visible = true;
		_doDelete = false;
		_sortingLayer = null;
		_renderDepth = 0;

		if( _pendingSprite != SPRITE.NONE )
		{
			setSprite( _pendingSprite );
		}

		_dirty = true;
		_addEventListeners();
	}

	/// <summary>
	/// Makes the GameObject: a fresh instance of pAsset's prefab, or without an asset an empty
	/// GameObject named pId (or the class name when pId is empty). pSprite is shown on it once
	/// the element is set up. Subclasses override this to pick their own asset.
	/// </summary>
	protected virtual void _buildAsset( ASSET pAsset, string pId, SPRITE pSprite )
	{
		if( pAsset != ASSET.NONE )
		{
			_root = SolterexCloud.instance.assets.getAsset( pAsset );
			if( !string.IsNullOrEmpty( pId ) )
			{
				_root.name = pId;
			}
		}
		else
		{
			_root = new GameObject( string.IsNullOrEmpty( pId ) ? GetType().Name : pId );
		}
		_rootTransform = _root.transform;
		_sprite = _root.GetComponent<SpriteRenderer>();
		_pendingSprite = pSprite;
	}

	/// <summary>
	/// Removes listeners, disposes the children first (pooled children hand themselves back),
	/// then destroys the GameObject.
	/// </summary>
	public virtual void dispose()
	{
		_removeEventListeners();

		if( _children != null )
		{
			for( int i = _children.Count - 1; i >= 0; i-- )
			{
				_children[i]._parent = null;
				_children[i].dispose();
			}
			_children.Clear();
		}

		if( _root != null )
		{
			Object.Destroy( _root );
		}
		_parent = null;
		_root = null;
		_rootTransform = null;
		_sprite = null;
	}

	// =========================================================
	//
	// TREE
	//
	// =========================================================

	/// <summary>
	/// Adds pElement as a child: its GameObject goes under this one and it is updated and rendered
	/// with this element.
	/// </summary>
	public T addElement<T>( T pElement ) where T : Element
	{
		if( pElement._parent != null )
		{
			pElement._parent._children.Remove( pElement );
		}
		pElement._parent = this;
		_children.Add( pElement );
		pElement.rootTransform.SetParent( _rootTransform, false );
		pElement._markColorDirty();
		return pElement;
	}

	public GameObject root { get { return _root; } }
	public Transform rootTransform { get { return _rootTransform; } }

	// =========================================================
	//
	// UPDATE / RENDER
	//
	// =========================================================

	/// <summary>
	/// Updates the children; a child flagged doDelete is disposed and removed instead.
	/// </summary>
	public virtual void update( float dt )
	{
		for( int i = 0; i < _children.Count; i++ )
		{
			Element tChild = _children[i];
			if( tChild.doDelete )
			{
				_children.RemoveAt( i-- );
				tChild._parent = null;
				tChild.dispose();
				continue;
			}
			tChild.update( dt );
		}
	}

	/// <summary>
	/// Writes position, rotation, scale and colour to the GameObject when something changed, then
	/// renders the children and applies visibility.
	/// </summary>
	public virtual void render()
	{
		if( _dirty == true || _pos.dirty == true )
		{
			_dirty = false;
			_pos.dirty = false;

			_rootTransform.localPosition = new Vector3( _pos.x + _offsetX, -( _pos.y + _offsetY ), _pos.z + _offsetZ );
			_rootTransform.localRotation = Quaternion.Euler( new Vector3( -_rotationX, -_rotationY, -_rotationZ ) );
			_rootTransform.localScale = new Vector3( _scaleX * _overrideScaleX, _scaleY * _overrideScaleY, _scaleZ * _overrideScaleZ );
			_postRender();
			_applyColor();
		}

		foreach( Element child in _children )
			child.render();

		if( _root != null )
			_root.SetActive( _visible );
	}

	/// <summary>Runs after the transform is rewritten and before colour is applied.</summary>
	protected virtual void _postRender() {}

	/// <summary>
	/// Pushes the colour, with alpha multiplied down from the parents, to the sprite renderer.
	/// </summary>
	protected virtual void _applyColor()
	{
		_worldAlpha = _alpha * ( ( _parent != null ) ? _parent._worldAlpha : 1f );
		if( _sprite != null )
		{
			_sprite.color = new Color( _red, _green, _blue, _worldAlpha );
		}
	}

	/// <summary>
	/// Alpha is inherited, so a change marks this element and every descendant for a colour
	/// refresh.
	/// </summary>
	protected void _markColorDirty()
	{
		_dirty = true;
		for( int i = 0; i < _children.Count; i++ )
			_children[i]._markColorDirty();
	}

	protected virtual void _addEventListeners() {}
	protected virtual void _removeEventListeners() {}

	// =========================================================
	//
	// SPRITE / COLOUR / SORTING
	//
	// =========================================================

	/// <summary>The SpriteRenderer showing this element's sprite (null before one is set).</summary>
	public SpriteRenderer sprite { get { return _sprite; } }

	/// <summary>
	/// Shows pSprite through this element's SpriteRenderer, adding one if needed. SPRITE.NONE
	/// clears it. pResetColor puts the colour back to white at the current alpha.
	/// </summary>
	public virtual void setSprite( SPRITE pSprite, bool pResetColor = false )
	{
		_showSprite( SolterexCloud.instance.assets.getSprite( pSprite ) );
		if( pResetColor )
		{
			_red = _green = _blue = 1;
		}
	}

	/// <summary>Puts pSprite on this element's SpriteRenderer, adding one if needed.</summary>
	internal void _showSprite( Sprite pSprite )
	{
		if( _sprite == null )
		{
			_sprite = _root.AddComponent<SpriteRenderer>();
			if( _sortingLayer != null )
				_sprite.sortingLayerName = _sortingLayer;
			_sprite.sortingOrder = _renderDepth;
		}
		_sprite.sprite = pSprite;
		_markColorDirty();
	}

	public virtual Element setColor( float r = 1, float g = 1, float b = 1, float a = 1 )
	{
		_red = r;
		_green = g;
		_blue = b;
		_alpha = a;
		_markColorDirty();
		return this;
	}

	/// <summary>setColor with 0-255 channels.</summary>
	public Element setColorInt( int r = 255, int g = 255, int b = 255, int a = 255 )
	{
		return setColor( r / 255f, g / 255f, b / 255f, a / 255f );
	}

	public float red { get { return _red; } set { _red = value; _markColorDirty(); } }
	public float green { get { return _green; } set { _green = value; _markColorDirty(); } }
	public float blue { get { return _blue; } set { _blue = value; _markColorDirty(); } }
	public float alpha { get { return _alpha; } set { _alpha = value; _markColorDirty(); } }

	public virtual void setSortingLayer( string pLayer )
	{
		_sortingLayer = pLayer;
		if( _sprite != null )
			_sprite.sortingLayerName = pLayer;
	}

	public virtual void setRenderDepth( int pDepth )
	{
		_renderDepth = pDepth;
		if( _sprite != null )
			_sprite.sortingOrder = pDepth;
	}

	// =========================================================
	//
	// GET / SET
	//
	// =========================================================

	public WMPoint pos { get { return _pos; } }

	public float x { get { return _pos.x; } set { _pos.x = value; } }
	public float y { get { return _pos.y; } set { _pos.y = value; } }
	public float z { get { return _pos.z; } set { _pos.z = value; } }

	public float offsetX { get { return _offsetX; } set { _offsetX = value; _dirty = true; } }
	public float offsetY { get { return _offsetY; } set { _offsetY = value; _dirty = true; } }
	public float offsetZ { get { return _offsetZ; } set { _offsetZ = value; _dirty = true; } }

	public float rotationX { get { return _rotationX; } set { _rotationX = value; _dirty = true; } }
	public float rotationY { get { return _rotationY; } set { _rotationY = value; _dirty = true; } }
	public float rotationZ { get { return _rotationZ; } set { _rotationZ = value; _dirty = true; } }
	/// <summary>The in-plane rotation, rotationZ (callers and tweens use both names).</summary>
	public float rotation { get { return _rotationZ; } set { rotationZ = value; } }

	/// <summary>Reads the x scale; setting it sets all three axes.</summary>
	public float scale { get { return _scaleX; } set { _scaleX = _scaleY = _scaleZ = value; _dirty = true; } }
	public float scaleX { get { return _scaleX; } set { _scaleX = value; _dirty = true; } }
	public float scaleY { get { return _scaleY; } set { _scaleY = value; _dirty = true; } }
	public float scaleZ { get { return _scaleZ; } set { _scaleZ = value; _dirty = true; } }

	/// <summary>Drawn width: the sprite's width times the x scale, 0 without a sprite.</summary>
	public virtual float width
	{
		get { return ( _sprite != null && _sprite.sprite != null ) ? _sprite.sprite.bounds.size.x * Mathf.Abs( _scaleX ) : 0; }
		set { if( _sprite != null && _sprite.sprite != null && _sprite.sprite.bounds.size.x != 0 ) scaleX = value / _sprite.sprite.bounds.size.x; }
	}

	/// <summary>Drawn height: the sprite's height times the y scale, 0 without a sprite.</summary>
	public virtual float height
	{
		get { return ( _sprite != null && _sprite.sprite != null ) ? _sprite.sprite.bounds.size.y * Mathf.Abs( _scaleY ) : 0; }
		set { if( _sprite != null && _sprite.sprite != null && _sprite.sprite.bounds.size.y != 0 ) scaleY = value / _sprite.sprite.bounds.size.y; }
	}

	public bool dirty { get { return _dirty; } set { _dirty = value; } }

	/// <summary>Also applied to the GameObject at once, so hidden elements drop out right away.</summary>
	public bool visible
	{
		get { return _visible; }
		set
		{
			_visible = value;
			if( _root != null )
				_root.SetActive( value );
		}
	}

	public void show() { visible = true; }
	public void hide() { visible = false; }

	/// <summary>Flags the element for removal by whatever updates it (its parent or manager).</summary>
	public virtual bool doDelete { get { return _doDelete; } set { _doDelete = value; } }

	/// <summary>This element's position plus its parents', in the y-down space of its root.</summary>
	internal float _globalX() { return _pos.x + _offsetX + ( ( _parent != null ) ? _parent._globalX() : 0 ); }
	internal float _globalY() { return _pos.y + _offsetY + ( ( _parent != null ) ? _parent._globalY() : 0 ); }
}
