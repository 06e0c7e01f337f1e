/// <summary>
/// What a map tile is for movement, shots and sight (TileCollisionMap maps the generator's codes).
/// </summary>
public enum COLLISION
{
	NONE,				// open floor (code -1)
	WALL,				// walls and anything drawn on the midground (code 0)
	HOLE,				// floor left empty; fliers and shots cross it (code 1)
	PILLAR,				// a pillar that blocks shots too (code 3)
	PILLAR_SHOOT_OVER	// a low pillar shots pass over (code 4)
}
