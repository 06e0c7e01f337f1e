/*
 * Image effect that swirls the camera image around a center point, spinning the angle over time
 * and optionally tracking an element's screen position.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Displacement/Twirl")]
[ExecuteInEditMode]
public class TwirlEffect : ImageEffectBase
{
	public static Camera renderCamera;
	public Element followElement;

	public Vector2 radius = new Vector2(0.05f,0.05f);
	public float angle = 50f;
	public Vector2 center = new Vector2(0.5f,0.5f);

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
	
	public void destroy()
	{
		Destroy(this);
	}
	
	public void update(float dt)
	{
		this.angle+=dt*360f;
		
		if (renderCamera!=null && followElement!=null)
		{
			// The world position is turned into pixels, then divided by pixel size to give a 0 to
			// 1 center.
			this.center = renderCamera.WorldToScreenPoint(this.followElement.root.transform.position);
			this.center = new Vector2(this.center.x/renderCamera.pixelWidth, this.center.y/renderCamera.pixelHeight);
		}
	}
	
}
