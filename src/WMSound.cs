using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound effects and music on AudioSources added to the GameObject given to setGameObject
/// (nothing plays before that). Effects play at their own volume times soundVolume; music plays
/// one track at a time, looping, at its default volume times musicVolume. Tracks can be queued:
/// the next one starts when no track plays, for example once fadeOutMusic has faded the current
/// one out.
/// </summary>
public class WMSound
{
	private GameObject _gameObject;
	private Dictionary<SOUND, AudioClip> _clips;
	private List<WMSoundClip> _playing;
	private List<AudioSource> _freeSources;
	private Dictionary<SOUND, float> _defaultMusicVolume;

	private float _soundVolume;
	private float _musicVolume;

	private AudioSource _musicSource;
	private SOUND _currentMusic;
	private List<SOUND> _musicQueue;
	private float _musicFade;
	private float _musicFadeRate;
	private float _musicPitchFrom;
	private float _musicPitchTo;
	private float _musicPitchTime;
	private float _musicPitchTimer;

	public WMSound()
	{
		_clips = new Dictionary<SOUND, AudioClip>();
		_playing = new List<WMSoundClip>();
		_freeSources = new List<AudioSource>();
		_defaultMusicVolume = new Dictionary<SOUND, float>();
		_soundVolume = 1;
		_musicVolume = 1;
		_currentMusic = SOUND.NONE;
		_musicQueue = new List<SOUND>();
		_musicFade = 1;
		_musicFadeRate = 0;
		_musicPitchTo = 1;
	}

	public void setGameObject(GameObject pGameObject)
	{
		_gameObject = pGameObject;
		_musicSource = _gameObject.AddComponent<AudioSource>();
		_musicSource.loop = true;
	}

	//========================================================================================================
	// VOLUMES
	//--------------------------------------------------------

	/// <summary>
	/// Effects volume, kept within 0 to 1.
	/// </summary>
	public float soundVolume
	{
		get { return _soundVolume; }
		set { _soundVolume = Mathf.Clamp01(value); _applyVolumes(); }
	}

	/// <summary>
	/// Music volume, kept within 0 to 1.
	/// </summary>
	public float musicVolume
	{
		get { return _musicVolume; }
		set { _musicVolume = Mathf.Clamp01(value); _applyVolumes(); }
	}

	/// <summary>
	/// Sets the level that each of the tracks plays at before musicVolume; tracks not named here
	/// play at 1.
	/// </summary>
	public void setDefaultMusicVolume(float pVolume, params SOUND[] pTracks)
	{
		for (int i = 0; i < pTracks.Length; i++)
		{
			_defaultMusicVolume[pTracks[i]] = pVolume;
		}
		_applyVolumes();
	}

	//========================================================================================================
	// CLIPS
	//--------------------------------------------------------

	public void cacheClips(SOUND[] pIds)
	{
		for (int i = 0; i < pIds.Length; i++)
		{
			_getClip(pIds[i]);
		}
	}

	/// <summary>
	/// Loads every clip of the folders in the background; pComplete runs once all are loaded.
	/// </summary>
	public AsyncLoadResult cacheSoundFoldersAsync(Action pComplete, params SOUND_FOLDER[] pFolders)
	{
		AsyncLoadResult tResult = SolterexCloud.instance.assets.startAsync(pComplete);
		for (int i = 0; i < pFolders.Length; i++)
		{
			SOUND[] tSounds = SolterexCloud.instance.assets.soundFolder(pFolders[i]);
			for (int j = 0; j < tSounds.Length; j++)
			{
				SOUND tId = tSounds[j];
				if (_clips.ContainsKey(tId)) { continue; }
				SolterexCloud.instance.assets.loadClipAsync(tResult, (ResourceRequest pRequest) =>
				{
					// An untyped request may not bring back a clip; the clip is then loaded by type.
					AudioClip tClip = pRequest.asset as AudioClip;
					if (tClip == null) { tClip = SolterexCloud.instance.assets.loadClip(tId); }
					if (tClip != null) { _clips[tId] = tClip; }
				}, tId);
			}
		}
		return tResult;
	}

	/// <summary>
	/// Plays a clip and returns it, or null when nothing can play. With pSingle a sound that is
	/// already playing is not started a second time (null). A looping clip plays until stopClip or
	/// its dispose. With pUseMusicVolume the clip follows musicVolume instead of soundVolume.
	/// </summary>
	public WMSoundClip playClip(SOUND pId, float pVolume = 1, bool pSingle = false, bool pLoop = false, bool pUseMusicVolume = false, float pPitch = 1)
	{
		if (pId == SOUND.NONE || _gameObject == null) { return null; }
		if (pSingle && _isPlaying(pId)) { return null; }
		AudioClip tClip = _getClip(pId);
		if (tClip == null) { return null; }

		AudioSource tSource = _takeSource();
		tSource.clip = tClip;
		tSource.loop = pLoop;
		tSource.pitch = pPitch;
		WMSoundClip tPlaying = new WMSoundClip(pId, tSource, pVolume, pUseMusicVolume);
		tPlaying.applyVolume(pUseMusicVolume ? _musicVolume : _soundVolume);
		tSource.Play();
		_playing.Add(tPlaying);
		return tPlaying;
	}

