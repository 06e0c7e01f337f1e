/*
 * Base interstitial record whose id, sprite and full-screen flag are fixed at construction.
 * Subclasses override getLocalizedString and priority; without overrides it shows a fixed test
 * string at priority 4.
 */
using UnityEngine; using System.Collections;

public class InterstitialData {
	private INTERSTITIAL_ID _id;
	private SPRITE _icon;
	private bool _fullscreen;

	public InterstitialData( INTERSTITIAL_ID pId, SPRITE pSprite, bool pFullScreen ) {
		_id = pId;
		_icon = pSprite;
		_fullscreen = pFullScreen;
	}

	public INTERSTITIAL_ID id {
		get { return _id; }
	}

	public SPRITE sprite {
		get { return _icon; }
	}

	public bool fullscreen {
		get { return _fullscreen; }
	}

	public virtual string getLocalizedString() {
		return "test string";
	}

	public virtual int priority {
		get { return 4; }
	}
}
