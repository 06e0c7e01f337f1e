/*
 * Full-screen quest interstitial with the succubus sprite at priority 2. Its text key is the
 * QUEST_SUCCUBUS prefix followed by the slot's saved progress for that flag, so the text follows
 * the quest's progress.
 */
using UnityEngine; using System.Collections;

public class InterstitialCharacterSuccubus : InterstitialData {
	private SAVE_PROGRESS _progressFlag = SAVE_PROGRESS.QUEST_SUCCUBUS;

	public InterstitialCharacterSuccubus() : base( INTERSTITIAL_ID.CHARACTER_SUCCUBUS, SPRITE.sprite_entities_player_succubus_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_SUCCUBUS_" + ConstantsPlayer.instance.slotData.getProgress( _progressFlag ) );
	}

	public override int priority {
		get { return 2; }
	}
}
