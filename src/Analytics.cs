using UnityEngine;

/// <summary>
/// Stand-in for the analytics service (the GAv3 tracker that Main hands to init). Nothing is sent
/// anywhere: while enabled, each event and screen is written to the log, and while disabled it is
/// dropped. enabled follows the player's analytics opt-in in the preferences.
/// </summary>
public class Analytics
{
	private static Analytics _instance;

	private bool _enabled;

	public static Analytics instance {
		get {
			if (_instance == null) _instance = new Analytics();
			return _instance;
		}
	}

	private Analytics()
	{
		_enabled = false;
	}

	/// <summary>
	/// The service would report through pTracker; the stand-in only notes that it started.
	/// </summary>
	public void init(GameObject pTracker)
	{
		Debug.Log("[Analytics] stand-in started (" + (pTracker != null ? pTracker.name : "no tracker") + "); events are logged, not sent");
	}

	public bool enabled
	{
		get { return _enabled; }
		set { _enabled = value; }
	}

	// =========================================================
	//
	// LOGGING
	//
	// =========================================================

	public void logEvent(ANALYTICS_CATEGORY pCategory, ANALYTICS_ACTION pAction, string pLabel = "")
	{
		_log(pCategory + " / " + pAction + " / " + pLabel);
	}

	public void logEvent(ANALYTICS_CATEGORY pCategory, ANALYTICS_ACTION pAction, int pValue, string pLabel = "")
	{
		_log(pCategory + " / " + pAction + " / " + pLabel + " / " + pValue);
	}

	public void logScreen(SCREEN pScreen)
	{
		_log("screen " + pScreen);
	}

	private void _log(string pLine)
	{
		if (!_enabled)
		{
			return;
		}
		Debug.Log("[Analytics] " + pLine);
	}
}
