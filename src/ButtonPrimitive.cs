/// <summary>
/// The standard menu button: a ButtonBase whose hit box is the nine-slice panel put on it (see
/// ConstantsUI.buildNineSliceButton), so it follows the panel when the panel is resized.
/// </summary>
public class ButtonPrimitive : ButtonBase
{
	public ButtonPrimitive( WMTweener tween,
	                        ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "",
	                        float x = 0, float y = 0, float z = 0,
	                        float rotX = 0, float rotY = 0, float rotZ = 0,
	                        float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 )
		: base( tween, asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{}

	/// <summary>The first nine-slice child, or null before one is added.</summary>
	private NineSliceBase _slice()
	{
		foreach( Element tChild in _children )
		{
			NineSliceBase tSlice = tChild as NineSliceBase;
			if( tSlice != null )
				return tSlice;
		}
		return null;
	}

	public override float width
	{
		get { NineSliceBase tSlice = _slice(); return ( tSlice != null ) ? tSlice.width : base.width; }
		set { NineSliceBase tSlice = _slice(); if( tSlice != null ) tSlice.width = value; }
	}

	public override float height
	{
		get { NineSliceBase tSlice = _slice(); return ( tSlice != null ) ? tSlice.height : base.height; }
		set { NineSliceBase tSlice = _slice(); if( tSlice != null ) tSlice.height = value; }
	}
}
