using System;
using System.Collections.Generic;

/// <summary>
/// One shared ParticleProp preset per PARTICLE_TYPE. The table is built once from every
/// ParticleProp subclass that declares its own type(), so a new preset class is found without
/// being listed here.
/// </summary>
public class ConstantsParticle
{
	private static ConstantsParticle _instance;
	
	private Dictionary<PARTICLE_TYPE, ParticleProp> _props;
	
	public static ConstantsParticle instance {
		get {
			if (_instance == null) _instance = new ConstantsParticle();
			return _instance;
		}
	}
	
	private ConstantsParticle()
	{
		_props = new Dictionary<PARTICLE_TYPE, ParticleProp>();
		
		foreach (Type tClass in typeof(ParticleProp).Assembly.GetTypes()) {
			if (tClass.IsAbstract || !tClass.IsSubclassOf(typeof(ParticleProp))) continue;
			// A subclass that only inherits type() would claim its parent's slot.
			if (tClass.GetMethod("type").DeclaringType != tClass) continue;
			
			ParticleProp tProp = (ParticleProp)Activator.CreateInstance(tClass);
			_props[tProp.type()] = tProp;
		}
	}
	
	/// <summary>
	/// Null for NONE and for a type with no preset; the World then spawns nothing.
	/// </summary>
	public ParticleProp getProp(PARTICLE_TYPE pType)
	{
		ParticleProp tProp;
		_props.TryGetValue(pType, out tProp);
		return tProp;
	}
}
