/*
 * Interstitial for the embalmer, with its sprite, priority 2 and quest text chosen by saved
 * progress.
 */
using UnityEngine;


public class InterstitialCharacterEmbalmer : InterstitialData
{
    private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_EMBALMER;

    public InterstitialCharacterEmbalmer()
        : base(INTERSTITIAL_ID.CHARACTER_EMBALMER, SPRITE.sprite_entities_player_embalmer_01, true)
    {
    }

    public override string getLocalizedString()
    {
        // Concatenation renders the enum by name, so progress 3 looks up key
        // "quest_QUEST_EMBALMER_3".
        string result = SolterexCloud.instance.localization.getLocalizationString("quest_" + _progressFlag + "_" + ConstantsPlayer.instance.slotData.getProgress(_progressFlag));
        return result;
    }

    public override int priority
    {
        get { return 2; }
    }
}
