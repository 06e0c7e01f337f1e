/*
 * Full-screen chatter interstitial at priority 4. Each call appends a random number, drawn with
 * getRandomInt between 1 and 13, to the mean-monster key prefix.
 */
using UnityEngine; using System.Collections;

public class InterstitialChatterMean : InterstitialData {
	private const int _TOTAL_LINES = 13;
	
	public InterstitialChatterMean() : base( INTERSTITIAL_ID.CHATTER_MONSTER_MEAN, SPRITE.sprite_entities_foe_demon_channeler_blue_unique_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_CHATTER_MEAN_MONSTER_" + SolterexCloud.instance.random.getRandomInt( 1, _TOTAL_LINES, string.Empty ) );
	}

	public override int priority {
		get { return 4; }
	}
}
