/*
 * Full-screen quest interstitial with the starcreep sprite at priority 2. Its text key is the
 * QUEST_STARCREEP prefix followed by the slot's saved progress for that flag, so the text follows
 * the quest's progress.
 */
using UnityEngine; using System.Collections;

public class InterstitialCharacterStarcreep : InterstitialData {
	private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_STARCREEP;

	public InterstitialCharacterStarcreep() : base( INTERSTITIAL_ID.CHARACTER_STARCREEP, SPRITE.sprite_entities_player_starcreep_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_STARCREEP_" + ConstantsPlayer.instance.slotData.getProgress( _progressFlag ) );
	}

	public override int priority {
		get { return 2; }
	}
}
