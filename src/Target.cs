using UnityEngine;

/// <summary>
/// The player's target marker: a ground circle under the enemy the player fires at, hidden while
/// there is none.
/// </summary>
public class Target : TileEntity
{
	private TileEntity _target;

	public Target() : base( ENTITY_TYPE.NON_TRACKED, ASSET.Effects )
	{
		_target = null;
		setSortingLayer( "Shadow" );
		animate( ANIM.Effects_groundtarget_circle_green );
		visible = false;
	}

	public override void dispose()
	{
		_target = null;
		base.dispose();
	}

	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }
	public override float timeScale()					{ return 1; }

	public void setTarget( TileEntity pTarget )
	{
		_target = pTarget;
		visible = _target != null;
	}

	protected override void _update( float dt )
	{
		if( _target != null && ( _target.doDelete || !_target.targetable ) )
			setTarget( null );

		if( _target != null )
			_pos.to( _target.pos.x, _target.pos.y, 0 );

		base._update( dt );
	}
}
