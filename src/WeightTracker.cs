/*
 * Holds objects and their weights in two parallel lists that stay aligned by index; WMRandom reads
 * them to make weighted picks.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeightTracker
{
	private List<object>	_object;
	private List<double>	_value;
	
	public WeightTracker()
	{
		_object	= new List<object>();
		_value	= new List<double>();
	}
	
	public void dispose()
	{
		_object	= null;
		_value	= null;
	}
	
	public void add(object pObject, double pWeight)
	{
		// Negative weights are clamped to zero, so no item can lower totalValue.
		if (pWeight < 0.0f)
			pWeight = 0;
		
		// An object already present, matched by reference, has its weight replaced instead of
		// gaining a second entry.
		if (_tryModify(pObject, pWeight))
			return;
		
		_object.Add(pObject);
		_value.Add(pWeight);
	}
	
	public void remove(object pObject)
	{
		for (int i = 0; i < _object.Count; i ++)
		{
			// Matches with Equals, while add, contains and getValueForObject compare references.
			if (_object[i].Equals(pObject))
			{
				_object.RemoveAt(i);
				// Both lists drop the same index, so the object and weight pairing stays aligned.
				_value.RemoveAt(i);
				return;
			}
		}
	}
	
	private bool _tryModify(object pObject, double pWeight)
	{
		for (int i = 0; i < _object.Count; i ++)
		{
			if (_object[i] == pObject)
			{
				_value[i] = pWeight;
				return true;
			}
		}
		
		return false;
	}
	
	public double getValueForObject(object pObject)
	{
		for (int i = 0; i < _object.Count; i ++)
		{
			if (pObject == _object[i])
				return _value[i];
		}
		
		Debug.Log("[WeightTracker](getValueForObject) Can't find object! Returning 0!");
		
		return 0;
	}
	
	public bool contains(object pObject)
	{
		foreach (object o in _object)
		{
			if (o == pObject)
				return true;
		}
		
		return false;
	}
	
	public int count
	{
		get { return _object.Count; }
	}
	
	public List<object> objects
	{
		get { return _object; }
	}
	
	public List<double> values
	{
		get { return _value; }
	}
	
	public double totalValue
	{
		get 
		{
			// The sum is recomputed on every read, so the cost grows with the number of items.
			double ret = 0.0f;
			for (int i = 0; i < _value.Count; i ++)
				ret += _value[i];
			return ret;
		}
	}
}
