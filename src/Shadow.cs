using UnityEngine;

/// <summary>
/// Pooled shadow that follows a target. dispose returns it to the pool instead of destroying it.
/// </summary>
public sealed class Shadow : TileEntity, ICacheableElement
{
	CacheReturn<ICacheableElement> _returnFunction;
	
	private TileEntity _target; 
	
	public Shadow() : base( ENTITY_TYPE.NON_TRACKED, ASSET.sprite_shadow )
	{
		// nothing special
	}

	public void setReturnFunction( CacheReturn<ICacheableElement> pReturnFunction )
	{
		_returnFunction = pReturnFunction;
	}
	
	public Shadow init( TileEntity pTarget )
	{
		// Cleared on each reuse so a recycled shadow does not start out flagged for deletion.
		doDelete = false;
		
		_root.SetActive( true ); // must be rejiggered because it takes up tiles, blah whatever

		_target = pTarget;
		setSortingLayer( "Shadow" ); // stupid
		return this;
	}
	
	public override void dispose()
	{
		_target = null;
		
		_root.SetActive( false );
		
		// base.dispose is never called here. The return function must be set before the first
		// dispose.
		_returnFunction( this ); // can't dispose, we're recycling
	}
	
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }
	
	protected override void _update( float dt )
	{
		base._update(dt);
		_checkDeletion();
	}
	
	private bool _checkDeletion()
	{
		// Losing the target, or the target being deleted, marks the shadow for deletion.
		if( _target == null || _target.doDelete == true )
		{
			doDelete = true;
		}
		
		return doDelete;
	}
	
	public void updatePos()
	{
		if( _checkDeletion() == true )	return;
		
		// Follows the target's x and y at z 0 and takes its shadowScale.
		_pos.to( _target.pos.x, _target.pos.y, 0 );
		scale = _target.shadowScale;
		
		_doApplyRenderable();
	}
	
	/// <summary>
	/// Left empty so the shadow only redraws through updatePos, after it has copied the target's
	/// position.
	/// </summary>
	public override void render()
	{
		// ignore super, use ours
	}
	
	private void _doApplyRenderable()
	{
		base.render();
	}
	
	//
	// ICacheableElement compliance so I can call it from the pool
	Transform ICacheableElement.rootTransform { get { return rootTransform; } }
}
