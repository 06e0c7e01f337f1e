/*
 * Base item definition with its stat and ability holders. Subclass constructors register stats
 * keyed by stat and abilities keyed by runtime type through the protected add helpers. The virtual
 * methods supply defaults for subclasses to override. Name and description keys are built from the
 * id.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic; using System;

public class ItemDef {
	public Dictionary<CHARACTER_STAT, StatContent> stats;
	public Dictionary<Type, AbilityContent> abil; 

	public ItemDef() {
		stats = new Dictionary<CHARACTER_STAT, StatContent>();
		abil = new Dictionary<Type, AbilityContent>();
	}
	public virtual ITEM id() { return ITEM.NONE; }
	public virtual ANIM anim() { return ANIM.NONE; }
	public virtual SPRITE sprite() { return SPRITE.NONE; }
	public virtual UNLOCK unlockRequirement() { return UNLOCK.NONE; }

	/// <summary>
	/// Builds a key from the id's enum name, for example
	/// item_name_ORGAN_BRAIN_BRAIN_OF_DUKE_THERIS.
	/// </summary>
	public string name() { return "item_name_" + id().ToString(); }
	public string desc() { return "item_desc_" + id().ToString(); }
	public virtual string customPickupString() { return string.Empty; }

	public virtual double weight() { return 1; }

	public virtual CHARACTER_SLOT slot() { return CHARACTER_SLOT.NONE; }
	public virtual FOLLOW_TYPE follow() { return FOLLOW_TYPE.NONE; }

	public virtual bool doFlip() { return false; }
	public virtual float flip() { return 1; }

	public virtual bool followerRateAbsolute() { return false; }
	public virtual float followerRate() { return 0.15f; }

	public virtual bool isEye() { return false; }

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each stat can be added only once per item.
	/// </summary>
	protected void _addStat( CHARACTER_STAT pStat, float pAmt, bool pHidden = false ) {
		stats.Add( pStat, new StatContent( pAmt, pHidden ) );
	}

	/// <summary>
	/// Keys by the exact runtime type, so one item can't hold two abilities of the same class.
	/// hasAbil and getAbil match that exact type only, not base classes.
	/// </summary>
	protected void _addAbil( AbilityData pAbil, bool pHidden = false ) {
		abil.Add( pAbil.GetType(), new AbilityContent( pAbil, pHidden ) );
	}

	public bool hasAbil<T>() where T : AbilityData {
		return abil.ContainsKey( typeof(T) );
	}

	public T getAbil<T>() where T : AbilityData {
		Type t = typeof(T);
		// Returns null instead of throwing when no ability of exactly type T was added.
		if( !abil.ContainsKey( t ) ) {
			return null;
		}

		return( T )abil[ t ].data;
	}
}

public class StatContent {
	private float _value;
	private bool _hidden;

	public StatContent( float pVal, bool pHidden ) {
		_value = pVal;
		_hidden = pHidden;
	}

	public float value { get { return _value; } }
	public bool hidden { get { return _hidden; } }
}

public class AbilityContent {
	private AbilityData _data;
	private bool _hidden;

	public AbilityContent( AbilityData pData, bool pHidden ) {
		_data = pData;
		_hidden = pHidden;
	}

	public AbilityData data { get { return _data; } }
	public bool hidden { get { return _hidden; } }
}
