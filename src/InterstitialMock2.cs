using UnityEngine; using System.Collections;

/// <summary>
/// Random mock line drawn from the numbered "quest_QUEST_MOCK_" keys.
/// </summary>
public class InterstitialMock2 : InterstitialData {
	/// <summary>
	/// Must track the highest "quest_QUEST_MOCK_" key number.
	/// </summary>
	private const int _TOTAL_LINES = 11;

	public InterstitialMock2() : base( INTERSTITIAL_ID.QUEST_MOCK_2, SPRITE.sprite_entities_player_professor_01, true ) {
	}

	public override string getLocalizedString() {
		// The roll starts at 2, and InterstitialMock1 shows key 1. A roll of 4 reads
		// "quest_QUEST_MOCK_4".
		return SolterexCloud.instance.localization.getLocalizationString( "quest_QUEST_MOCK_" + SolterexCloud.instance.random.getRandomInt( 2, _TOTAL_LINES, string.Empty ) );
	}

	public override int priority {
		get { return 1; }
	}
}
