/*
 * Full-screen quest interstitial using the professor sprite; it always shows the localized
 * quest_QUEST_MAIN_10 line and ranks at priority 1.
 */
using UnityEngine; using System.Collections;

public class InterstitialMain10 : InterstitialData {
	public InterstitialMain10() : base( INTERSTITIAL_ID.QUEST_MAIN_10, SPRITE.sprite_entities_player_professor_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_MAIN_10" );
	}

	public override int priority {
		get { return 1; }
	}
}
