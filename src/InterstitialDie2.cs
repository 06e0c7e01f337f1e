/*
 * Full-screen quest interstitial using the professor sprite; it always shows the localized
 * quest_QUEST_DIE_2 line and ranks at priority 1.
 */
using UnityEngine; using System.Collections;

public class InterstitialDie2 : InterstitialData {
	public InterstitialDie2() : base( INTERSTITIAL_ID.QUEST_DIE_2, SPRITE.sprite_entities_player_professor_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_DIE_2" );
	}

	public override int priority {
		get { return 1; }
	}
}
