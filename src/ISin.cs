/*
 * Drives named float properties of any object in a sine wave around the values they had when
 * tracking began. SinTracker.start finds each requested property by reflection, binds its getter
 * and setter as delegates to the target and wraps them in a PropertySin. From then on,
 * SinTracker.update passes the frame time to every wrapper, and stop disposes and removes the
 * wrappers bound to one target. Each PropertySin reads the property once at construction as its
 * origin and then writes origin + sin(phase) * amp on every update.
 */
using System;
using UnityEngine;

public class SinTracker {
	
	private System.Collections.Generic.List<PropertySin> _properties;
	
	
	public SinTracker() {
		_properties = new System.Collections.Generic.List<PropertySin>();
	}
	
	public void dispose() {
		foreach(PropertySin p in _properties) {
			p.dispose();	
		}
		
		_properties = null;
	}
	
	/// <summary>
	/// Each name must match a float property with both get and set, or the delegate casts fail. A
	/// name that matches nothing is only logged and skipped.
	/// </summary>
	public void start(object pTarget, float pRate, float pAmp, params string [] pProperties) {
		var types = pTarget.GetType().GetProperties();
		
		bool good;
		foreach(var sin in pProperties) {
			good = false;
			foreach(var type in types) {
				if(type.Name == sin) {
					good = true;
					_properties.Add(new PropertySin((PropertySin.SinGetter)Delegate.CreateDelegate(typeof(PropertySin.SinGetter), pTarget, type.GetGetMethod()), 
												  (PropertySin.SinSetter)Delegate.CreateDelegate(typeof(PropertySin.SinSetter), pTarget, type.GetSetMethod()), pAmp, pRate, pTarget));	
				}
			}
			
			if(!good) {
				Debug.Log("[SinTracker](start) Can't find property '"+sin+"' on object '"+pTarget.ToString()+"'");
			}
		}
	}
	
	public void stop(object pTarget) {
		int count = _properties.Count;
		// Walking from the end lets RemoveAt drop entries without shifting indices that are still
		// to be visited.
		while(count-- > 0) {
			if(_properties[count].target == pTarget) {
				_properties[count].dispose();
				_properties.RemoveAt(count);
			}
		}
	}
	
	public void update(float dt) {
		foreach(PropertySin prop in _properties) {
			prop.update(dt);
		}
	}
	
}

internal class PropertySin {
	
	public delegate float SinGetter();
	public delegate void  SinSetter(float pVal);
	
	
	private float _origin;
	
	private float _sin;
	private float _amp;
	private float _rate;
	
	private SinSetter  _setter;
	private SinGetter  _getter;
	
	private object _target;
	
	
	public PropertySin(SinGetter pGetter, SinSetter pSetter, float pAmp, float pRate, object pTarget) {
		_origin = pGetter();
		_sin = 0;
		_amp = pAmp;
		_rate = pRate;
		
		_setter = pSetter;
		_target = pTarget;
	}
	
	public void dispose() {
		_setter = null;
	}
	
		public object target { get { return _target; } }
	
		public void update(float dt) {
		// The phase wraps at 2π. For example, with rate 2 and dt 0.5 it moves 1 radian per call,
		// and with origin 10 and amp 3 the property swings between 7 and 13.
		_sin = (_sin + dt * _rate) % (Mathf.PI*2);
		
		
		_setter(_origin + (Mathf.Sin(_sin) * _amp));
	}
	
}
