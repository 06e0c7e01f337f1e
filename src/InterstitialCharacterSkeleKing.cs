/*
 * Full-screen quest interstitial with the skeleton king sprite at priority 2. Its text key is the
 * QUEST_SKELE_KING prefix followed by the slot's saved progress for that flag, so the text follows
 * the quest's progress.
 */
using UnityEngine; using System.Collections;

public class InterstitialCharacterSkeleKing : InterstitialData {
	private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_SKELE_KING;

	public InterstitialCharacterSkeleKing() : base( INTERSTITIAL_ID.CHARACTER_SKELE_KING, SPRITE.sprite_entities_player_skeleton_king_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_SKELE_KING_" + ConstantsPlayer.instance.slotData.getProgress( _progressFlag ) );
	}

	public override int priority {
		get { return 2; }
	}
}
