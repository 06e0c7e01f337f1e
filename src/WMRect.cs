/// <summary>
/// An axis-aligned rectangle: top-left corner and size.
/// </summary>
public class WMRect
{
	public float x;
	public float y;
	public float width;
	public float height;

	public WMRect(float pX, float pY, float pWidth, float pHeight)
	{
		x = pX;
		y = pY;
		width = pWidth;
		height = pHeight;
	}
}
