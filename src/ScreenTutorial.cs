/*
 * Builds and runs a help panel with four stacked instruction rows. The first three rows pair a
 * description with a tinted label naming the current bindings, read from the controller when one
 * is active and from the keyboard otherwise. The fourth row is a single wide line. Each row's
 * measured height feeds the next row's y, and the final y sets the tray height, which in turn
 * places the subtray, the done button and the title plate. The done button, confirm and deny only
 * act while the screen is open and on top, and close it through the TUTORIAL_CLOSE flow event.
 */
using UnityEngine;

public class ScreenTutorial : ScreenBase
{
	#region Attributes

	private NineSliceBase	_tray;

	#endregion

	#region Public Interface

	public ScreenTutorial(SCREEN pId) : base(pId)
	{

	}
	public override void dispose()
	{
		_tray = null;
		base.dispose();
	}

	#region ScreenBase Overrides

	protected override void _buildScreen()
	{
		Analytics.instance.logEvent(ANALYTICS_CATEGORY.LIBRARY_ITEM_LAUNCH, ANALYTICS_ACTION.TutorialScreen, string.Empty);

		// The starting height of 150 is temporary; it is replaced once all rows have been
		// measured.
		_tray = addElement<NineSliceLarge>(new NineSliceLarge(250, 150));
		// Rows go into a child element so the whole stack can be moved with one offset at the end.
		Element subtray = _tray.addElement<Element>(new Element(ASSET.NONE, SPRITE.NONE, "subtray"));

		// Descriptions are anchored upper-right at x 0 and labels upper-left at x 8, which puts
		// them on either side of a shared column.
		float controlOffsetX = 8;
		float y = 10;
		TextLocalized wasdText = null;
		TextLocalized wasdAlt = null;

		bool isController = SolterexCloud.instance.input.controllerActive();

		for (int i = 0; i < 4; i++)
		{
			// Both are reset each pass, so row 3, which creates no label, reaches the height step
			// with wasdAlt still null.
			wasdText = null;
			wasdAlt = null;
			switch (i)
			{
			case 0:
				wasdText = subtray.addElement<TextLocalized>(new TextLocalized("help_tutorial_1", TextAnchor.UpperRight, 0, 0, 0, 0, y));
				wasdText.setWordWrapWidth(100);
				if (isController)
				{
					wasdAlt = subtray.addElement<TextLocalized>(new TextLocalized("help_tutorial_ls", TextAnchor.UpperLeft, 0, 0, 0, controlOffsetX, y));
					wasdAlt.setColorInt(47, 214, 250);
				}
				else
				{
					// The four key names are joined one per line by _buildText and passed as
					// arguments to the "misc_long" text, offset by -5.
					wasdAlt = subtray.addElement<TextLocalized>(new TextLocalized("misc_long", TextAnchor.UpperLeft, 0, 0, 0, controlOffsetX, wasdText.y, 
						-5, 0, 0, 0, 1, 0, 0, 0, _buildText(_getLocalizedKey(INPUT_TYPE.PLAYER_UP), _getLocalizedKey(INPUT_TYPE.PLAYER_LEFT), _getLocalizedKey(INPUT_TYPE.PLAYER_DOWN), _getLocalizedKey(INPUT_TYPE.PLAYER_RIGHT))));
					wasdAlt.setColorInt(47, 214, 250);
				}
				break;
			// Aim directions follow the same layout as the movement row above.
			case 1:
				wasdText = subtray.addElement<TextLocalized>(new TextLocalized("help_tutorial_2", TextAnchor.UpperRight, 0, 0, 0, 0, y));
				wasdText.setWordWrapWidth(100);
				if (isController)
				{
					wasdAlt = subtray.addElement<TextLocalized>(new TextLocalized("help_tutorial_rs", TextAnchor.UpperLeft, 0, 0, 0, controlOffsetX, y));
					wasdAlt.setColorInt(47, 214, 250);
				}
				else
				{
					wasdAlt = subtray.addElement<TextLocalized>(new TextLocalized("misc_long", TextAnchor.UpperLeft, 0, 0, 0, controlOffsetX, wasdText.y, 
						-5, 0, 0, 0, 1, 0, 0, 0, _buildText(_getLocalizedKey(INPUT_TYPE.PLAYER_AIM_UP), _getLocalizedKey(INPUT_TYPE.PLAYER_AIM_LEFT), _getLocalizedKey(INPUT_TYPE.PLAYER_AIM_DOWN), _getLocalizedKey(INPUT_TYPE.PLAYER_AIM_RIGHT))));
					wasdAlt.setColorInt(47, 214, 250);
				}
				break;
			case 2:
				wasdText = subtray.addElement<TextLocalized>(new TextLocalized("help_tutorial_4", TextAnchor.UpperRight, 0, 0, 0, 0, y));
				wasdText.setWordWrapWidth(100);
				if (isController)
				{
					// With a controller, this row lists button names rather than a single
					// localized label.
					wasdAlt = subtray.addElement<TextLocalized>(new TextLocalized("misc_long", TextAnchor.UpperLeft, 0, 0, 0, controlOffsetX, y,
						-5, 0, 0, 0, 1, 0, 0, 0, _buildText(_getLocalizedButton(INPUT_TYPE.PLAYER_ABILITY), _getLocalizedButton(INPUT_TYPE.PLAYER_RELIC), _getLocalizedButton(INPUT_TYPE.PLAYER_POTION))));
					wasdAlt.setColorInt(47, 214, 250);
				}
				else
				{
					wasdAlt = subtray.addElement<TextLocalized>(new TextLocalized("misc_long", TextAnchor.UpperLeft, 0, 0, 0, controlOffsetX, y,
						-5, 0, 0, 0, 1, 0, 0, 0, _buildText(_getLocalizedKey(INPUT_TYPE.PLAYER_ABILITY), _getLocalizedKey(INPUT_TYPE.PLAYER_RELIC), _getLocalizedKey(INPUT_TYPE.PLAYER_POTION))));
					wasdAlt.setColorInt(47, 214, 250);
				}
				break;
			case 3:
				// The last row is centred and wraps at 250, the full tray width, instead of 100.
				wasdText = subtray.addElement<TextLocalized>(new TextLocalized("help_tutorial_3", TextAnchor.UpperCenter, 0, 0, 0, 0, y));
				wasdText.setWordWrapWidth(250);
				break;
			}

			// The next row starts below whichever of the pair ends lower, plus a 15 gap. For
			// example, a description at y 10 with height 30 ends at 40 and a label with height 50
			// ends at 60, so the next y is 75. The label-less row adds no gap.
			if (wasdAlt != null)
			{
				y = Mathf.Max(wasdText.y + wasdText.bounds.size.y * wasdText.scale, wasdAlt.y + wasdAlt.bounds.size.y * wasdAlt.scale) + 15;
			}
			else
			{
				y = wasdText.y + wasdText.bounds.size.y * wasdText.scale;
			}
		}

		wasdText = null;
		wasdAlt = null;

		// Resize the whole box to fit the text in
		_tray.height = y + 40;
		// This shifts the rows by half the tray height. For example, a final y of 200 gives a
		// height of 240 and moves the subtray by 120.
		subtray.y -= _tray.height * 0.5f;
		_addCursorButton(ConstantsUI.buildNineSliceButton(_tray, _tween, "misc_done", _onButtonDoneClick, 0, 0, "CustomButton", 75), false, -65, 0, 0);
		// The first cursor button sits 10 inside the edge at half the height, and each further
		// button steps back by 33. With a height of 240, the first button is at 110.
		for (int i = 0; i < _cursorButtons.Count; i++)
		{
			_cursorButtons[i].pos.y = _tray.height * 0.5f - 10 - 33 * i;
		}

		// The title plate sits 20 beyond the edge opposite the button, at -height/2 - 20.
		ConstantsUI.addGameText(_tray.addElement<NineSliceSmall>(new NineSliceSmall(100, 0, 0, -_tray.height * 0.5f - 20, 
			-3)), "help_tutorial_title", TextAnchor.MiddleCenter);
	}
	/// <summary>
	/// Each argument is followed by a newline, so the result always ends in one. With no arguments
	/// it returns the empty string.
	/// </summary>
	private string _buildText(params string[] pParams)
	{
		string output = string.Empty;

		for (int i = 0; i < pParams.Length; i++)
		{
			output += pParams[i] + "\n";
		}

		return output;
	}
	/// <summary>
	/// This asks the binding for its controller name. The isAxis flag it reports is not used.
	/// </summary>
	private string _getLocalizedButton(INPUT_TYPE pType)
	{
		GameBinding binding = SolterexCloud.instance.input.getGameBinding(pType);
		bool isAxis;
		string output = binding.localizedControllerName(false, true, out isAxis);
		binding = null;
		return output;
	}
	private string _getLocalizedKey(INPUT_TYPE pType)
	{
		GameBinding binding = SolterexCloud.instance.input.getGameBinding(pType);
		string output = binding.localizedKeyboardName(true);
		binding = null;
		return output;
	}

