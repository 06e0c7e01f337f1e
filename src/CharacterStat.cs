/*
 * Derives character stats from a base value plus equipment points, computed lazily and cached.
 * Each read of rawValue, effectiveValue or isDefaultValue first runs _doRecalc if the cache is
 * stale: raw is base plus points from DataGame.getEquipmentStatFor(stat()) times
 * normalizedPointValue, clamped to the min and max, then passed through _postProcessRawValue, and
 * effective is raw times _effectiveMultiplier. Subclasses override only these hooks plus stat(),
 * name() and format(). initRecalc marks the cache stale so the next read recomputes from current
 * data.
 */
using UnityEngine;

public class CharacterStat
{
    /// <summary>
    /// Source of equipment points and other stat values; after dispose clears it, any read that
    /// triggers a recalculation dereferences null.
    /// </summary>
    protected DataGame _gameData;

    /// <summary>
    /// Cached results, meaningful only while _calculated is true.
    /// </summary>
    private float _effectiveValue;
    private float _rawValue;
    private bool _calculated;

    public CharacterStat(DataGame pDataGame)
    {
        _gameData = pDataGame;
        _rawValue = 0f;
        _effectiveValue = 0f;
        _calculated = false;
    }

    public void dispose()
    {
        _gameData = null;
    }

    /// <summary>
    /// Key passed to getEquipmentStatFor; the base class returns NONE.
    /// </summary>
    public virtual CHARACTER_STAT stat()
    {
        return CHARACTER_STAT.NONE;
    }

    public virtual string name()
    {
        return string.Empty;
    }

    /// <summary>
    /// Default format shows the value rounded to a whole number; CharacterSheet applies it to
    /// rawValue, not effectiveValue.
    /// </summary>
    public virtual string format()
    {
        return "{0:0.}";
    }

    /// <summary>
    /// Raw value with zero equipment points, before clamping; isDefaultValue compares against it.
    /// </summary>
    protected virtual float _baseValue()
    {
        return 1f;
    }

    /// <summary>
    /// Lower clamp bound; together with the default upper bound the range is 0 to unbounded.
    /// </summary>
    protected virtual float _minValue()
    {
        return 0f;
    }

    protected virtual float _maxValue()
    {
        return float.PositiveInfinity;
    }

    /// <summary>
    /// Amount each equipment point adds to the raw value.
    /// </summary>
    public virtual float normalizedPointValue()
    {
        return 1f;
    }

    /// <summary>
    /// Scales rawValue into effectiveValue, e.g. 0.01 turns a percentage such as 150 into 1.5.
    /// </summary>
    protected virtual float _effectiveMultiplier()
    {
        return 1f;
    }

    /// <summary>
    /// Runs after clamping, so its result is not clamped again.
    /// </summary>
    protected virtual float _postProcessRawValue(float pRawValue)
    {
        return pRawValue;
    }

    /// <summary>
    /// Uses exact float equality between the post-processed raw value and _baseValue(), so a
    /// post-process that changes the value also makes this false.
    /// </summary>
    public bool isDefaultValue()
    {
        if (!_calculated)
        {
            _doRecalc();
        }

        return _rawValue == _baseValue();
    }

    public float effectiveValue
    {
        get
        {
            if (!_calculated)
            {
                _doRecalc();
            }

            return _effectiveValue;
        }
    }

    public float rawValue
    {
        get
        {
            if (!_calculated)
            {
                _doRecalc();
            }

            return _rawValue;
        }
    }

    /// <summary>
    /// Only marks the cache stale; reads before the next call still return values from the last
    /// recalculation.
    /// </summary>
    public void initRecalc()
    {
        _calculated = false;
    }

    /// <summary>
    /// Example for CharacterStatBlackLightChance with 3 points: 10 + 3 × 10 = 40, inside 0..50, so
    /// raw 40 and effective 0.4; with 5 points, 60 clamps to 50 and effective is 0.5.
    /// </summary>
    private void _doRecalc()
    {
        _rawValue = _postProcessRawValue(Mathf.Clamp(_baseValue() + _gameData.getEquipmentStatFor(stat()) * normalizedPointValue(), _minValue(), _maxValue()));
        _calculated = true;
        _effectiveValue = _rawValue * _effectiveMultiplier();
    }
}

