/// <summary>
/// One event: its id and a keyed data bag that handlers read with the typed getters of
/// WMDictionary (a missing key reads as the type's default).
/// </summary>
public class WMEvent
{
	private EVENT _id;
	private WMDictionary<string, object> _data;

	/// <summary>
	/// A null pData gives an empty bag, so handlers can always read data.
	/// </summary>
	public WMEvent(EVENT pId, WMDictionary<string, object> pData = null)
	{
		_id = pId;
		_data = pData != null ? pData : new WMDictionary<string, object>();
	}

	/// <summary>
	/// Builds an event from alternating keys and values: ("prop", pProp, "info", pInfo).
	/// </summary>
	public static WMEvent EventWithKeysAndObjects(EVENT pId, params object[] pKeysAndObjects)
	{
		return new WMEvent(pId, WMUtils.paramsToStringObjectDictionary(pKeysAndObjects));
	}

	public EVENT id { get { return _id; } }
	public WMDictionary<string, object> data { get { return _data; } }
}
