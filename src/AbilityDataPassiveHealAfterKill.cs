using UnityEngine;

/// <summary>
/// Passive ability that counts the player's kills and heals a fixed amount each time the count
/// reaches its threshold.
/// </summary>
public class AbilityDataPassiveHealAfterKill : AbilityDataPassiveBase {

    private int _killsPerHeal;
    private int _healAmount;
    private int _kills;

    public AbilityDataPassiveHealAfterKill(int pKillsPerHeal, int pHealAmount) {
        _killsPerHeal = pKillsPerHeal;
        _healAmount = pHealAmount;
        _kills = 0;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_heal_after_kill";
    }
    /// <summary>
    /// The heal amount, then the kills it takes.
    /// </summary>
    override protected object[] _descriptionParams() {
        return new object[] { _healAmount, _killsPerHeal };
    }

    /// <summary>
    /// Kill counts come to the player as KILL_COUNT packets with the number in "amt". Kills past
    /// the threshold carry over toward the next heal.
    /// </summary>
    override public void takeInteraction(InteractionPacket pPacket) {
        if (pPacket.type != INTERACTION.KILL_COUNT) {
            return;
        }
        _kills += Mathf.FloorToInt(pPacket.data.getFloat("amt"));
        while (_killsPerHeal > 0 && _kills >= _killsPerHeal) {
            _kills -= _killsPerHeal;
            ConstantsPlayer.instance.gameData.modifyPlayerHealth(_healAmount, true);
        }
    }
}
