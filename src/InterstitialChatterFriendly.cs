/*
 * Full-screen chatter interstitial at priority 4. Each call appends a random number, drawn with
 * getRandomInt between 1 and 14, to the friendly-monster key prefix.
 */
using UnityEngine; using System.Collections;

public class InterstitialChatterFriendly : InterstitialData {
	private const int _TOTAL_LINES = 14;
	
	public InterstitialChatterFriendly() : base( INTERSTITIAL_ID.CHATTER_MONSTER_FRIENDLY, SPRITE.sprite_entities_foe_skeleton_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_CHATTER_FRIENDLY_MONSTER_" + SolterexCloud.instance.random.getRandomInt( 1, _TOTAL_LINES, string.Empty ) );
	}

	public override int priority {
		get { return 4; }
	}
}
