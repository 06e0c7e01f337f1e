/*
 * Interstitial for the brawler, with its sprite, priority 2 and quest text chosen by saved
 * progress.
 */
using UnityEngine;


public class InterstitialCharacterBrawler : InterstitialData
{

    private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_BRAWLER;

    public InterstitialCharacterBrawler()
        : base(INTERSTITIAL_ID.CHARACTER_BRAWLER, SPRITE.sprite_entities_player_brawler_01, true)
    {

    }

    public override string getLocalizedString()
    {
        // Concatenation renders the enum by name, so progress 3 looks up key
        // "quest_QUEST_BRAWLER_3".
        string result = SolterexCloud.instance.localization.getLocalizationString("quest_" + _progressFlag + "_" + ConstantsPlayer.instance.slotData.getProgress(_progressFlag));
        return result;
    }

    public override int priority {
        get { return 2; }
    }
}
