using UnityEngine;

/// <summary>
/// One ability of an item. It holds the magic cost and the cooldown, counts the cooldown down in
/// update, and its useAbility spends the cost and restarts the cooldown; subclasses add the effect
/// after base.useAbility(). A PERIODIC ability uses itself each time its cooldown runs out.
/// Whether an ACTIVE ability may be used (cooldown over, magic enough) is the caller's check.
/// </summary>
public abstract class AbilityData {
	private float _magicCost;
	private float _cooldownMax;
	private float _cooldown;

	/// <summary>
	/// Cost is in magic points, cooldown in seconds. The ability starts ready; a periodic one
	/// starts its first period when its item is equipped (onEquip).
	/// </summary>
	public AbilityData( float pMagicCost, float pCooldownMax ) {
		_magicCost = pMagicCost;
		_cooldownMax = pCooldownMax;
		_cooldown = 0f;
	}

	// =========================================================
	//
	// PROPERTIES
	//
	// =========================================================

	abstract public ABILITY_TYPE type();

	/// <summary>
	/// Seconds left before the ability is ready; 0 when ready.
	/// </summary>
	public float cooldown { get { return _cooldown; } }

	/// <summary>
	/// Share of the cooldown still to run: 1 right after use, 0 when ready (0 with no cooldown).
	/// </summary>
	public float cooldownPer {
		get {
			if( _cooldownMax <= 0f ) {
				return 0f;
			}
			return _cooldown / _cooldownMax;
		}
	}

	public int magicCost() {
		return Mathf.CeilToInt( _magicCost );
	}

	public bool canAffordCost() {
		if( magicCost() <= 0 ) {
			return true;
		}
		return ConstantsPlayer.instance.gameData.canAffordPlayerMagic( magicCost() );
	}

	/// <summary>
	/// Whether a passive or periodic ability shows its cooldown on the HUD.
	/// </summary>
	virtual public bool displayCooldown() {
		return false;
	}

	/// <summary>
	/// The localized description, with _descriptionParams filled into its {0}, {1} … places.
	/// </summary>
	public string description() {
		string text = SolterexCloud.instance.localization.getLocalizationString( _descriptionId() );
		object[] parameters = _descriptionParams();
		if( parameters == null || parameters.Length == 0 ) {
			return text;
		}
		return string.Format( text, parameters );
	}

	abstract protected string _descriptionId();

	virtual protected object[] _descriptionParams() {
		return null;
	}

	// =========================================================
	//
	// ACTIONS
	//
	// =========================================================

	/// <summary>
	/// Spends the magic cost and restarts the cooldown. Subclasses call this first, then do their
	/// effect.
	/// </summary>
	virtual public void useAbility() {
		_cooldown = _cooldownMax;
		if( magicCost() > 0 ) {
			ConstantsPlayer.instance.gameData.modifyPlayerMagic( -magicCost() );
		}
	}

	/// <summary>
	/// Makes the ability ready now; a periodic one then fires on its next update.
	/// </summary>
	public void resetCooldown() {
		_cooldown = 0f;
	}

	/// <summary>
	/// Counts the cooldown down. A periodic ability whose cooldown has run out uses itself, which
	/// restarts its period.
	/// </summary>
	virtual public void update( float dt ) {
		if( _cooldown > 0f ) {
			_cooldown -= dt;
			if( _cooldown < 0f ) {
				_cooldown = 0f;
			}
		}

		if( type() == ABILITY_TYPE.PERIODIC && _cooldown <= 0f ) {
			useAbility();
		}
	}

	/// <summary>
	/// A periodic ability starts a fresh period when its item is equipped.
	/// </summary>
	virtual public void onEquip() {
		if( type() == ABILITY_TYPE.PERIODIC ) {
			_cooldown = _cooldownMax;
		}
	}

	virtual public void onRemove() { }

	/// <summary>
	/// Every interaction the player takes while the item is equipped.
	/// </summary>
	virtual public void takeInteraction( InteractionPacket pPacket ) { }
}
