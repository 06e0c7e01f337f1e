/// <summary>
/// One entry of the world's zoom stack. A lifetime below 0 keeps it until doDelete is set by its
/// owner; otherwise it deletes itself once the lifetime has run out.
/// </summary>
public class ZoomData
{
	public float zoom;
	public float lifetime;
	public float rate;
	public bool overrideZoom;
	public bool doDelete;

	public ZoomData( float pZoom, float pLifetime = -1, float pRate = 0.5f, bool pOverrideZoom = false )
	{
		zoom = pZoom;
		lifetime = pLifetime;
		rate = pRate;
		overrideZoom = pOverrideZoom;
		doDelete = false;
	}

	public void update( float dt )
	{
		if( lifetime < 0 ) return;
		lifetime -= dt;
		if( lifetime <= 0 ) doDelete = true;
	}
}
