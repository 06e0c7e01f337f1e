using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One of the four follower slots around the player. Slot i is taken by the i-th follower ability
/// the player holds (in the order below); an empty slot stays hidden. A follower circles the player
/// on a shared bob and shoots its kind of shot at the player's target: a bullet every
/// _FIRE_TIME / num seconds, or a laser held on the target.
/// </summary>
public class FollowerBase : TileEntity
{
	private const float _ORBIT_RADIUS = 26f;
	private const float _ORBIT_RATE = 40f;
	private const float _FIRE_TIME = 1.2f;
	private const float _FOLLOW_RATE = 6f;

	private static readonly LaserProp _laserFollower = new LaserPropFollowerPinkSmall();

	/// <summary>Cleared by World each frame; the first follower to update advances the shared bob.</summary>
	public static bool sinUpdated = false;
	private static float _sin = 0;

	private int _index;
	private float _fireTimer;

	/// <summary>pFollowers, pExits and pChests are the World's lists; the followers don't use them.</summary>
	public FollowerBase( Player pPlayer, int pIndex, FollowerBase[] pFollowers, List<FixtureExit> pExits, List<FixtureBase> pChests )
		: base( ENTITY_TYPE.NON_TRACKED, ASSET.Effects, "Follower" + pIndex, pPlayer.pos.x, pPlayer.pos.y )
	{
		_index = pIndex;
		_fireTimer = _FIRE_TIME;
		visible = false;
	}

	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }
	public override float timeScale()					{ return ConstantsPlayer.instance.gameData.playerTimeScale; }

	protected override void _update( float dt )
	{
		if( !sinUpdated )
		{
			sinUpdated = true;
			_sin = ( _sin + dt ) % ( Mathf.PI * 2f );
		}

		AbilityData tAbility = _ability();
		visible = tAbility != null && !_player.isDead();
		if( !visible )
		{
			_endLaser();
			return;
		}

		// Eases toward its place on the circle around the player.
		float tAngle = ( _index * 90f + _sin * _ORBIT_RATE ) * Mathf.Deg2Rad;
		float tX = _player.pos.x + Mathf.Cos( tAngle ) * _ORBIT_RADIUS;
		float tY = _player.pos.y + Mathf.Sin( tAngle ) * _ORBIT_RADIUS;
		_velocity.to( ( tX - _pos.x ) * _FOLLOW_RATE, ( tY - _pos.y ) * _FOLLOW_RATE, 0 );
		offsetY = -24f + Mathf.Sin( _sin * 3f + _index ) * 3f;

		base._update( dt );
		_fire( dt, tAbility );
	}

	/// <summary>The follower ability that fills this slot, or null.</summary>
	private AbilityData _ability()
	{
		int tSlot = _index;
		foreach( AbilityData tAbility in _followerAbilities() )
		{
			if( tSlot-- == 0 ) return tAbility;
		}
		return null;
	}

	private List<AbilityData> _followerAbilities()
	{
		DataGame tData = ConstantsPlayer.instance.gameData;
		List<AbilityData> tList = new List<AbilityData>();
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerLaser>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerBeam>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerFireball>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerPlague>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerIceSlow>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerFear>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerBubble>() );
		_addAbilities( tList, tData.getAbilitiesOfType<AbilityDataPassiveFollowerFlameThrower>() );
		return tList;
	}

	/// <summary>getAbilitiesOfType gives null when the player has none of that type.</summary>
	private static void _addAbilities( List<AbilityData> pList, List<AbilityData> pAbilities )
	{
		if( pAbilities != null ) pList.AddRange( pAbilities );
	}

	private void _fire( float dt, AbilityData pAbility )
	{
		List<TileEntity> tEnemies = _player.enemiesInRange;
		TileEntity tTarget = tEnemies.Count > 0 ? tEnemies[0] : null;

		if( pAbility is AbilityDataPassiveFollowerLaser || pAbility is AbilityDataPassiveFollowerBeam )
		{
			if( tTarget == null || !_player.canFire )
			{
				_endLaser();
				return;
			}
			LaserProp tProp = pAbility is AbilityDataPassiveFollowerBeam ? ConstantsBullet.playerLaserBig : _laserFollower;
			_fireLaser( tTarget, TARGET_TYPE.ENEMY, 0, offsetY, tProp );
			return;
		}

		_fireTimer -= dt;
		if( _fireTimer > 0 || tTarget == null || !_player.canFire ) return;
		_fireTimer = _FIRE_TIME / Mathf.Max( 1, _num( pAbility ) );
		_fireBulletAtTarget( _bulletFor( pAbility ), tTarget, 0, offsetY, TARGET_TYPE.ENEMY );
	}

	private static BulletProp _bulletFor( AbilityData pAbility )
	{
		if( pAbility is AbilityDataPassiveFollowerFireball ) return ConstantsBullet.playerFireball;
		if( pAbility is AbilityDataPassiveFollowerPlague ) return ConstantsBullet.playerPlague;
		if( pAbility is AbilityDataPassiveFollowerIceSlow ) return ConstantsBullet.playerIceSlow;
		if( pAbility is AbilityDataPassiveFollowerFear ) return ConstantsBullet.playerFear;
		if( pAbility is AbilityDataPassiveFollowerBubble ) return ConstantsBullet.bubbleHugePlayer;
		return ConstantsBullet.playerFlameThrower;
	}

	private static int _num( AbilityData pAbility )
	{
		if( pAbility is AbilityDataPassiveFollowerFireball ) return ( (AbilityDataPassiveFollowerFireball)pAbility ).num;
		if( pAbility is AbilityDataPassiveFollowerPlague ) return ( (AbilityDataPassiveFollowerPlague)pAbility ).num;
		if( pAbility is AbilityDataPassiveFollowerIceSlow ) return ( (AbilityDataPassiveFollowerIceSlow)pAbility ).num;
		if( pAbility is AbilityDataPassiveFollowerFear ) return ( (AbilityDataPassiveFollowerFear)pAbility ).num;
		if( pAbility is AbilityDataPassiveFollowerBubble ) return ( (AbilityDataPassiveFollowerBubble)pAbility ).num;
		if( pAbility is AbilityDataPassiveFollowerFlameThrower ) return ( (AbilityDataPassiveFollowerFlameThrower)pAbility ).num;
		return 1;
	}
}
