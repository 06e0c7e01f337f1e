using System.Collections.Generic;

/// <summary>
/// A ring of player lasers spinning around the player for a while (Player.doLaserSpin). Each beam
/// deals pDamage per tick to the enemies it crosses; the track deletes itself, and its lasers,
/// when its lifetime runs out.
/// </summary>
public class LaserSpinTrack
{
	private const float _SPIN_RATE = 120f;

	private List<Laser> _lasers;
	private Player _player;
	private float _lifetime;
	private float _angle;
	private float _angleStep;

	public bool doDelete;

	public LaserSpinTrack( int pNumLasers, float pDamage, float pLifetime, Player pPlayer )
	{
		_player = pPlayer;
		_lifetime = pLifetime;
		_angle = 0;
		_angleStep = 360f / pNumLasers;
		doDelete = false;

		_lasers = new List<Laser>();
		for( int i = 0; i < pNumLasers; ++i )
			_lasers.Add( ConstantsEvent.instance.spawnLaser( pPlayer, null, TARGET_TYPE.ENEMY, pDamage, 1, ConstantsBullet.playerLaserSmall ) );
	}

	public void dispose()
	{
		foreach( Laser tLaser in _lasers )
			tLaser.doDelete = true;
		_lasers.Clear();
		_player = null;
	}

	/// <summary>Turns the ring and follows the gun's height (pOffsetY).</summary>
	public void update( float dt, float pOffsetY )
	{
		_lifetime -= dt;
		if( _lifetime <= 0 )
		{
			doDelete = true;
			return;
		}

		_angle = ( _angle + _SPIN_RATE * dt ) % 360f;
		for( int i = 0; i < _lasers.Count; ++i )
		{
			_lasers[i].setOffset( _player.firingOffsetX, pOffsetY );
			_lasers[i].setAngle( null, _angle + i * _angleStep );
		}
	}
}
