using System.Collections.Generic;

/// <summary>
/// The potion definitions and each run's potion looks. Every run deals the bottle animations of
/// the Pickups asset out to the potion types at random, so a bottle tells nothing until that
/// potion is identified.
/// </summary>
public class ConstantsPotions
{
	/// <summary>
	/// The bottle animations are "potion_1" up to one per potion type.
	/// </summary>
	private const string _ASSET_PREFIX = "potion_";

	/// <summary>
	/// DataGame seeds this session from the run's seed just before a new or loaded run deals the
	/// bottles, so a continued run keeps its looks.
	/// </summary>
	private const string _SEED_SESSION = "gamegen";

	/// <summary>The weight pool of potion drops.</summary>
	private const string _WEIGHT_SESSION = "potions";

	private static ConstantsPotions _instance;

	private Dictionary<POTION_TYPE, PotionDef> _defs;

	public static ConstantsPotions instance {
		get {
			if (_instance == null) _instance = new ConstantsPotions();
			return _instance;
		}
	}

	private ConstantsPotions()
	{
		_defs = new Dictionary<POTION_TYPE, PotionDef>();
		_addDef(new PotionDefSmallHeal());
		_addDef(new PotionDefFullHeal());
		_addDef(new PotionDefPoison());
		_addDef(new PotionDefSlow());
		_addDef(new PotionDefSpeed());
		_addDef(new PotionDefMagicAndCooldown());
		_addDef(new PotionDefExplosion());
		_addDef(new PotionDefSeeMore());
		_addDef(new PotionDefSeeLess());
		_addDef(new PotionDefResEnemies());
		_addDef(new PotionDefDizzy());
		_addDef(new PotionDefSpellPower());
		_addDef(new PotionDefSpellDrain());
		_addDef(new PotionDefHallucinate());
	}

	private void _addDef(PotionDef pDef)
	{
		_defs.Add(pDef.type(), pDef);
	}

	/// <summary>
	/// Deals the bottle animations out to the potion types for a new run.
	/// </summary>
	public void newGamePickPotionImagesAndBackingList()
	{
		List<string> assets = new List<string>();
		for (int i = 1; i <= _defs.Count; i++)
		{
			assets.Add(_ASSET_PREFIX + i);
		}
		foreach (PotionDef def in _defs.Values)
		{
			int pick = SolterexCloud.instance.random.getRandomInt(0, assets.Count - 1, _SEED_SESSION);
			def.assetName = assets[pick];
			assets.RemoveAt(pick);
		}
	}

	/// <summary>
	/// The bottle animation this run gave pType.
	/// </summary>
	public string getPotionAssetName(POTION_TYPE pType)
	{
		return _defs[pType].assetName;
	}

	/// <summary>
	/// A potion type drawn by the definitions' weights, so a weight of 0 never drops; the draw
	/// comes from the seed session pSeedSession.
	/// </summary>
	public POTION_TYPE getWeightedPotion(string pSeedSession)
	{
		SolterexCloud.instance.random.startWeight(_WEIGHT_SESSION);
		foreach (PotionDef def in _defs.Values)
		{
			SolterexCloud.instance.random.addWeight(def.type(), def.weight(), _WEIGHT_SESSION);
		}
		POTION_TYPE tType = SolterexCloud.instance.random.getWeight<POTION_TYPE>(_WEIGHT_SESSION, pSeedSession);
		SolterexCloud.instance.random.endWeight(_WEIGHT_SESSION);
		return tType;
	}

	/// <summary>
	/// The localization id of pType's real name.
	/// </summary>
	public string getCurrentPotionName(POTION_TYPE pType)
	{
		return _defs[pType].identifiedName();
	}

	/// <summary>
	/// The localization id of the message shown when pType is drunk, or empty for a potion that
	/// shows none.
	/// </summary>
	public string getPotionMessageText(POTION_TYPE pType)
	{
		if (!_defs[pType].displayMessage())
		{
			return string.Empty;
		}
		return _defs[pType].messageText();
	}
}
