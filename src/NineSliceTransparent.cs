/// <summary>
/// A see-through framed panel, used behind world text.
/// </summary>
public class NineSliceTransparent : NineSliceBase
{
	/// <summary>
	/// Arguments pass through unchanged; the frame sprite and minimum size come from the overrides
	/// below.
	/// </summary>
	public NineSliceTransparent( float width, float height = 0,
	                      float x = 0, float y = 0, float z = 0,
	                      float rotX = 0, float rotY = 0, float rotZ = 0,
	                      float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0,
	                      int layer = 0 )
		: base( width, height, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, layer )
	{}

	protected override string _slicePath()
	{
		return "Sprites/UI/nineslice_transparent";
	}

	protected override float _minSize()
	{
		// The smallest minimum of the panels: a height of 0 (the default) gives a panel 6 tall.
		return 6;
	}
}