/// <summary>
/// Percent stat starting at 10 and rising 10 per point up to 50, with the effective value as a
/// fraction.
/// </summary>
public class CharacterStatBlackLightChance : CharacterStat
{
    public CharacterStatBlackLightChance(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BLACK_LIGHT_CHANCE; }
    public override string name() { return "inv_stat_blc"; }
    public override string format() { return "{0:0}%"; }
    protected override float _baseValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _maxValue() { return 50f; }
}

/// <summary>
/// Keeps every default except the base, so raw is 2 plus one per point, at least 0, and effective
/// equals raw.
/// </summary>
public class CharacterStatBlackLightDamage : CharacterStat
{
    public CharacterStatBlackLightDamage(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BLACK_LIGHT_DAMAGE; }
    public override string name() { return "inv_stat_bld"; }
    protected override float _baseValue() { return 2f; }
}

/// <summary>
/// Starts at 0 and adds 10 per point up to 50; with no points, raw equals the base 0 and
/// isDefaultValue is true.
/// </summary>
public class ChracterStatBlackLightItemFind : CharacterStat
{
    public ChracterStatBlackLightItemFind(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND; }
    public override string name() { return "inv_stat_blif"; }
    public override string format() { return "{0:0}%"; }
    protected override float _baseValue() { return 0f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 50f; }
}

/// <summary>
/// Percent curve with base 100, 10 per point, clamped to 10..1000 and used as a multiplier; e.g.
/// -12 points gives 100 - 120 = -20, clamped to 10, effective 0.1.
/// </summary>
public class CharacterStatBoostEntropy : CharacterStat
{
    public CharacterStatBoostEntropy(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BOOST_ENTROPY; }
    public override string name() { return "inv_state_boost_entropy"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 10f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 1000f; }
}

/// <summary>
/// Same curve as the entropy boost.
/// </summary>
public class CharacterStatBoostFire : CharacterStat
{
    public CharacterStatBoostFire(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BOOST_FIRE; }
    public override string name() { return "inv_state_boost_fire"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 10f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 1000f; }
}

/// <summary>
/// Same curve as the entropy boost.
/// </summary>
public class CharacterStatBoostIce : CharacterStat
{
    public CharacterStatBoostIce(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BOOST_ICE; }
    public override string name() { return "inv_state_boost_ice"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 10f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 1000f; }
}

/// <summary>
/// Same curve as the entropy boost.
/// </summary>
public class CharacterStatBoostLaser : CharacterStat
{
    public CharacterStatBoostLaser(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BOOST_LASER; }
    public override string name() { return "inv_state_boost_laser"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 10f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 1000f; }
}

/// <summary>
/// Same curve as the entropy boost.
/// </summary>
public class CharacterStatBoostPlague : CharacterStat
{
    public CharacterStatBoostPlague(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.BOOST_PLAGUE; }
    public override string name() { return "inv_state_boost_plague"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 10f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 1000f; }
}

/// <summary>
/// Floor of 50 with no upper bound: -7 points gives 100 - 70 = 30, clamped to 50, effective 0.5; +5
/// points gives 150 and 1.5.
/// </summary>
public class CharacterStatCooldownReduction : CharacterStat
{
    public CharacterStatCooldownReduction(DataGame pDataGame) : base(pDataGame) {}
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.COOLDOWN_REDUCTION; }
    public override string name() { return "inv_stat_cooldown_reduction"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 50f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
}

/// <summary>
/// Raw is 1 plus 0.1 per point, floored at 0.5, then multiplied by the DAMAGE_PERCENT value; e.g. 5
/// points gives 1.5, and with a multiplier of 1.2 the raw value becomes 1.8.
/// </summary>
public class CharacterStatDamage : CharacterStat
{
    public CharacterStatDamage(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.DAMAGE; }
    public override string name() { return "inv_stat_dmg"; }
    public override string format() { return "{0:0.##}"; }
    protected override float _baseValue() { return 1f; }
    protected override float _minValue() { return 0.5f; }
    public override float normalizedPointValue() { return 0.1f; }
    /// <summary>
    /// The multiplier is read only during this stat's own recalculation, so a change to
    /// DAMAGE_PERCENT shows here only after initRecalc on this stat too; the product can fall below
    /// the 0.5 floor, and with zero points isDefaultValue holds only if the multiplier is exactly
    /// 1.
    /// </summary>
    protected override float _postProcessRawValue(float pRawValue) { return pRawValue * _gameData.getStatValue(CHARACTER_STAT.DAMAGE_PERCENT); }
}

