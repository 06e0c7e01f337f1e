/*
 * Defines laser presets as plain field bundles: the base constructor sets defaults and each
 * subclass overwrites fields after it runs. Some presets derive from other presets, so
 * LaserPropEnemyHuge starts from the player huge preset's values and LaserPropEnemyInstantLarge
 * from the fast large enemy preset, each then changing a few fields.
 */
using UnityEngine;

public class LaserProp
{
	public float zapRate;
	public float rotRate;
	public float radius;
	public float maxLen;
	public float damage;
	public bool penetrator;
	public ANIM animStart;
	public ANIM animBeam;
	public ANIM animEnd;
	public PARTICLE_TYPE particleEnd;
	public PARTICLE_TYPE particleBeam;
	public int big;

	/// <summary>
	/// Parameters come beam first, then start and end, and subclasses pass their ANIM triples in
	/// that order even though the fields are assigned start first.
	/// </summary>
	public LaserProp(ANIM pAnimBeam, ANIM pAnimStart, ANIM pAnimEnd)
	{
		radius = 3f;
		// Presets that cap the beam length set a positive maxLen; the rest keep -1.
		maxLen = -1f;
		zapRate = 600f;
		rotRate = 300f;
		damage = 0.5f;
		penetrator = false;
		big = 0;

		animStart = pAnimStart;
		animBeam = pAnimBeam;
		animEnd = pAnimEnd;
		particleEnd = PARTICLE_TYPE.NONE;
		particleBeam = PARTICLE_TYPE.NONE;
	}
}

public class LaserPropEnemyFastLarge : LaserProp
{
	public LaserPropEnemyFastLarge()
		: base(ANIM.Bullets_laser_big, ANIM.Bullets_laser_big_start, ANIM.Bullets_laser_big_end)
	{
		zapRate = 200f;
		rotRate = 10f;
		big = 1;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
	}
}

public class LaserPropEnemyFastTrackSmall : LaserProp
{
	public LaserPropEnemyFastTrackSmall()
		: base(ANIM.Bullets_laser_small, ANIM.Bullets_laser_small_start, ANIM.Bullets_laser_small_end)
	{
		zapRate = 60f;
		maxLen = 250f;
		rotRate = 90f;
		damage = 0.25f;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
	}
}

/// <summary>
/// Inherits the huge beam animations, then lowers damage from 1.8 to 1 and clears both particle
/// types; zapRate, radius and big repeat the parent's values.
/// </summary>
public class LaserPropEnemyHuge : LaserPropPlayerPinkHuge
{
	public LaserPropEnemyHuge()
	{
		zapRate = 1000f;
		damage = 1f;
		radius = 5f;
		big = 2;
		particleEnd = PARTICLE_TYPE.NONE;
		particleBeam = PARTICLE_TYPE.NONE;
	}
}

/// <summary>
/// Changes only rotRate, to -1; every other field keeps what the fast large enemy preset set.
/// </summary>
public class LaserPropEnemyInstantLarge : LaserPropEnemyFastLarge
{
	public LaserPropEnemyInstantLarge()
	{
		rotRate = -1f;
	}
}

public class LaserPropEnemySlowSmall : LaserProp
{
	public LaserPropEnemySlowSmall()
		: base(ANIM.Bullets_laser_small, ANIM.Bullets_laser_small_start, ANIM.Bullets_laser_small_end)
	{
		zapRate = 60f;
		maxLen = 100f;
		rotRate = 90f;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
	}
}

public class LaserPropFollowerPinkSmall : LaserProp
{
	public LaserPropFollowerPinkSmall()
		: base(ANIM.Bullets_laser_small, ANIM.Bullets_laser_small_start, ANIM.Bullets_laser_small_end)
	{
		penetrator = false;
		zapRate = 800f;
		rotRate = 0f;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
		particleBeam = PARTICLE_TYPE.PINK_SQUARE_SMALL;
	}
}

/// <summary>
/// Matches LaserPropFollowerPinkSmall except that particleBeam stays NONE from the base
/// constructor.
/// </summary>
public class LaserPropFollowerPinkSmallNoParticles : LaserProp
{
	public LaserPropFollowerPinkSmallNoParticles()
		: base(ANIM.Bullets_laser_small, ANIM.Bullets_laser_small_start, ANIM.Bullets_laser_small_end)
	{
		penetrator = false;
		zapRate = 800f;
		rotRate = 0f;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
	}
}

public class LaserPropPlayerPinkHuge : LaserProp
{
	public LaserPropPlayerPinkHuge()
		: base(ANIM.Bullets_laser_huge, ANIM.Bullets_laser_huge_start, ANIM.Bullets_laser_huge_end)
	{
		zapRate = 1000f;
		damage = 1.8f;
		radius = 5f;
		big = 2;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
		particleBeam = PARTICLE_TYPE.PINK_SQUARE_SMALL;
	}
}

public class LaserPropPlayerPinkLarge : LaserProp
{
	public LaserPropPlayerPinkLarge()
		: base(ANIM.Bullets_laser_big, ANIM.Bullets_laser_big_start, ANIM.Bullets_laser_big_end)
	{
		zapRate = 700f;
		damage = 1.4f;
		radius = 5f;
		big = 1;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
		particleBeam = PARTICLE_TYPE.PINK_SQUARE_SMALL;
	}
}

/// <summary>
/// zapRate 600, radius 3 and big 0 repeat the base defaults, so only damage 1 and the two particle
/// types differ from them.
/// </summary>
public class LaserPropPlayerPinkSmall : LaserProp
{
	public LaserPropPlayerPinkSmall()
		: base(ANIM.Bullets_laser_small, ANIM.Bullets_laser_small_start, ANIM.Bullets_laser_small_end)
	{
		zapRate = 600f;
		damage = 1f;
		radius = 3f;
		big = 0;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
		particleBeam = PARTICLE_TYPE.PINK_SQUARE_SMALL;
	}
}

/// <summary>
/// Matches LaserPropPlayerPinkSmall except that particleBeam stays NONE.
/// </summary>
public class LaserPropPlayerPinkSmallNoParticles : LaserProp
{
	public LaserPropPlayerPinkSmallNoParticles()
		: base(ANIM.Bullets_laser_small, ANIM.Bullets_laser_small_start, ANIM.Bullets_laser_small_end)
	{
		zapRate = 600f;
		damage = 1f;
		radius = 3f;
		big = 0;
		particleEnd = PARTICLE_TYPE.PINK_SQUARE_LARGE;
	}
}
