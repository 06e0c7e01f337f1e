/*
 * Shows a tray holding the localized change notes, a version line, a done button and a title
 * plate. The tray height comes from the rendered notes text, and the other elements are placed
 * relative to that height. An overlay zone is held from construction until dispose. The done
 * button, confirm and deny close the screen through WHATSNEW_CLOSE, but only while it is open and
 * on top.
 */
using UnityEngine;

public class ScreenWhatsNew : ScreenBase
{
	#region Attributes

	private const	string	_ZONE = "whatsnew_zone";
	private NineSliceBase	_tray;

	#endregion

	#region Public Interface

	public ScreenWhatsNew(SCREEN pId) : base(pId)
	{
		OverlayManager.instance.startZone(_ZONE, OverlayManager.instance.getDefaultParams());
	}
	public override void dispose()
	{
		_tray = null;
		OverlayManager.instance.releaseZone(_ZONE);
		base.dispose();
	}

	#region ScreenBase Overrides

	protected override void _buildScreen()
	{
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.FLOW, ANALYTICS_ACTION.WhatsNew, string.Empty);

		_tray = addElement<NineSliceLarge>(new NineSliceLarge(250, 0));

		TextLocalized text = _tray.addElement<TextLocalized>(new TextLocalized(
			"whatsnew_changes", TextAnchor.MiddleLeft, 0, 0, 250, -120, -5, -1));
		// The text is rendered before its bounds are read so that the tray height of text height +
		// 70 reflects its real size.
		text.render();
		_tray.height = text.bounds.size.y + 70;
		text = null;

		// The version string is passed as a format argument, and the line sits 10 inside the edge
		// at -height/2.
		_tray.addElement<TextLocalized>(new TextLocalized("whatsnew_version", TextAnchor.MiddleCenter, 0, 0, 0, 0,
			-_tray.height * 0.5f + 10, 0, 0, 0, 0, 1, 0, 0, 0, "2.0.5"));

		_addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_done", _onButtonDoneClick, 0, 0, "CustomButton", 75), false, -65, 0, 0);
		for (int i = 0; i < _cursorButtons.Count; i++)
		{
			// This uses the same placement rule as the tutorial screen: 10 inside the +height/2
			// edge, stepping 33 per button.
			_cursorButtons[i].pos.y = _tray.height * 0.5f - 10 - 33 * i;
		}

		ConstantsUI.addGameText(_tray.addElement<NineSliceSmall>(new NineSliceSmall(100, 0, 0, -_tray.height * 0.5f - 20,
			-3)), "whatsnew_title", TextAnchor.MiddleCenter);
	}

	protected override void _openScreen()
	{
		WMTweenUtils.easeBounceIn(_tray, _tween, true).onComplete(_onOpenComplete);
	}
	protected override void _closeScreen()
	{
		WMTweenUtils.easeBounceOut(_tray, _tween).onComplete(_onCloseComplete);
	}

	#endregion

	#endregion

	#region Private Methods

	protected void _onButtonDoneClick(WMEvent pEvent)
	{
		// Input arriving while the screen is not open and on top is dropped, so nothing reacts
		// during the open or close tweens.
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		switch (_state)
		{
		case SCREEN_STATE.OPEN:
			ConstantsApp.dispatchFlowEvent(FLOW.WHATSNEW_CLOSE);
			break;
		}
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		switch (pPhase)
		{
		case INPUT_PHASE.DOWN:
			switch (pInput)
			{
			case INPUT_TYPE.PLAYER_UI_CONFIRM:
				_clickCurrentCursorButton();
				break;
			case INPUT_TYPE.PLAYER_UI_DENY:
				ConstantsApp.dispatchFlowEvent(FLOW.WHATSNEW_CLOSE);
				break;
			}
			break;
		}
	}

	#endregion
}
