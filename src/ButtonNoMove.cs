/// <summary>
/// A button whose press, hover, leave and return states all draw nothing, so it never moves or
/// changes on input; the constructor passes every argument straight to ButtonBase.
/// </summary>
public class ButtonNoMove : ButtonBase
{
	public ButtonNoMove(
		WMTweener tween,
		ASSET asset = ASSET.NONE, 
		SPRITE sprite = SPRITE.NONE,
		string id = "",
		float x = 0, float y = 0, float z = 0,
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1,
		float scaleX = 0, float scaleY = 0, float scaleZ = 0)
		: base(tween, asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{}

	protected override void _renderUp()
	{}

	protected override void _renderOver()
	{}

	protected override void _renderOut()
	{}

	protected override void _renderDown()
	{}

	protected override void _renderReturnUp()
	{
		// Goes through _renderUp, so a subclass that overrides _renderUp also changes how
		// returning to the up state looks.
		_renderUp();
	}
}
