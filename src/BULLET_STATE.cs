/// <summary>
/// A bullet's life: flying (IDLE) or playing its death (DIE). BulletProp.initState picks the first.
/// </summary>
public enum BULLET_STATE
{
	IDLE,
	DIE
}
