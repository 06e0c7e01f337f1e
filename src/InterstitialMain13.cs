/*
 * Full-screen quest interstitial using the professor sprite; it always shows the localized
 * quest_QUEST_MAIN_13 line and ranks at priority 4.
 */
using UnityEngine; using System.Collections;

public class InterstitialMain13 : InterstitialData {
	public InterstitialMain13() : base( INTERSTITIAL_ID.QUEST_MAIN_13, SPRITE.sprite_entities_player_professor_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_MAIN_13" );
	}

	public override int priority {
		get { return 4; }
	}
}
