using UnityEngine;

/// <summary>
/// The sky behind a world: the world definition's skybox sprite, scrolled against the main
/// camera at a fraction of its movement so it reads as far away.
/// </summary>
public class BackgroundScroller : Element
{
	private const float _PARALLAX = 0.25f;
	private const float _TILE = 512f;
	private const float _COVER = 2048f;

	private Transform _camera;

	public BackgroundScroller( WORLD_DEF pWorld )
		: base( ASSET.NONE, ConstantsLevel.instance.getWorldDef( pWorld ).skyboxId, "Background", 0, 0, 100 )
	{
		width = _COVER;
		height = _COVER;
		GameObject tCamera = GameObject.Find( "MainCamera" );
		_camera = ( tCamera != null ) ? tCamera.transform : null;
	}

	public override void dispose()
	{
		_camera = null;
		base.dispose();
	}

	public override void update( float dt )
	{
		base.update( dt );
		if( _camera == null )
		{
			return;
		}
		// Camera y is up and element y is down; the sky wraps every _TILE units.
		Vector3 tCamera = _camera.position;
		x = -( ( tCamera.x * _PARALLAX ) % _TILE );
		y = ( tCamera.y * _PARALLAX ) % _TILE;
	}
}
