/// <summary>
/// How to spawn the particles that go with a spawned enemy: the angle (negative infinity for a
/// random one), how many, where relative to the spawn point, and the particles' image offset.
/// </summary>
public class ParticleParams
{
	public float angle;
	public int count;
	public float x;
	public float y;
	public float offsetX;
	public float offsetY;

	public ParticleParams( float pAngle, int pCount, float pX = 0, float pY = 0, float pOffsetX = 0, float pOffsetY = 0 )
	{
		angle = pAngle;
		count = pCount;
		x = pX;
		y = pY;
		offsetX = pOffsetX;
		offsetY = pOffsetY;
	}
}
