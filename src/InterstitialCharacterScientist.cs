/*
 * Interstitial for the scientist, with its sprite, priority 2 and quest text chosen by saved
 * progress.
 */
using UnityEngine;


public class InterstitialCharacterScientist : InterstitialData
{

    private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_SCIENTIST;


    public InterstitialCharacterScientist()
        : base(INTERSTITIAL_ID.CHARACTER_SCIENTIST, SPRITE.sprite_entities_player_scientist_01, true)
    {

    }


    public override string getLocalizedString()
    {
        // Concatenation renders the enum by name, so progress 3 looks up key
        // "quest_QUEST_SCIENTIST_3".
        string result = SolterexCloud.instance.localization.getLocalizationString("quest_" + _progressFlag + "_" + ConstantsPlayer.instance.slotData.getProgress(_progressFlag));
        return result;
    }

    public override int priority {
        get { return 2; }
    }
}