	/// <summary>
	/// Once the bounce-in on the tray finishes, _onOpenComplete runs, which the base class handles.
	/// </summary>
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

	/// <summary>
	/// Clicks are ignored unless this screen is on top and fully open, so a click during the open
	/// or close tween does nothing.
	/// </summary>
	protected void _onButtonDoneClick(WMEvent pEvent)
	{
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		switch (_state)
		{
		case SCREEN_STATE.OPEN:
			ConstantsApp.dispatchFlowEvent(FLOW.TUTORIAL_CLOSE);
			break;
		}
	}

	protected override void _onEventInput(INPUT_TYPE pInput, INPUT_PHASE pPhase, WMPointer pPointer)
	{
		if (!_isOnTop || _state != SCREEN_STATE.OPEN)
		{
			return;
		}

		// Only the DOWN phase is handled. Confirm clicks the selected cursor button, and deny
		// closes without going through the button.
		switch (pPhase)
		{
		case INPUT_PHASE.DOWN:
			switch (pInput)
			{
			case INPUT_TYPE.PLAYER_UI_CONFIRM:
				_clickCurrentCursorButton();
				break;
			case INPUT_TYPE.PLAYER_UI_DENY:
				ConstantsApp.dispatchFlowEvent(FLOW.TUTORIAL_CLOSE);
				break;
			}
			break;
		}
	}

	#endregion
}
