/*
 * Full-screen chatter interstitial at priority 4 with the merchant sprite. Each call appends a
 * random number, drawn between 1 and 22, to the CHATTER_SHOPPIE key.
 */
using UnityEngine; using System.Collections;

public class InterstitialChatterShoppie : InterstitialData {
	private const int _TOTAL_LINES = 22;
	
	public InterstitialChatterShoppie() : base( INTERSTITIAL_ID.CHATTER_SHOPPIE, SPRITE.sprite_setpiece_merchant_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_CHATTER_SHOPPIE_" + SolterexCloud.instance.random.getRandomInt( 1, _TOTAL_LINES, string.Empty ) );
	}

	public override int priority {
		get { return 4; }
	}
}
