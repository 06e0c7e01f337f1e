using UnityEngine;

/// <summary>
/// One playing sound on its own AudioSource. Its volume and pitch are its own; the source plays
/// at volume times the sound (or music) volume of WMSound. WMSound runs onComplete once when a
/// clip that does not loop has finished, then drops it. dispose stops it at once, without
/// onComplete.
/// </summary>
public class WMSoundClip
{
	public delegate void CompleteDelegate(params object[] pParams);

	private SOUND _id;
	private AudioSource _source;
	private float _volume;
	private bool _useMusicVolume;
	private bool _disposed;
	private CompleteDelegate _complete;

	public WMSoundClip(SOUND pId, AudioSource pSource, float pVolume, bool pUseMusicVolume)
	{
		_id = pId;
		_source = pSource;
		_volume = pVolume;
		_useMusicVolume = pUseMusicVolume;
		_disposed = false;
	}

	public SOUND id { get { return _id; } }
	public AudioSource source { get { return _source; } }
	public bool useMusicVolume { get { return _useMusicVolume; } }
	public bool disposed { get { return _disposed; } }
	public float volume { get { return _volume; } set { _volume = value; } }
	public float pitch
	{
		get { return _source.pitch; }
		set { if (!_disposed) { _source.pitch = value; } }
	}

	/// <summary>
	/// True while the source plays; a looping clip plays until it is stopped.
	/// </summary>
	public bool isPlaying { get { return !_disposed && _source.isPlaying; } }

	public void onComplete(CompleteDelegate pComplete)
	{
		_complete = pComplete;
	}

	/// <summary>
	/// Sets the source's volume from this clip's volume and pMasterVolume.
	/// </summary>
	public void applyVolume(float pMasterVolume)
	{
		_source.volume = _volume * pMasterVolume;
	}

	public void complete()
	{
		CompleteDelegate tComplete = _complete;
		_complete = null;
		if (tComplete != null) { tComplete(); }
	}

	/// <summary>
	/// Stops the sound; WMSound takes its source back on its next update.
	/// </summary>
	public void dispose()
	{
		_source.Stop();
		_disposed = true;
		_complete = null;
	}
}
