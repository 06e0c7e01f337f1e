/*
 * PotionDef supplies the defaults for a potion: type NONE, the "good" sound, a shown message and
 * weight 0. Each subclass overrides type() and weight(), and the harmful ones also swap in the
 * "bad" sound. The two text keys are built at call time from the enum name of type(), so a
 * subclass gets its localisation keys just by overriding type(). Weights among these subclasses
 * range from 0 to 15.
 */
using UnityEngine;

public class PotionDef {
	/// <summary>
	/// No class here assigns this, so it stays at the constructor's value unless set from outside.
	/// </summary>
	public string assetName;
	
	//===== PROPS =====
	public PotionDef() {
		assetName = string.Empty;
	}
	
	//===== METHODS =====
	public virtual POTION_TYPE type() { return POTION_TYPE.NONE; }
	
	/// <summary>
	/// Subclasses with harmful effects (Dizzy, Hallucinate, Poison, ResEnemies, SeeLess, Slow,
	/// SpellDrain) override this with the "bad" sound; Explosion returns SOUND.NONE.
	/// </summary>
	public virtual SOUND sound() { return SOUND.deathstate_sfx_gameplay_potiongood; }
	
	/// <summary>
	/// Only PotionDefExplosion returns false among the classes shown.
	/// </summary>
	public virtual bool displayMessage() { return true; }
	
	/// <summary>
	/// Hallucinate, SpellDrain and SpellPower return 0 explicitly as well, which matches this
	/// default.
	/// </summary>
	public virtual int weight() { return 0; }
	
	/// <summary>
	/// Enum ToString yields the member name, so PotionDefSmallHeal gives "potion_name_SMALL_HEAL"
	/// and the base class gives "potion_name_NONE"; renaming a POTION_TYPE member changes the key.
	/// </summary>
	public string identifiedName() { return "potion_name_" + type().ToString(); }
	
	/// <summary>
	/// Same scheme with a different prefix, for example PotionDefDizzy gives "potion_desc_DIZZY".
	/// </summary>
	public string messageText() { return "potion_desc_" + type().ToString(); }
}

//---------------------
public class PotionDefDizzy : PotionDef {
	//===== PROPS =====
	public PotionDefDizzy() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.DIZZY; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 6; }
}

//---------------------
public class PotionDefExplosion : PotionDef {
	//===== PROPS =====
	public PotionDefExplosion() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.EXPLOSION; }
	
	/// <summary>
	/// Returns SOUND.NONE and also hides its message (see displayMessage below), so nothing is
	/// heard or shown through these two hooks.
	/// </summary>
	public override SOUND sound() { return SOUND.NONE; }
	
	public override int weight() { return 10; }
	
	public override bool displayMessage() { return false; }
}

//---------------------
public class PotionDefFullHeal : PotionDef {
	//===== PROPS =====
	public PotionDefFullHeal() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.FULL_HEAL; }
	
	public override int weight() { return 4; }
}

//---------------------
public class PotionDefHallucinate : PotionDef {
	//===== PROPS =====
	public PotionDefHallucinate() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.HALLUCINATE; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 0; }
}

//---------------------
public class PotionDefMagicAndCooldown : PotionDef {
	//===== PROPS =====
	public PotionDefMagicAndCooldown() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.MAGIC_AND_COOLDOWN; }
	
	public override int weight() { return 5; }
}

//---------------------
public class PotionDefPoison : PotionDef {
	//===== PROPS =====
	public PotionDefPoison() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.POISON; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 7; }
}

//---------------------
public class PotionDefResEnemies : PotionDef {
	//===== PROPS =====
	public PotionDefResEnemies() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.RES_ENEMIES; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 7; }
}

//---------------------
public class PotionDefSeeLess : PotionDef {
	//===== PROPS =====
	public PotionDefSeeLess() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SEE_LESS; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 7; }
}

//---------------------
public class PotionDefSeeMore : PotionDef {
	//===== PROPS =====
	public PotionDefSeeMore() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SEE_MORE; }
	
	public override int weight() { return 10; }
}

//---------------------
public class PotionDefSlow : PotionDef {
	//===== PROPS =====
	public PotionDefSlow() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SLOW; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 7; }
}

//---------------------
public class PotionDefSmallHeal : PotionDef {	
	//===== PROPS =====
	public PotionDefSmallHeal() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SMALL_HEAL; }
	
	/// <summary>
	/// 15 is the largest weight of all the potion classes here.
	/// </summary>
	public override int weight() { return 15; }
}

//---------------------
public class PotionDefSpeed : PotionDef {
	//===== PROPS =====
	public PotionDefSpeed() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SPEED; }
	
	public override int weight() { return 8; }
}

//---------------------
public class PotionDefSpellDrain : PotionDef {
	//===== PROPS =====
	public PotionDefSpellDrain() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SPELL_DRAIN; }
	
	public override SOUND sound() { return SOUND.deathstate_sfx_gameplay_potionbad; }
	
	public override int weight() { return 0; }
}

//---------------------
public class PotionDefSpellPower : PotionDef {
	//===== PROPS =====
	public PotionDefSpellPower() {}
	
	//===== METHODS =====
	public override POTION_TYPE type() { return POTION_TYPE.SPELL_POWER; }
	
	public override int weight() { return 0; }
}
