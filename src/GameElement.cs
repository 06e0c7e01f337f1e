/*
 * Game-world element that scales each frame's time step by a per-element factor before handing it
 * to the overridable _update. On render, it pushes its snapped position, negated rotation and
 * scale to the root transform only when the element or its position is dirty. It then renders its
 * children and matches the root's active state to visibility.
 */
using UnityEngine;

public class GameElement : AnimatedElement
{
	protected WMPoint	_workPoint;
	
	public GameElement( ASSET asset = ASSET.NONE, string id = "",
	                     float x = 0, float y = 0,  float z = 0,
						 float rotX = 0, float rotY = 0, float rotZ = 0,
						 float scale = 1, float scaleX = 0, float scaleY = 0,  float scaleZ = 0 ) : base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) 
	{
		_workPoint = new WMPoint(0, 0, 0);
	}

	public override void dispose()
	{
		_workPoint = null;
		base.dispose();
	}
	
	public WMPoint velocity { get { return _velocity; } }
	public virtual float timeScale() { return 1; }
	
	// =========================================================
	//
	// UPDATE
	//
	// =========================================================

	public sealed override void update( float dt )
	{
		// update is sealed, so subclasses override _update instead. A timeScale of 0.5 turns dt
		// 0.016 into 0.008.
		_update( dt * timeScale() );
	}

	protected virtual void _update( float dt ) {}
	
	public virtual void updatePositionFromVelocity( float dt )
	{
		// Only x and y are integrated; z is left unchanged. With velocity (3, -2) and dt 0.5, the
		// position moves by (1.5, -1).
		_pos.x += (_velocity.x * dt);
		_pos.y += (_velocity.y * dt);
	}
	
	// =========================================================
	//
	// RENDER
	//
	// =========================================================
	
	public override void render()
	{
		if( _dirty == true || _pos.dirty == true )
		{
			dirty = false;
			_pos.dirty = false;
			
			// x and y are floored to whole units and y is negated, so a game-space y of 4.2
			// becomes -4 in Unity; z is not floored.
			_rootTransform.localPosition = new Vector3( (float)Mathf.FloorToInt( pos.x + offsetX ), (float)-Mathf.FloorToInt( pos.y + offsetY ), pos.z + offsetZ );
			_rootTransform.localRotation = Quaternion.Euler( new Vector3( -rotationX, -rotationY, -rotationZ ) );
			_rootTransform.localScale = new Vector3( scaleX*_overrideScaleX, scaleY*_overrideScaleY, scaleZ*_overrideScaleZ );
			_postRender();
			_applyColor();
		}
		
		// Children render on every call, whether or not this element was dirty.
		foreach( Element child in _children )
			child.render();
		
		if( _root != null )
			_root.SetActive( visible );
	}
}
