/*
 * Full-screen chatter interstitial at priority 4 with the professor sprite. Each call appends a
 * random number, drawn between 1 and 9, to the CHATTER_IDEXPOSITION key.
 */
using UnityEngine; using System.Collections;

public class InterstitialChatterIdExpo : InterstitialData {
	private const int _TOTAL_LINES = 9;
	
	public InterstitialChatterIdExpo() : base( INTERSTITIAL_ID.CHATTER_ID_EXPO, SPRITE.sprite_entities_player_professor_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_CHATTER_IDEXPOSITION_" + SolterexCloud.instance.random.getRandomInt( 1, _TOTAL_LINES, string.Empty ) );
	}

	public override int priority {
		get { return 4; }
	}
}
