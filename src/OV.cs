/// <summary>
/// Short name for OverlayParams' "not set" marker, for building params by position.
/// </summary>
public static class OV
{
	public const float IGNORE = OverlayParams.SENT;
}
