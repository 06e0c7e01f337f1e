/*
 * Full-screen hint interstitial using the merchant sprite; it always shows the localized
 * quest_SHOPPIE_TIP_DESECRATION line and ranks at priority 2.
 */
using UnityEngine; using System.Collections;

public class InterstitialHintDesecration : InterstitialData {
	public InterstitialHintDesecration() : base( INTERSTITIAL_ID.HINT_DESECRATION, SPRITE.sprite_setpiece_merchant_01, true ) {
	}

	public override string getLocalizedString() {
		return SolterexCloud.instance.localization.getLocalizationString( "quest_SHOPPIE_TIP_DESECRATION" );
	}

	public override int priority {
		get { return 2; }
	}
}
