/*
 * Non-full-screen test interstitial with the professor sprite. It shows the
 * transition_interstitial_test line and keeps the base priority of 4.
 */
using UnityEngine; using System.Collections;

public class InterstitialTest : InterstitialData {
	public InterstitialTest() : base( INTERSTITIAL_ID.TEST_1, SPRITE.sprite_entities_player_professor_01, false ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "transition_interstitial_test" );
	}
}
