using System.Collections.Generic;
using Xunit;

/// <summary>
/// The entities part: line of sight over the collision map, a component attack's shot and volley
/// timing, and a bullet flying into an enemy (killing it) or into a wall.
/// </summary>
public class EntitiesTests
{
	/// <summary>An enemy-side entity with a little health that counts the damage it takes.</summary>
	private class ProbeEnemy : TileEntity
	{
		public float health = 2;
		public int hits;

		public ProbeEnemy( float pX, float pY ) : base( ENTITY_TYPE.ENEMY, ASSET.NONE, "ProbeEnemy", pX, pY ) {}

		protected override void _handleInteraction( InteractionPacket pData )
		{
			if( pData.type != INTERACTION.DAMAGE ) return;
			hits++;
			health -= pData.data.getFloat( "dmg" );
			if( health <= 0 )
			{
				_targetable = false;
				doDelete = true;
			}
		}
	}

	private class ProbeBullet : Bullet
	{
		public void step( float dt ) { _update( dt ); }
	}

	/// <summary>Logs the update index of every shot instead of firing bullets.</summary>
	private class ProbeComp : CompAttackBase
	{
		public List<int> shots = new List<int>();
		public int frame;

		public ProbeComp( TileEntity pOwner, float pBetweenShots, float pBetweenVolleys, int pShotsPerVolley )
			: base( pOwner, new ModsAttackInfo(), null, pBetweenShots, pBetweenVolleys, -1, pShotsPerVolley, 0, 0, 0, false, 1, null, 0, 1, 1, 0, false ) {}

		protected override void _executeShot( float dt ) { shots.Add( frame ); }
	}

	/// <summary>A 6 x 3 tile map, open except for the codes given as (x, y, code).</summary>
	private static TileCollisionMap _map( params int[] pTiles )
	{
		ProceduralMapData tData = new ProceduralMapData( null, 6, 3 );
		LayerData tLayer = new LayerData( MAP_LAYER.COLLISION, 6, 3, 1, false );
		for( int i = 0; i + 2 < pTiles.Length; i += 3 )
			tLayer.setTile( tData, pTiles[i], pTiles[i + 1], pTiles[i + 2] );
		tData.layer.Add( MAP_LAYER.COLLISION, tLayer );
		return new TileCollisionMap( tData );
	}

	/// <summary>Puts pMap and a fresh quad grid in place, as World does for a floor.</summary>
	private static void _useFloor( TileCollisionMap pMap )
	{
		ConstantsGameplay.instance.setTileAndCollision( null, pMap );
		ConstantsGameplay.instance.quadManager = new WorldQuadManager( 125, 125, pMap.pixelWidth, pMap.pixelHeight, new ENTITY_TYPE[] { ENTITY_TYPE.ENEMY } );
	}

	[Fact]
	public void WallsAndBlockingPillarsCutLineOfSightButHolesAndLowPillarsDoNot()
	{
		// Row 1: wall at x 2. Row 2: blocking pillar at x 3. Row 0: hole at x 2, low pillar at x 3.
		TileCollisionMap tMap = _map( 2, 1, 0, 3, 2, 3, 2, 0, 1, 3, 0, 4 );

		Assert.False( tMap.checkLineOfSight( 16, 48, 176, 48 ) );
		Assert.False( tMap.checkLineOfSight( 16, 80, 176, 80 ) );
		Assert.True( tMap.checkLineOfSight( 16, 16, 176, 16 ) );
		// Diagonal from row 0 to row 2 passing through the wall tile (2, 1).
		Assert.False( tMap.checkLineOfSight( 16, 16, 144, 80 ) );
	}

	[Fact]
	public void AComponentFiresItsVolleyShotsApartThenRestsAndNeverWhilePaused()
	{
		ProbeEnemy tOwner = new ProbeEnemy( 0, 0 );
		ProbeComp tComp = new ProbeComp( tOwner, 0.5f, 2f, 2 );
		tComp.setTarget( new ProbeEnemy( 50, 0 ) );

		tComp.frame = 0;
		Assert.False( tComp.update( 0.25f ) );
		Assert.Empty( tComp.shots );

		tComp.unpause();
		for( tComp.frame = 1; tComp.frame <= 12; tComp.frame++ )
			tComp.update( 0.25f );

		// Shots 0.5 s apart (frames 1 and 3), then the 2 s rest before the next volley (frame 11).
		Assert.Equal( new List<int> { 1, 3, 11 }, tComp.shots );
	}

	[Fact]
	public void ABulletFliesIntoAnEnemyDealsItsDamageKillsItAndDies()
	{
		_useFloor( _map() );
		ProbeEnemy tEnemy = new ProbeEnemy( 120, 48 );
		tEnemy.setPlayer( null );
		ConstantsGameplay.instance.quadManager.addEntityToQuad( tEnemy );

		BulletProp tProp = new BulletProp( ANIM.NONE, ANIM.NONE );
		tProp.moveSpeed = 100;
		tProp.lifetime = 5;
		ProbeBullet tBullet = new ProbeBullet();
		tBullet.setReturnFunction( e => {} );
		tBullet.setPlayer( null );
		// Prop damage 1 × info damage mod 2 kills the 2-health enemy in one hit.
		tBullet.init( tProp, new BulletInfo( null, 0, 20, 48, 0, TARGET_TYPE.ENEMY, 2 ) );

		// Flying on, it would live 5 s; dying, it is deleted 1 s after the hit.
		for( int i = 0; i < 40 && !tBullet.doDelete; i++ )
			tBullet.step( 0.1f );

		Assert.Equal( 1, tEnemy.hits );
		Assert.True( tEnemy.health <= 0 );
		Assert.True( tBullet.doDelete );
		Assert.True( tBullet.pos.x < 120 );
	}

	[Fact]
	public void ABulletStopsAtAWallAndSparesTheEnemyBehindIt()
	{
		_useFloor( _map( 2, 1, 0 ) );
		ProbeEnemy tEnemy = new ProbeEnemy( 120, 48 );
		tEnemy.setPlayer( null );
		ConstantsGameplay.instance.quadManager.addEntityToQuad( tEnemy );

		BulletProp tProp = new BulletProp( ANIM.NONE, ANIM.NONE );
		tProp.moveSpeed = 100;
		tProp.lifetime = 5;
		ProbeBullet tBullet = new ProbeBullet();
		tBullet.setReturnFunction( e => {} );
		tBullet.setPlayer( null );
		tBullet.init( tProp, new BulletInfo( null, 0, 20, 48, 0, TARGET_TYPE.ENEMY, 2 ) );

		for( int i = 0; i < 40 && !tBullet.doDelete; i++ )
			tBullet.step( 0.1f );

		Assert.True( tBullet.doDelete );
		Assert.Equal( 0, tEnemy.hits );
		Assert.True( tBullet.pos.x >= 64 && tBullet.pos.x < 96 );
	}
}
