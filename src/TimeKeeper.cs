using UnityEngine;

/// <summary>
/// The game's clock: its time scale is the engine's, so slowing it slows the scaled delta that
/// the world runs on while the unscaled delta keeps real time.
/// </summary>
public class TimeKeeper
{
	private static TimeKeeper _instance;

	public static TimeKeeper instance
	{
		get
		{
			if (_instance == null) { _instance = new TimeKeeper(); }
			return _instance;
		}
	}

	public float timeScale
	{
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}

	public float deltaTimeScaled { get { return Time.deltaTime; } }
	public float deltaTimeUnscaled { get { return Time.unscaledDeltaTime; } }
}
