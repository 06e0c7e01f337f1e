using System.Collections.Generic;

/// <summary>
/// Runs tweens, advanced by update(dt). Tweens are queued per channel (target and id): only the
/// first tween of a channel runs, and the next one starts after it completes. The owner calls
/// update with the time it wants the tweens to follow.
/// </summary>
public class WMTweener
{
	private const string _DEFAULT_ID = "def";

	private List<WMTweenDef> _tweens;

	public WMTweener()
	{
		_tweens = new List<WMTweenDef>();
	}

	public void dispose()
	{
		stopAllTweens();
		_tweens = null;
	}

	/// <summary>
	/// Tweens the named properties of pTarget to the given values over pTime seconds. With
	/// pOverwrite the channel (pTarget, pId) is cleared and this tween starts now; without it, the
	/// tween waits behind those already in the channel. pDelay is waited before it starts and
	/// pDelayAfter after it ends, before onComplete runs.
	/// </summary>
	public WMTweenDef tween(object pTarget, float pTime, Dictionary<string, float> pProps, bool pOverwrite = false, EASE pEase = EASE.EASE, float pDelay = 0, string pId = _DEFAULT_ID, float pDelayAfter = 0)
	{
		if (pOverwrite)
		{
			stop(pTarget, pId);
		}
		WMTweenDef tDef = new WMTweenDef(pTarget, pTime, pProps, pEase, pDelay, pId, pDelayAfter);
		_tweens.Add(tDef);
		return tDef;
	}

	/// <summary>
	/// Drops every tween in the channel (pTarget, pId) without completing it.
	/// </summary>
	public void stop(object pTarget, string pId = _DEFAULT_ID)
	{
		for (int i = _tweens.Count - 1; i >= 0; i--)
		{
			if (ReferenceEquals(_tweens[i].target, pTarget) && _tweens[i].id == pId)
			{
				_tweens[i].dispose();
				_tweens.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Drops every tween of pTarget, in all channels, without completing them.
	/// </summary>
	public void stopObject(object pTarget)
	{
		for (int i = _tweens.Count - 1; i >= 0; i--)
		{
			if (ReferenceEquals(_tweens[i].target, pTarget))
			{
				_tweens[i].dispose();
				_tweens.RemoveAt(i);
			}
		}
	}

	public void stopAllTweens()
	{
		for (int i = 0; i < _tweens.Count; i++)
		{
			_tweens[i].dispose();
		}
		_tweens.Clear();
	}

	/// <summary>
	/// Advances the first tween of each channel. A finished tween is removed before its
	/// onComplete runs, so the action may start new tweens on the same channel; the next tween of
	/// a channel starts on the following update.
	/// </summary>
	public void update(float dt)
	{
		WMTweenDef[] tCurrent = _tweens.ToArray();
		List<WMTweenDef> tRun = new List<WMTweenDef>();
		for (int i = 0; i < tCurrent.Length; i++)
		{
			WMTweenDef tDef = tCurrent[i];
			if (_tweens == null) { return; }
			if (!_tweens.Contains(tDef) || _hasChannel(tRun, tDef)) { continue; }
			tRun.Add(tDef);
			if (tDef.update(dt))
			{
				_tweens.Remove(tDef);
				tDef.complete();
				tDef.dispose();
			}
		}
	}

	private bool _hasChannel(List<WMTweenDef> pList, WMTweenDef pDef)
	{
		for (int i = 0; i < pList.Count; i++)
		{
			if (ReferenceEquals(pList[i].target, pDef.target) && pList[i].id == pDef.id) { return true; }
		}
		return false;
	}
}