/// <summary>
/// Shares its name key with the damage stat; base 100, 10 per point, floor 50, no upper bound,
/// effective as a fraction.
/// </summary>
public class CharacterStatDamagePercent : CharacterStat
{
    public CharacterStatDamagePercent(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.DAMAGE_PERCENT; }
    public override string name() { return "inv_stat_dmg"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 50f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
}

/// <summary>
/// Keeps the default point value of 1, so each point moves it by one unit from 100, floored at 0;
/// the format prints the raw number without rounding.
/// </summary>
public class CharacterStatDamageTaken : CharacterStat
{
    public CharacterStatDamageTaken(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.DAMAGE_TAKEN; }
    public override string name() { return "inv_stat_dmgtaken"; }
    public override string format() { return "{0}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
}

/// <summary>
/// 5 per point from 100 up to 250, so 30 points reaches the cap; effective ranges up to 2.5.
/// </summary>
public class CharacterStatDodge : CharacterStat
{
    public CharacterStatDodge(DataGame pDataGame) : base(pDataGame) {}
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.DODGE; }
    public override string name() { return "inv_stat_dodge"; }
    public override string format() { return "{0:0}%"; }
    protected override float _baseValue() { return 100f; }
    public override float normalizedPointValue() { return 5f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 250f; }
}

/// <summary>
/// Same curve as the boost stats: base 100, 10 per point, clamped to 10..1000, effective as a
/// fraction.
/// </summary>
public class CharacterStatFireSpeed : CharacterStat
{
    public CharacterStatFireSpeed(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.FIRE_SPEED; }
    public override string name() { return "inv_stat_firerate"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 10f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 1000f; }
}

/// <summary>
/// Raw is 3 plus one per point within 1..20, and effective doubles it, so the base gives 6 and the
/// cap gives 40.
/// </summary>
public class CharacterStatHealthMax : CharacterStat
{
	public CharacterStatHealthMax(DataGame pDataGame) : base(pDataGame) { }
	public override CHARACTER_STAT stat() { return CHARACTER_STAT.HP_MAX; }
	public override string name() { return "inv_stat_maxhp"; }
    protected override float _baseValue() { return 3f; }
    protected override float _minValue() { return 1f; }
    protected override float _effectiveMultiplier() { return 2f; }
    protected override float _maxValue() { return 20f; }
}

/// <summary>
/// One per point from 100, clamped to 1..150, effective as a fraction.
/// </summary>
public class CharacterStatLuck : CharacterStat
{
    public CharacterStatLuck(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.LUCK; }
    public override string name() { return "inv_stat_luck"; }
    public override string format() { return "{0:0.}%"; }
    protected override float _baseValue() { return 100f; }
    protected override float _minValue() { return 1f; }
    protected override float _effectiveMultiplier() { return 0.01f; }
    protected override float _maxValue() { return 150f; }
}

/// <summary>
/// 50 plus 10 per point, kept within 0..9999, with effective equal to raw.
/// </summary>
public class CharacterStatMagicMax : CharacterStat
{
	public CharacterStatMagicMax(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.MAGIC_MAX; }
	public override string name() { return "inv_stat_maxmp"; }
    protected override float _baseValue() { return 50f; }
    public override float normalizedPointValue() { return 10f; }
    protected override float _maxValue() { return 9999f; }
}

/// <summary>
/// 1 plus 0.1 per point, floored at 0.5 with no upper bound, shown with up to two decimals.
/// </summary>
public class CharacterStatMagicRegen : CharacterStat
{
	public CharacterStatMagicRegen(DataGame pDataGame) : base(pDataGame) { }
    public override CHARACTER_STAT stat() { return CHARACTER_STAT.MAGIC_REGEN; }
    public override string format() { return "{0:0.##}"; }
	public override string name() { return "inv_stat_mpregen"; }
    protected override float _baseValue() { return 1f; }
    public override float normalizedPointValue() { return 0.1f; }
    protected override float _minValue() { return 0.5f; }
}
