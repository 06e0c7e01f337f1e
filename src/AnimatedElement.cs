using System;
using UnityEngine;

/// <summary>
/// An element that plays an ANIM: a run of frames from the asset manager shown on its sprite at
/// the animation's frame rate. The frames advance every engine frame through an ElementAnimator
/// on the GameObject, honouring the Animator's speed and update mode the way Unity's Animator
/// does, and _onAnimationEvent runs each time the animation reaches its end.
/// </summary>
public class AnimatedElement : Element
{
	protected Animator _animator;
	protected ElementAnimator _elementAnimator;
	protected WMPoint _velocity;
	protected ASSET _asset;
	protected ANIM _currentAnim;

	public AnimatedElement( ASSET asset = ASSET.NONE, string id = "",
	                        float x = 0, float y = 0, float z = 0,
	                        float rotX = 0, float rotY = 0, float rotZ = 0,
	                        float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( asset, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_currentAnim = ANIM.NONE;
		_velocity = new WMPoint( 0, 0, 0 );

		if( _sprite == null )
		{
			_sprite = _root.AddComponent<SpriteRenderer>();
		}
		_animator = _root.GetComponent<Animator>();
		if( _animator == null )
		{
			_animator = _root.AddComponent<Animator>();
		}
		_elementAnimator = _root.AddComponent<ElementAnimator>();
		_elementAnimator.init( _sprite, _animator, _onAnimationEvent );
	}

	public override void dispose()
	{
		if( _elementAnimator != null )
		{
			_elementAnimator.stop();
		}
		_elementAnimator = null;
		_animator = null;
		_velocity = null;
		base.dispose();
	}

	/// <summary>Remembers the asset actually built, which animate(string) names states by.</summary>
	protected override void _buildAsset( ASSET pAsset, string pId, SPRITE pSprite )
	{
		_asset = pAsset;
		base._buildAsset( pAsset, pId, pSprite );
	}

	// =========================================================
	//
	// ANIMATION
	//
	// =========================================================

	public Animator animator { get { return _animator; } }

	/// <summary>
	/// Plays pAnim from its first frame. Asking again for the animation already playing leaves it
	/// running.
	/// </summary>
	public virtual void animate( ANIM pAnim )
	{
		if( pAnim == ANIM.NONE || ( pAnim == _currentAnim && _elementAnimator.isPlaying ) )
		{
			return;
		}
		_currentAnim = pAnim;
		WMAssetManager tAssets = SolterexCloud.instance.assets;
		_elementAnimator.play( tAssets.getAnimationFrames( pAnim ), tAssets.getAnimationFrameRate( pAnim ), tAssets.getAnimationLoops( pAnim ) );
		_markColorDirty();
	}

	/// <summary>
	/// Plays a state of this element's asset by its short name: "idle" on ASSET.EnemyWorld1Boss
	/// plays ANIM.EnemyWorld1Boss_idle. An unknown name leaves the current animation.
	/// </summary>
	public virtual void animate( string pName )
	{
		ANIM tAnim;
		if( Enum.TryParse<ANIM>( _asset.ToString() + "_" + pName, out tAnim ) )
		{
			animate( tAnim );
		}
	}


	/// <summary>A still sprite replaces the running animation.</summary>
	public override void setSprite( SPRITE pSprite, bool pResetColor = false )
	{
		_elementAnimator.halt();
		_currentAnim = ANIM.NONE;
		base.setSprite( pSprite, pResetColor );
	}

	/// <summary>Runs when the playing animation reaches its end (every loop for looping ones).</summary>
	protected virtual void _onAnimationEvent() {}
}
