/// <summary>
/// A small framed panel, used for titles and buttons.
/// </summary>
public class NineSliceSmall : NineSliceBase
{
	/// <summary>
	/// All arguments go straight to NineSliceBase, which picks up the two overrides below while it
	/// builds the frame.
	/// </summary>
	public NineSliceSmall( float width, float height = 0,
	                      float x = 0, float y = 0, float z = 0,
	                      float rotX = 0, float rotY = 0, float rotZ = 0,
	                      float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0,
	                      int layer = 0 )
		: base( width, height, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ, layer )
	{}

	protected override string _slicePath()
	{
		return "Sprites/UI/nineslice_small";
	}

	/// <summary>
	/// Same path and minimum as NineSliceBase's own defaults, so this panel draws like a plain base
	/// panel.
	/// </summary>
	protected override float _minSize()
	{
		return 10;
	}
}
