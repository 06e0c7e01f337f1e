using System;

/// <summary>
/// An entity the generator places: World creates entityClass with (x, y), then hands it
/// customData and specialStatus when they are set.
/// </summary>
public class EntityData
{
	public Type entityClass;
	public float x;
	public float y;
	public int specialStatus;
	public object[] customData;

	public EntityData( Type pClass, float pX, float pY, int pSpecialStatus = 0, object[] pCustomData = null )
	{
		entityClass = pClass;
		x = pX;
		y = pY;
		specialStatus = pSpecialStatus;
		customData = pCustomData;
	}
}