	/// <summary>
	/// Stops every playing clip of pId, without their onComplete.
	/// </summary>
	public void stopClip(SOUND pId)
	{
		for (int i = 0; i < _playing.Count; i++)
		{
			if (_playing[i].id == pId && !_playing[i].disposed) { _playing[i].dispose(); }
		}
	}

	//========================================================================================================
	// MUSIC
	//--------------------------------------------------------

	public SOUND currentMusic { get { return _currentMusic; } }

	/// <summary>
	/// Starts pId now in place of the current track.
	/// </summary>
	public void playMusic(SOUND pId)
	{
		_musicFade = 1;
		_musicFadeRate = 0;
		_startMusic(pId);
	}

	/// <summary>
	/// Puts pId in the queue; with pClear, after dropping the tracks already queued. It starts once
	/// no track plays.
	/// </summary>
	public void queueMusic(SOUND pId, bool pClear = false)
	{
		if (pClear) { _musicQueue.Clear(); }
		_musicQueue.Add(pId);
	}

	public void clearMusicQueue()
	{
		_musicQueue.Clear();
	}

	/// <summary>
	/// Fades the current track to silence over pTime seconds and stops it.
	/// </summary>
	public void fadeOutMusic(float pTime)
	{
		if (_currentMusic == SOUND.NONE) { return; }
		_musicFadeRate = pTime > 0 ? 1 / pTime : float.PositiveInfinity;
	}

	/// <summary>
	/// Moves the music pitch to pPitch over pTime seconds.
	/// </summary>
	public void setMusicPitch(float pPitch, float pTime)
	{
		_musicPitchFrom = _musicSource != null ? _musicSource.pitch : 1;
		_musicPitchTo = pPitch;
		_musicPitchTime = pTime;
		_musicPitchTimer = 0;
	}

	//========================================================================================================
	// UPDATE
	//--------------------------------------------------------

	/// <summary>
	/// Completes finished clips, runs the fade and pitch changes, and starts queued music.
	/// </summary>
	public void update(float dt)
	{
		for (int i = _playing.Count - 1; i >= 0; i--)
		{
			WMSoundClip tClip = _playing[i];
			if (!tClip.disposed && tClip.isPlaying) { continue; }
			_playing.RemoveAt(i);
			if (!tClip.disposed)
			{
				tClip.complete();
				tClip.dispose();
			}
			_freeSources.Add(tClip.source);
		}

		if (_musicSource == null) { return; }

		if (_musicFadeRate > 0)
		{
			_musicFade -= _musicFadeRate * dt;
			if (_musicFade <= 0)
			{
				_musicFade = 1;
				_musicFadeRate = 0;
				_musicSource.Stop();
				_currentMusic = SOUND.NONE;
			}
		}

		if (_musicPitchTimer < _musicPitchTime)
		{
			_musicPitchTimer += dt;
			_musicSource.pitch = Mathf.Lerp(_musicPitchFrom, _musicPitchTo, Mathf.Clamp01(_musicPitchTimer / _musicPitchTime));
		}
		else
		{
			_musicSource.pitch = _musicPitchTo;
		}

		if (_currentMusic == SOUND.NONE && _musicQueue.Count > 0)
		{
			SOUND tNext = _musicQueue[0];
			_musicQueue.RemoveAt(0);
			_startMusic(tNext);
		}

		// Clip volumes set since the last update take effect here.
		_applyVolumes();
	}

	//========================================================================================================
	// PRIVATE
	//--------------------------------------------------------

	private void _startMusic(SOUND pId)
	{
		if (_musicSource == null) { return; }
		_musicSource.Stop();
		_currentMusic = pId;
		AudioClip tClip = pId == SOUND.NONE ? null : _getClip(pId);
		if (tClip == null)
		{
			_currentMusic = SOUND.NONE;
			return;
		}
		_musicSource.clip = tClip;
		_applyVolumes();
		_musicSource.Play();
	}

	private AudioClip _getClip(SOUND pId)
	{
		AudioClip tClip;
		if (!_clips.TryGetValue(pId, out tClip))
		{
			tClip = SolterexCloud.instance.assets.loadClip(pId);
			if (tClip != null) { _clips[pId] = tClip; }
		}
		return tClip;
	}

	private bool _isPlaying(SOUND pId)
	{
		for (int i = 0; i < _playing.Count; i++)
		{
			if (_playing[i].id == pId && _playing[i].isPlaying) { return true; }
		}
		return false;
	}

	private AudioSource _takeSource()
	{
		if (_freeSources.Count == 0) { return _gameObject.AddComponent<AudioSource>(); }
		AudioSource tSource = _freeSources[_freeSources.Count - 1];
		_freeSources.RemoveAt(_freeSources.Count - 1);
		return tSource;
	}

	private void _applyVolumes()
	{
		for (int i = 0; i < _playing.Count; i++)
		{
			if (!_playing[i].disposed) { _playing[i].applyVolume(_playing[i].useMusicVolume ? _musicVolume : _soundVolume); }
		}
		if (_musicSource != null)
		{
			float tDefault;
			if (!_defaultMusicVolume.TryGetValue(_currentMusic, out tDefault)) { tDefault = 1; }
			_musicSource.volume = tDefault * _musicVolume * _musicFade;
		}
	}
}
