/*
 * Full-screen quest interstitial with the slime sprite at priority 2. Its text key is the
 * QUEST_SLIME prefix followed by the slot's saved progress for that flag, so the text follows the
 * quest's progress.
 */
using UnityEngine; using System.Collections;

public class InterstitialCharacterSlime : InterstitialData {
	private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_SLIME;

	public InterstitialCharacterSlime() : base( INTERSTITIAL_ID.CHARACTER_SLIME, SPRITE.sprite_entities_player_slime_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_SLIME_" + ConstantsPlayer.instance.slotData.getProgress( _progressFlag ) );
	}

	public override int priority {
		get { return 2; }
	}
}
