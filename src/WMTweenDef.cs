using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One tween: moves named public float properties or fields of a target from the values they
/// hold when it starts (after its delay) to the given end values over a time, along an ease.
/// WMTweener runs it and calls onComplete once when it is done.
/// </summary>
public class WMTweenDef
{
	private object _target;
	private string _id;
	private float _time;
	private EASE _ease;
	private float _delay;
	private float _delayAfter;
	private string[] _names;
	private float[] _ends;
	private float[] _starts;
	private MemberInfo[] _members;
	private float _elapsed;
	private bool _started;
	private Action _complete;

	public WMTweenDef(object pTarget, float pTime, Dictionary<string, float> pProps, EASE pEase, float pDelay, string pId, float pDelayAfter)
	{
		_target = pTarget;
		_id = pId;
		_time = pTime;
		_ease = pEase;
		_delay = pDelay;
		_delayAfter = pDelayAfter;
		_names = new string[pProps.Count];
		_ends = new float[pProps.Count];
		int i = 0;
		foreach (KeyValuePair<string, float> tProp in pProps)
		{
			_names[i] = tProp.Key;
			_ends[i] = tProp.Value;
			i++;
		}
		_elapsed = 0;
		_started = false;
	}

	public object target { get { return _target; } }
	public string id { get { return _id; } }

	/// <summary>
	/// Sets the action run once when the tween has reached its end values (and waited its delay
	/// after). A stopped or overwritten tween never runs it.
	/// </summary>
	public WMTweenDef onComplete(Action pComplete)
	{
		_complete = pComplete;
		return this;
	}

	/// <summary>
	/// Advances by dt and returns true once the tween is finished.
	/// </summary>
	public bool update(float dt)
	{
		if (_delay > 0)
		{
			_delay -= dt;
			if (_delay > 0) { return false; }
			// The part of dt left over after the delay runs the tween.
			dt = -_delay;
			_delay = 0;
		}

		if (!_started)
		{
			_start();
		}

		_elapsed += dt;
		float tProgress = _time <= 0 ? 1 : Mathf.Clamp01(_elapsed / _time);
		float tEased = WMTweenUtils.ease(_ease, tProgress);
		for (int i = 0; i < _names.Length; i++)
		{
			_setValue(i, tProgress >= 1 ? _ends[i] : _starts[i] + (_ends[i] - _starts[i]) * tEased);
		}

		return tProgress >= 1 && _elapsed - _time >= _delayAfter;
	}

	public void complete()
	{
		Action tComplete = _complete;
		_complete = null;
		if (tComplete != null) { tComplete(); }
	}

	/// <summary>
	/// Drops the action and the property lookups; the target and id stay, as the channel key.
	/// </summary>
	public void dispose()
	{
		_complete = null;
		_members = null;
	}

	//========================================================================================================
	// TARGET ACCESS
	//--------------------------------------------------------

	private void _start()
	{
		_started = true;
		_starts = new float[_names.Length];
		_members = new MemberInfo[_names.Length];
		BindingFlags tFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		for (int i = 0; i < _names.Length; i++)
		{
			// The most derived declaration wins, so a property that hides an inherited one is found
			// without ambiguity.
			MemberInfo tMember = null;
			for (Type tType = _target.GetType(); tType != null && tMember == null; tType = tType.BaseType)
			{
				tMember = tType.GetProperty(_names[i], tFlags);
				if (tMember == null) { tMember = tType.GetField(_names[i], tFlags); }
			}
			if (tMember == null)
			{
				Debug.Log("[WMTweenDef] " + _target.GetType().Name + " has no property '" + _names[i] + "' to tween");
			}
			_members[i] = tMember;
			_starts[i] = _getValue(i);
		}
	}

	private float _getValue(int pIndex)
	{
		object tValue = null;
		if (_members[pIndex] is PropertyInfo) { tValue = ((PropertyInfo)_members[pIndex]).GetValue(_target, null); }
		else if (_members[pIndex] is FieldInfo) { tValue = ((FieldInfo)_members[pIndex]).GetValue(_target); }
		return tValue == null ? _ends[pIndex] : Convert.ToSingle(tValue);
	}

	private void _setValue(int pIndex, float pValue)
	{
		if (_members[pIndex] is PropertyInfo)
		{
			PropertyInfo tProperty = (PropertyInfo)_members[pIndex];
			tProperty.SetValue(_target, Convert.ChangeType(pValue, tProperty.PropertyType), null);
		}
		else if (_members[pIndex] is FieldInfo)
		{
			FieldInfo tField = (FieldInfo)_members[pIndex];
			tField.SetValue(_target, Convert.ChangeType(pValue, tField.FieldType));
		}
	}
}
