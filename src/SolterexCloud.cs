/// <summary>
/// The services singleton: random numbers, sound, the global event dispatcher, localization,
/// input and assets, and a store of game values keyed by CLOUD. Setting a value sends
/// UPDATE_DISPLAY with the id as "value", so displays of that value refresh.
/// </summary>
public class SolterexCloud
{
	private static SolterexCloud _instance;

	private WMRandom _random;
	private WMSound _sound;
	private WMEventDispatcher _dispatcher;
	private WMLocalization _localization;
	private WMInput _input;
	private WMAssetManager _assets;
	private WMDictionary<CLOUD, object> _values;

	public static SolterexCloud instance
	{
		get
		{
			if (_instance == null) { _instance = new SolterexCloud(); }
			return _instance;
		}
	}

	public SolterexCloud()
	{
		_random = new WMRandom();
		_sound = new WMSound();
		_dispatcher = new WMEventDispatcher();
		_localization = new WMLocalization();
		_assets = new WMAssetManager();
		_values = new WMDictionary<CLOUD, object>();
	}

	public WMRandom random { get { return _random; } }
	public WMSound sound { get { return _sound; } }
	public WMEventDispatcher dispatcher { get { return _dispatcher; } }
	public WMLocalization localization { get { return _localization; } }
	/// <summary>
	/// Made on first use: its pointer looks up the scene's "UI Camera", which must exist by then.
	/// </summary>
	public WMInput input
	{
		get
		{
			if (_input == null) { _input = new WMInput(); }
			return _input;
		}
	}
	public WMAssetManager assets { get { return _assets; } }

	/// <summary>
	/// Advances input (which sends its events), sound and background asset loads, in real time.
	/// </summary>
	public void update(float dt)
	{
		input.update(dt);
		_sound.update(dt);
		_assets.update(dt);
	}

	//========================================================================================================
	// VALUES
	//--------------------------------------------------------

	// A value never set reads as false, 0 or 0f.
	public bool getBool(CLOUD pId) { return _values.getBool(pId); }
	public int getInt(CLOUD pId) { return _values.getInt(pId); }
	public float getFloat(CLOUD pId) { return _values.getFloat(pId); }

	public void setBool(CLOUD pId, bool pValue) { _setValue(pId, pValue); }
	public void setInt(CLOUD pId, int pValue) { _setValue(pId, pValue); }

	/// <summary>
	/// Returns the value stored.
	/// </summary>
	public float setFloat(CLOUD pId, float pValue)
	{
		_setValue(pId, pValue);
		return pValue;
	}

	/// <summary>
	/// Adds pAmount and returns the new value.
	/// </summary>
	public int modifyInt(CLOUD pId, int pAmount)
	{
		int tValue = getInt(pId) + pAmount;
		_setValue(pId, tValue);
		return tValue;
	}

	private void _setValue(CLOUD pId, object pValue)
	{
		_values[pId] = pValue;
		_dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.UPDATE_DISPLAY, "value", (int)pId));
	}
}
