using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The item definitions, one shared ItemDef per ITEM, and the texts and icons built from them.
/// Every ItemDef subclass in the game is registered under its id().
/// </summary>
public class ConstantsItems
{
	private static ConstantsItems _instance;

	/// <summary>
	/// Items left out of the item library and its discovery count: nothing, the debug and dev
	/// items, and the characters' own forms, which the character screens show instead.
	/// </summary>
	public readonly ITEM[] NON_TRACKED_ITEMS = {	ITEM.NONE,
													ITEM.ORGAN_BRAIN_DEBUG_TEST_BRAIN,
													ITEM.EQUIP_GRIMIORE_DEV,
													ITEM.COSMETIC_WOMAN,
													ITEM.COSMETIC_SCAR,
													ITEM.COSMETIC_SCIENTIST,
													ITEM.COSMETIC_BRAWLER,
													ITEM.COSMETIC_PRIEST,
													ITEM.COSMETIC_STARCREEP,
													ITEM.COSMETIC_EMBALMER,
													ITEM.COSMETIC_EYE,
													ITEM.COSMETIC_PUMPKIN,
													ITEM.COSMETIC_SKELETON_KING,
													ITEM.COSMETIC_SLIME,
													ITEM.COSMETIC_SUCCUBUS	};

	private Dictionary<ITEM, ItemDef> _defs;

	public static ConstantsItems instance {
		get {
			if (_instance == null) _instance = new ConstantsItems();
			return _instance;
		}
	}

	private ConstantsItems()
	{
		// NONE is the empty definition's; other classes that leave id() at NONE don't take it.
		_defs = new Dictionary<ITEM, ItemDef>();
		_defs.Add(ITEM.NONE, new ItemDefNone());
		Type baseType = typeof(ItemDef);
		foreach (Type type in baseType.Assembly.GetTypes())
		{
			if (!type.IsSubclassOf(baseType) || type.IsAbstract || type == typeof(ItemDefNone))
			{
				continue;
			}
			ItemDef def = (ItemDef)Activator.CreateInstance(type);
			if (_defs.ContainsKey(def.id()))
			{
				Debug.LogWarning("[ConstantsItems] " + type.Name + " repeats " + def.id() + "; kept " + _defs[def.id()].GetType().Name);
				continue;
			}
			_defs.Add(def.id(), def);
		}
	}

	// =========================================================
	//
	// DEFINITIONS
	//
	// =========================================================

	/// <summary>
	/// Whether pItem has its own definition; drops skip the items that have none.
	/// </summary>
	public bool hasItemDef(ITEM pItem)
	{
		return _defs.ContainsKey(pItem);
	}

	/// <summary>
	/// An item with no definition gets NONE's, with a warning.
	/// </summary>
	public ItemDef getItemDef(ITEM pItem)
	{
		ItemDef def;
		if (_defs.TryGetValue(pItem, out def))
		{
			return def;
		}
		Debug.LogWarning("[ConstantsItems] no definition for " + pItem);
		return _defs[ITEM.NONE];
	}

	/// <summary>
	/// The definitions are shared by every run, so a new run makes all their abilities ready.
	/// </summary>
	public void resetAbilities()
	{
		foreach (ItemDef def in _defs.Values)
		{
			foreach (AbilityContent content in def.abil.Values)
			{
				content.data.resetCooldown();
			}
		}
	}

	// =========================================================
	//
	// DISPLAY
	//
	// =========================================================

	/// <summary>
	/// Shows pItem on pIcon at pScale: its animation if it has one, otherwise its sprite. NONE
	/// clears the icon.
	/// </summary>
	public void setItemIcon(ITEM pItem, AnimatedElement pIcon, float pScale = 1f)
	{
		ItemDef def = getItemDef(pItem);
		if (def.anim() != ANIM.NONE)
		{
			pIcon.animate(def.anim());
		}
		else
		{
			pIcon.setSprite(def.sprite());
		}
		pIcon.scale = pScale;
	}

	/// <summary>
	/// One line per visible stat the item changes, by what its points add to the stat in the
	/// stat's format (2 points of max magic, 10 a point: "+20 Maxmp"), then, with pAbilities, one
	/// per visible ability description.
	/// </summary>
	public string getItemEffects(ITEM pItem, bool pAbilities)
	{
		ItemDef def = getItemDef(pItem);
		List<string> lines = new List<string>();
		foreach (KeyValuePair<CHARACTER_STAT, StatContent> stat in def.stats)
		{
			if (stat.Value.hidden)
			{
				continue;
			}
			CharacterStat data = ConstantsPlayer.instance.gameData.getStatData(stat.Key);
			float added = stat.Value.value * data.normalizedPointValue();
			lines.Add((added > 0 ? "+" : string.Empty) + string.Format(data.format(), added) + " " + SolterexCloud.instance.localization.getLocalizationString(data.name()));
		}
		if (pAbilities)
		{
			foreach (AbilityContent content in def.abil.Values)
			{
				if (!content.hidden)
				{
					lines.Add(content.data.description());
				}
			}
		}
		return string.Join("\n", lines);
	}

	public string getItemDescriptionText(ITEM pItem)
	{
		return SolterexCloud.instance.localization.getLocalizationString(getItemDef(pItem).desc());
	}
}
