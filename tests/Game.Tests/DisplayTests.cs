/*
 * Drives WMScreenManager with ProbeScreen, a ScreenBase that builds three cursor buttons and can
 * keep its close pending. Each test builds a fresh manager whose three screen ids all create
 * ProbeScreens. openScreen and changeScreenTo hand back the instance, and closeScreen moves it to
 * CLOSE. A later manager update, once _onCloseComplete has run, drops its root and gives the top
 * back to the screen below. The cursor test reaches the protected cursor helpers through public
 * wrappers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The display part: the screen manager's open/close/changeScreenTo order and the cursor's
/// wrap-around.
/// </summary>
public class DisplayTests
{
	/// <summary>
	/// Three cursor buttons (the middle one selected) that log their clicks. With holdClose set,
	/// closing waits for finishClose, like a close tween.
	/// </summary>
	public class ProbeScreen : ScreenBase
	{
		/// <summary>
		/// The "n" value of each clicked button, in click order, so a test can see which button the
		/// cursor clicked.
		/// </summary>
		public List<int> clicks = new List<int>();
		/// <summary>
		/// When true, _closeScreen skips _onCloseComplete and the screen stays in CLOSE until
		/// finishClose is called.
		/// </summary>
		public bool holdClose;

		public ProbeScreen(SCREEN pId) : base(pId) {}

		public bool onTop { get { return _isOnTop; } }

		protected override void _buildScreen()
		{
			for (int i = 0; i < 3; i++)
			{
				// Buttons sit 30 apart: i 0, 1, 2 at 0, 30, 60.
				ButtonBase tButton = addElement(new ButtonBase(_tween, ASSET.NONE, SPRITE.NONE, "Button" + i, 0, i * 30));
				tButton.addDispatchData("n", i);
				// The listener reads back the index stored under "n" on the line above, so each
				// click logs its own button.
				tButton.dispatcher.addEventListener(EVENT.CLICK, e => clicks.Add(e.data.getInt("n")));
				// Only button 1 is passed true, so the cursor opens on index 1.
				_addCursorButton(tButton, i == 1, -40);
			}
		}

		protected override void _closeScreen()
		{
			if (!holdClose)
			{
				// Without a hold the close finishes at once, so the manager can drop the screen on
				// its next update.
				_onCloseComplete();
			}
		}

		public void finishClose() { _onCloseComplete(); }
		public int cursor { get { return _currentCursorIndex; } }
		public void inc(bool pWrap = true) { _cursorInc(pWrap); }
		public void dec(bool pWrap = true) { _cursorDec(pWrap); }
		public void click() { _clickCurrentCursorButton(); }
	}

	/// <summary>
	/// The scene objects are static and outlive each test instance, so the camera is made only if
	/// Find doesn't already see one.
	/// </summary>
	public DisplayTests()
	{
		// WMInput's pointer looks up the scene's UI camera when input is first used.
		if (GameObject.Find("UI Camera") == null)
		{
			new GameObject("UI Camera").AddComponent<Camera>();
		}
	}

	private static WMScreenManager _manager()
	{
		WMScreenManager tManager = new WMScreenManager();
		// Every id maps to ProbeScreen, so the ScreenBase each open returns can be cast to it.
		tManager.addScreen(SCREEN.SPLASH, typeof(ProbeScreen));
		tManager.addScreen(SCREEN.OPTIONS, typeof(ProbeScreen));
		tManager.addScreen(SCREEN.CREDITS, typeof(ProbeScreen));
		return tManager;
	}

	//===============================================================================================
	// Screen manager
	//===============================================================================================

	[Fact]
	public void TheLastOpenedScreenIsOnTopAndHandsTheTopBackOnceItsCloseHasFinished()
	{
		WMScreenManager tManager = _manager();
		ProbeScreen tSplash = (ProbeScreen)tManager.openScreen(SCREEN.SPLASH, true);
		ProbeScreen tOptions = (ProbeScreen)tManager.openScreen(SCREEN.OPTIONS, true);
		tOptions.holdClose = true;

		Assert.True(tManager.isScreenOpen(SCREEN.SPLASH));
		Assert.True(tManager.isScreenOpen(SCREEN.OPTIONS));
		Assert.True(tOptions.onTop);
		Assert.False(tSplash.onTop);
		// Opening an id that is already open gives back the same instance.
		Assert.Same(tOptions, tManager.openScreen(SCREEN.OPTIONS, true));

		// While its close is still running the screen no longer counts as open, and no screen is on top.
		tManager.closeScreen(SCREEN.OPTIONS, true);
		Assert.Equal(SCREEN_STATE.CLOSE, tOptions.state);
		Assert.False(tManager.isScreenOpen(SCREEN.OPTIONS));
		Assert.False(tSplash.onTop);
		tManager.update(0.1f);
		// Held in CLOSE, the screen keeps its root through an update.
		Assert.NotNull(tOptions.root);

		tOptions.finishClose();
		tManager.update(0.1f);
		// finishClose lets this update remove the root and hand the top back to splash.
		Assert.Null(tOptions.root);
		Assert.True(tSplash.onTop);
		Assert.True(tManager.isScreenOpen(SCREEN.SPLASH));
	}

	[Fact]
	public void ChangeScreenToClosesEveryOtherScreenAndOpensTheNewOneAlone()
	{
		WMScreenManager tManager = _manager();
		ProbeScreen tSplash = (ProbeScreen)tManager.openScreen(SCREEN.SPLASH, true);
		ProbeScreen tOptions = (ProbeScreen)tManager.openScreen(SCREEN.OPTIONS, false);

		ProbeScreen tCredits = (ProbeScreen)tManager.changeScreenTo(SCREEN.CREDITS, true);

		Assert.True(tManager.isScreenOpen(SCREEN.CREDITS));
		Assert.False(tManager.isScreenOpen(SCREEN.SPLASH));
		Assert.False(tManager.isScreenOpen(SCREEN.OPTIONS));
		Assert.Equal(SCREEN_STATE.OPEN, tCredits.state);
		Assert.True(tCredits.onTop);
		// ProbeScreen completes its close at once, so both are closed straight away, but their
		// roots go only with the update below.
		Assert.True(tSplash.isClosed);
		Assert.True(tOptions.isClosed);
		tManager.update(0.1f);
		Assert.Null(tSplash.root);
		Assert.NotNull(tCredits.root);
	}

	//===============================================================================================
	// Cursor
	//===============================================================================================

	[Fact]
	public void TheCursorStartsOnTheSelectedButtonWrapsBothWaysAndStopsWithoutWrap()
	{
		WMScreenManager tManager = _manager();
		ProbeScreen tScreen = (ProbeScreen)tManager.openScreen(SCREEN.SPLASH, false);

		// Cursor trace: starts 1; inc 2; inc wraps 0; dec wraps 2; inc(false) stays 2; click logs
		// 2; dec 1; click logs 1.
		Assert.Equal(1, tScreen.cursor);
		tScreen.inc();
		tScreen.inc();
		Assert.Equal(0, tScreen.cursor);
		tScreen.dec();
		Assert.Equal(2, tScreen.cursor);
		tScreen.inc(false);
		Assert.Equal(2, tScreen.cursor);
		tScreen.click();
		tScreen.dec();
		tScreen.click();

		Assert.Equal(new List<int> { 2, 1 }, tScreen.clicks);
	}
}
