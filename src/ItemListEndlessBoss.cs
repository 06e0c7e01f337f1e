/// <summary>
/// An endless-mode boss's reward: the insanity organs and the rarer weapons and relics.
/// </summary>
public class ItemListEndlessBoss : ItemList
{
    public ItemListEndlessBoss() : base(
        ITEM.ORGAN_HEART_INSANITY_REWARD_1,
        ITEM.ORGAN_GUTS_INSANITY_REWARD_2,
        ITEM.ORGAN_BRAIN_INSANITY_REWARD_3,
        ITEM.ORGAN_BRAIN_INSANITY_REWARD_4,
        ITEM.EQUIP_WEAPON_FIREBALL,
        ITEM.EQUIP_WEAPON_LIGHTNING_ROD,
        ITEM.EQUIP_WEAPON_ICE_ROOT_RARE,
        ITEM.EQUIP_RELIC_METEOR_PIECE,
        ITEM.EQUIP_RELIC_QUICKSILVER_SHARD)
    {
    }

    public override ITEM_LIST id()
    {
        return ITEM_LIST.ENDLESS_BOSS;
    }
}
