/*
 * Shows scrolling credits: localized headers and bodies are laid out once into a tray that each
 * update moves across the stage. The running height _lastY both stacks the texts and decides when
 * scrolling is done, which dispatches CREDITS_CLOSE. A confirm, deny or mouse press closes the
 * screen early. The constructor starts an overlay zone and the credits music, and dispose releases
 * the zone.
 */
using UnityEngine;

public class ScreenCredits : ScreenBase {

	// |v| > 0
	private const string _ZONE = "screen_credits";

	private const float _SCROLL_RATE = 25f;
	
	// ELEMENTS
	private Element _tray;
	
	// VARIABLE
	private Element _creditsTray;
	
	/// <summary>
	/// Running bottom of the laid-out text; after _buildScreen it holds the total credits height.
	/// </summary>
	private float _lastY;

	public ScreenCredits(SCREEN pId):base(pId) {
		OverlayParams overlayParams = OverlayManager.instance.getDefaultParams();
		OverlayManager.instance.startZone(_ZONE, overlayParams, false);

		// Layers extra parameters onto the zone just started, then queues the credits track and
		// fades the current music out over 0.5 s.
		OverlayManager.instance.addParams(new OverlayParams(-999f, 2f, 5f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, 0.25f, -999f, string.Empty, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, -999f, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999f, -999f, OVERLAY_TYPE.NONE, -999f, -999f, -999f), _ZONE, true);

		SolterexCloud.instance.sound.queueMusic(SOUND.deathstate_music_credits, true);
		SolterexCloud.instance.sound.fadeOutMusic(0.5f);
	}

	public override void dispose() {
		OverlayManager.instance.releaseZone(_ZONE);
		_doPulse(0.5f);
		base.dispose();
		
		_tray = null;
		_creditsTray = null;
	}

	protected override void _buildScreen() {
		_tray = addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "Tray"));

		_tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0f, 0f, 6f, 0f, 0f, 0f, 1f, ConstantsApp.STAGE_CENTER_X * 2f, ConstantsApp.STAGE_CENTER_Y * 2f));
		_tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0f, 0f, 5f, 0f, 0f, 0f, 1f, -1.5f, 1.5f));

		// Starts one stage half-height off-centre, so the first lines enter from the edge.
		_creditsTray = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "CreditsTray", 0f, ConstantsApp.STAGE_CENTER_Y));

		NineSliceLarge panel = _tray.addElement<NineSliceLarge>(new NineSliceLarge(375f, 0f, 0f, -ConstantsApp.STAGE_CENTER_Y + 40f, -5f));
		ConstantsUI.addGameText(panel, "credits_title");

		_lastY = 0f;
		// Ten chunks, then three extras, with keys suffixed by index, such as "credits_header_0"
		// to "credits_header_9".
		for(int cId = 0; cId <= 9; cId++) {
			_addCreditsChunk(cId);
		}
		for(int eId = 0; eId <= 2; eId++) {
			_addCreditsExtra(eId);
		}
	}

	private void _addCreditsChunk(int pI) {
		TextLocalized chunkText = _creditsTray.addElement<TextLocalized>(new TextLocalized("credits_header", TextAnchor.UpperCenter, 0, 0f, 0, 0f, _lastY, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, SolterexCloud.instance.localization.getLocalizationString("credits_header_" + pI)));
		// A header advances by its line height plus 20 and a body by its height plus 40; for
		// example, 30 and 90 push the next chunk down 180.
		_lastY += chunkText.lineHeight() + 20f;
		chunkText.setColorInt(47, 214, 250, 255);

		chunkText = _creditsTray.addElement<TextLocalized>(new TextLocalized("credits_body", TextAnchor.UpperCenter, 0, 0f, 0, 0f, _lastY, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, SolterexCloud.instance.localization.getLocalizationString("credits_body_" + pI)));
		_lastY += chunkText.lineHeight() + 40f;
	}

	private void _addCreditsExtra(int pI) {
		TextLocalized extraText = _creditsTray.addElement<TextLocalized>(new TextLocalized("credits_body", TextAnchor.UpperCenter, 0, 0f, 0, 0f, _lastY, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, SolterexCloud.instance.localization.getLocalizationString("credits_extra_" + pI)));
		extraText.setWordWrapWidth(400);
		_lastY += extraText.lineHeight() + 40f;
	}

	protected override void _onViewportResize() {
	}

	protected override void _addEventListeners() {
		base._addEventListeners();
	}

	protected override void _removeEventListeners() {
		base._removeEventListeners();
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		if(_state != SCREEN_STATE.OPEN) {
			return;
		}

		switch(pPhase) {
			case INPUT_PHASE.DOWN:
				switch(pInput) {
					case INPUT_TYPE.PLAYER_UI_CONFIRM:
					case INPUT_TYPE.PLAYER_UI_DENY:
					case INPUT_TYPE.MOUSE:
						ConstantsApp.dispatchFlowEvent(FLOW.CREDITS_CLOSE);
					break;
				}
			break;
		}
	}

	public override void update(float dt) {
		base.update(dt);

		// Moves 25 units per second and ends after _lastY plus a full stage height; for example,
		// _lastY 2000 with half-height 360 takes 2720/25 ≈ 109 s.
		_creditsTray.y -= dt * _SCROLL_RATE;
		if(_creditsTray.y < -_lastY - ConstantsApp.STAGE_CENTER_Y) {
			ConstantsApp.dispatchFlowEvent(FLOW.CREDITS_CLOSE);
		}
	}
}
