/*
 * Shows the end-of-run summary: a win or lose title, the captured screenshot framed on the left if
 * there is one, and a score tray with a random judge line and a score that counts up from zero.
 * The constructor opens an overlay zone that dispose releases. Dispose also frees the screenshot
 * texture this screen takes over from ConstantsApp. The count-up works by tweening the realScore
 * property, and update writes its floor as text only when that integer changes; update also pulses
 * the background ink's scale. Confirm, deny and the continue button all dispatch CLOSE_END_GAME.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenEndGame : ScreenBase {
	private const string _ZONE = "screen_end_game";

	private Element _tray;
	private Element _title;
	private ButtonBase _exitButton;
	private Element _ink;
	private TextLocalized _scoreText;
	/// <summary>
	/// Owned by this screen once built; ConstantsApp.screenshot is cleared so that only this screen
	/// releases it.
	/// </summary>
	private RenderTexture _screenShot;
	private int _lastScore;
	private float _sinTimer;
	private float _realScore;

	/// <summary>
	/// Public so the tween in _buildScreen can drive it by the name "realScore".
	/// </summary>
	public float realScore {
		get { return _realScore; }
		set { _realScore = value; }
	}

	public ScreenEndGame(SCREEN pId) : base(pId) {
		OverlayManager.instance.startZone(_ZONE, null, false);
		OverlayManager.instance.addParams(new OverlayParams(-999, 2, 5, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.25f), _ZONE, false);
		_sinTimer = 0;
		Analytics.instance.logScreen(pId);
	}

	override public void dispose() {
		OverlayManager.instance.releaseZone(_ZONE);
		_tray = null;
		_title = null;
		_exitButton = null;
		_ink = null;
		_scoreText = null;
		base.dispose();
		if (_screenShot != null) {
			// The field is nulled after release, so a second dispose does not release the texture
			// again.
			RenderTexture.ReleaseTemporary(_screenShot);
			_screenShot = null;
		}
	}

	override protected void _buildScreen() {
		_tray = addElement(new Element(ASSET.NONE, SPRITE.NONE, "Tray", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));

		_tray.addElement(new Element(ASSET.NONE, SPRITE.black_square, string.Empty, 0, 0, 6, 0, 0, 0, 1, ConstantsApp.STAGE_CENTER_X * 2.5f, ConstantsApp.STAGE_CENTER_Y * 2.5f, 0));
		_ink = _tray.addElement(new Element(ASSET.NONE, SPRITE.bg_texture_space01, string.Empty, 0, 0, 5, 0, 0, 0, 1, -1, 1, 0));

		_title = _tray.addElement(new NineSliceLarge(175, 0, 0, 0, 0, 0, 0, 0, 1f, 0, 0, 0, 8));
		_title.pos.y = -ConstantsApp.STAGE_CENTER_Y + 70;
		if (SolterexCloud.instance.getBool(CLOUD.BOOL_WON_LAST_GAME)) {
			ConstantsUI.addGameText(_title, "end_game_win");
		} else {
			ConstantsUI.addGameText(_title, "end_game_lose");
		}

		// The screenshot tray sits at -xOff and the score tray at +xOff. With no screenshot, xOff
		// becomes 0 and the score tray is centered.
		float xOff = ConstantsApp.STAGE_CENTER_X * 0.5f;
		if (ConstantsApp.screenshot != null) {
			float imgH = 200f;
			// Keeps the aspect ratio at a fixed height of 200. A 1920×1080 screenshot gives a
			// width of 200 / 1080 × 1920 ≈ 355.6.
			float imgW = (imgH / ConstantsApp.screenshot.height) * ConstantsApp.screenshot.width;
			// The frame moves right by half of how much wider than tall it is; for a width of
			// 355.6 that is about +77.8.
			NineSliceLarge screenShotTray = _tray.addElement(new NineSliceLarge(imgW, imgH, -xOff + ((imgW - imgH) * 0.5f), 0, 0, 0, 0, 0, 1, 0, 0, 0, 8));
			Element screenShotImage = screenShotTray.addElement(new Element(ASSET.TextureCube, SPRITE.NONE, string.Empty, 0, 0, -5, 0, 0, 0, 1, -imgW, -imgH, 0));
			screenShotImage.root.GetComponent<Renderer>().material.mainTexture = ConstantsApp.screenshot;
			_screenShot = ConstantsApp.screenshot;
			ConstantsApp.screenshot = null;
		} else {
			xOff = 0;
		}
		SolterexCloud.instance.setBool(CLOUD.BOOL_ALLOW_SCREENSHOT, true);

		// This value is used only when there is no slot data.
		int score = 10000;
		if (ConstantsPlayer.instance.slotData != null) {
			score = ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.SCORE_LAST);
		}

		int judgeComment = SolterexCloud.instance.random.getRandomInt(1, 10);
		// The random suffix picks one localized judge line, so repeated endings can show different
		// comments.
		string judgeText = SolterexCloud.instance.localization.getLocalizationString("end_game_judge_" + judgeComment);

		NineSliceSmall scoreTray = _tray.addElement(new NineSliceSmall(200, 0, xOff, 0, 0, 0, 0, 0, 1, 0, 0, 0, 8));
		TextLocalized judgeDisplay = scoreTray.addElement(new TextLocalized("end_game_score", TextAnchor.UpperCenter, 0, 0, 0, 0, 0, -5, 0, 0, 0, 1, 0, 0, 0, new object[] { judgeText }));
		judgeDisplay.setColorInt(47, 214, 250, 255);
		judgeDisplay.setWordWrapWidth(200);
		// The tray height follows the wrapped judge text plus 40. It must be set before the y
		// positions below, which are derived from it.
		scoreTray.height = judgeDisplay.lineHeight() + 40;

		_scoreText = scoreTray.addElement(new TextLocalized("end_game_score_number", TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -5));
		// Starts at 0 because the tween counts up from here.
		_scoreText.setText ("end_game_score_number", 0);
		_scoreText.setColor(1f, 1f, 0f, 1f);

		TextLocalized endlessDisplay = null;
		TextLocalized endlessScore = null;
		if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) > 0) {
			scoreTray.height += 50;
			endlessDisplay = scoreTray.addElement(new TextLocalized("end_game_endless", TextAnchor.UpperCenter, 0, 0, 0, 0, 0, -5));
			endlessDisplay.setColorInt(47, 214, 250, 255);
			endlessScore = scoreTray.addElement(new TextLocalized("end_game_score_number", TextAnchor.MiddleCenter, 0, 0, 0, 0, 0, -5, 0, 0, 0, 1, 0, 0, 0, new object[] { ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DEPTH) + 1 }));
			endlessScore.setColor(1f, 1f, 0f, 1f);
		}

		// Lays out from the tray's top edge downward: the judge text, then the score 20 below the
		// judge text's height, then the endless label 20 below the score, then its value 40 below
		// the label.
		judgeDisplay.y = -scoreTray.height * 0.5f;
		_scoreText.y = judgeDisplay.y + judgeDisplay.lineHeight() + 20;
		if (endlessDisplay != null) {
			endlessDisplay.y = _scoreText.y + 20;
			endlessScore.y = endlessDisplay.y + 40;
		}

		_exitButton = _addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_continue", _onButtonExitClicked, 0, 0, "CustomButton", 65), false, -55);
		_exitButton.pos.to (0, ConstantsApp.STAGE_CENTER_Y - 70, 0);

		SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_UI_thunder2_short, 0.5f);

		// Tweens realScore toward the saved score with an ease-out; update reads it every frame to
		// drive the counter.
		_tween.tween(this, 0.5f, new Dictionary<string, float>() { { "realScore", (float)score } }, true, EASE.EASE_OUT, 0.5f);

		// Matches the "0" already shown, so update rewrites the text only once the floor of
		// realScore moves.
		_lastScore = 0;
	}

	private void _onButtonExitClicked(WMEvent pEvent) {
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) {
			return;
		}
		ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_END_GAME);
	}

	override protected void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer) {
		if (!_isOnTop || _state != SCREEN_STATE.OPEN) {
			return;
		}
		switch (pPhase) {
			case (INPUT_PHASE.UP):
				switch (pInput) {
					case (INPUT_TYPE.PLAYER_UI_CONFIRM):
					case (INPUT_TYPE.PLAYER_UI_DENY):
						ConstantsApp.dispatchFlowEvent(FLOW.CLOSE_END_GAME);
						break;
				}
				break;
		}
	}

	override public void update(float dt) {
		base.update(dt);
		// Wraps at 2π to keep the timer small. If dt is in seconds, one full cycle takes about 2π
		// / 0.05 ≈ 126 s.
		_sinTimer = (_sinTimer + (dt * 0.05f)) % (Mathf.PI * 2);
		// The scale swings between 1.25 and 1.75.
		_ink.scale = 1.5f + Mathf.Sin(_sinTimer) * 0.25f;

		int scoreNow = Mathf.FloorToInt(_realScore);
		// Rebuilds the text only when the whole-number score changes; for example, 1234.2 and
		// 1234.9 both floor to 1234.
		if (scoreNow != _lastScore) {
			_lastScore = scoreNow;
			_scoreText.setText("end_game_score_number", WMUtils.cultureString(_lastScore));
		}
	}
}
