/*
 * Interstitial for the priest, with its sprite, priority 2 and quest text chosen by saved
 * progress.
 */
using UnityEngine;


public class InterstitialCharacterPriest : InterstitialData
{

    private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_PRIEST;

    public InterstitialCharacterPriest()
        : base(INTERSTITIAL_ID.CHARACTER_PRIEST, SPRITE.sprite_entities_p2_01, true)
    {

    }

    public override string getLocalizedString()
    {
        // Concatenation renders the enum by name, so progress 3 looks up "quest_QUEST_PRIEST_3".
        string result = SolterexCloud.instance.localization.getLocalizationString("quest_" + _progressFlag + "_" + ConstantsPlayer.instance.slotData.getProgress(_progressFlag));
        return result;
    }

    public override int priority {
        get { return 2; }
    }
}
