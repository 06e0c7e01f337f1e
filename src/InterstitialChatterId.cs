/*
 * Full-screen chatter interstitial at priority 4 with the professor sprite. Each call appends a
 * random number, drawn between 1 and 13, to the CHATTER_ID key.
 */
using UnityEngine; using System.Collections;

public class InterstitialChatterId : InterstitialData {
	private const int _TOTAL_LINES = 13;
	
	public InterstitialChatterId() : base( INTERSTITIAL_ID.CHATTER_ID, SPRITE.sprite_entities_player_professor_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_CHATTER_ID_" + SolterexCloud.instance.random.getRandomInt( 1, _TOTAL_LINES, string.Empty ) );
	}

	public override int priority {
		get { return 4; }
	}
}
