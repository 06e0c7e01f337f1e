/*
 * Tracks the abilities of one equipped item, read from its item definition when constructed. The
 * active ability is kept alone, while periodic and passive abilities are gathered into an array.
 * Update, equip, remove and interaction calls go to the active ability first and then to each
 * passive in order. The cooldown queries read the active ability when there is one, or else the
 * first passive that displays a cooldown.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;

public class EquipmentTracker {
	private AbilityData _activatedAbility;
	private AbilityData[] _passiveAbility;
	private ITEM _id;

	public EquipmentTracker( ITEM pId ) {
		ItemDef itemDef = ConstantsItems.instance.getItemDef( pId );

		_activatedAbility = null;
		List<AbilityData> tempPassives = new List<AbilityData>();
		// Each ACTIVE entry overwrites the one before it, so dictionary order decides which one is
		// kept when an item has several. Types other than these three are skipped.
		foreach (AbilityContent content in itemDef.abil.Values) {
			AbilityData tempData = content.data;

			switch (tempData.type()) {
				case ABILITY_TYPE.ACTIVE:
					_activatedAbility = tempData;
					break;
				case ABILITY_TYPE.PERIODIC:
				case ABILITY_TYPE.PASSIVE:
					tempPassives.Add( tempData );
					break;
			}

			tempData = null;
		}

		_passiveAbility = tempPassives.ToArray();
		_id = pId;
	}

	public void dispose() {
		_activatedAbility = null;
		_passiveAbility = null;
	}

	public ITEM id {
		get { return _id; }
	}

	/// <summary>
	/// Dims while the active ability cools down or its cost can't be paid. Items without an active
	/// ability never dim.
	/// </summary>
	public bool dimIcon() {
		if( _activatedAbility != null ) {
			return _activatedAbility.cooldown > 0 || !_activatedAbility.canAffordCost();
		}

		return false;
	}

	public float getCooldown() {
		if( _activatedAbility != null ) {
			return _activatedAbility.cooldown;
		}

		// With no active ability, this returns 1 if any passive wants a cooldown shown and -2 if
		// none does, so callers can tell the two cases apart.
		foreach( AbilityData data in _passiveAbility ) {
			if( data.displayCooldown() ) {
				return 1;
			}
		}

		return -2;
	}

	public float getCooldownPer() {
		if( _activatedAbility != null ) {
			return _activatedAbility.cooldownPer;
		}

		// Uses the first passive whose displayCooldown is true, matching the one getCooldown
		// checks.
		foreach( AbilityData data in _passiveAbility ) {
			if( data.displayCooldown() ) {
				return data.cooldownPer;
			}
		}

		return -2;
	}

	/// <summary>
	/// Returns 0 when there is no active ability, so callers get a cost without checking first.
	/// </summary>
	public int activeAbilityCost() {
		if( _activatedAbility == null ) {
			return 0;
		}

		return _activatedAbility.magicCost();
	}

	public bool hasActiveAbility() {
		return _activatedAbility != null;
	}

	//
	// Actions
	//
	public void useAbility() {
		if( _activatedAbility == null ) {
			return;
		}

		_activatedAbility.useAbility();
	}

	public void update( float dt ) {
		if( _activatedAbility != null ) {
			_activatedAbility.update( dt );
		}

		foreach( AbilityData data in _passiveAbility ) {
			data.update( dt );
		}
	}

	public void onEquip( Player pPlayer ) {
		if( _activatedAbility != null ) {
			_activatedAbility.onEquip();
		}

		foreach( AbilityData data in _passiveAbility ) {
			data.onEquip();
		}
	}

	public void onRemove( Player pPlayer ) {
		if( _activatedAbility != null ) {
			_activatedAbility.onRemove();
		}

		foreach( AbilityData data in _passiveAbility ) {
			data.onRemove();
		}
	}

	public void takeInteraction( InteractionPacket pPacket ) {
		if( _activatedAbility != null ) {
			_activatedAbility.takeInteraction( pPacket );
		}

		foreach( AbilityData data in _passiveAbility ) {
			data.takeInteraction( pPacket );
		}
	}
}
