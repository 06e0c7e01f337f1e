using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Played through the host: launch to save select, save slots, what's new
/// and the analytics opt-in, the pause menu in a run, and the options kept across starts.
/// </summary>
public class JobMenuTests
{
	/// <summary>Loading and bump pass by themselves, to the splash.</summary>
	private const string _LAUNCH = "wait 600";

	/// <summary>The screens open in a dump, bottom to top.</summary>
	private static List<string> _screens(string pDump)
	{
		List<string> tScreens = new List<string>();
		foreach (Match tMatch in Regex.Matches(pDump, @"^  (Screen\w+) ", RegexOptions.Multiline))
		{
			tScreens.Add(tMatch.Groups[1].Value);
		}
		return tScreens;
	}

	/// <summary>The text on the line after the one showing pLabel (an option's value beside its button).</summary>
	private static string _valueOf(string pDump, string pLabel)
	{
		Match tMatch = Regex.Match(pDump, "text=\"" + Regex.Escape(pLabel) + "\"\\n[^\\n]*?text=\"([^\"]*)\"");
		Assert.True(tMatch.Success, pLabel + " has no value beside it");
		return tMatch.Groups[1].Value;
	}

	/// <summary>
	/// pLines after a first launch that starts a new game on slot 1: the intro skipped (a key shows
	/// the prompt, F skips), then the velvet room's tutorial closed with Escape.
	/// </summary>
	private static string[] _inNewRun(params string[] pLines)
	{
		List<string> tLines = new List<string> { _LAUNCH, "tap Return", "wait 60", "tap DownArrow", "wait 5", "tap Return",
			"wait 60", "tap Escape", "wait 30", "tap F", "wait 300", "tap Escape", "wait 40" };
		tLines.AddRange(pLines);
		return tLines.ToArray();
	}

	private static string[] _dumps(string pOutput)
	{
		return pOutput.Split("== frame");
	}

	//===============================================================================================
	// Launch
	//===============================================================================================

	[Fact]
	public void FirstLaunchShowsLoadingBumpAndSplashThenSaveSelect()
	{
		string tOutput = HostRun.run(HostRun.newDataPath(), "wait 2", "dump", "wait 298", "dump", "wait 300", "dump", "tap Return", "wait 60", "dump");
		string[] tDumps = _dumps(tOutput);

		Assert.Equal(new[] { "ScreenLoading" }, _screens(tDumps[1]));
		Assert.Equal(new[] { "ScreenBump" }, _screens(tDumps[2]));
		Assert.Equal(new[] { "ScreenSplash" }, _screens(tDumps[3]));
		Assert.Equal(new[] { "ScreenSaveSelect" }, _screens(tDumps[4]));
		Assert.Equal(3, Regex.Matches(tDumps[4], "text=\"New game\"").Count);
		Assert.DoesNotContain("Error", tOutput);
	}

	//===============================================================================================
	// Save slots
	//===============================================================================================

	[Fact]
	public void ANewSaveIsWrittenEncryptedReadBackAndDeletedThroughItsConfirm()
	{
		string tPath = HostRun.newDataPath();
		// Slot 1 starts a new game (its intro cutscene).
		string tFirst = HostRun.run(tPath, _LAUNCH, "tap Return", "wait 60", "tap DownArrow", "wait 5", "tap Return", "wait 30", "dump");
		Assert.Contains("ScreenCutscene", _screens(_dumps(tFirst)[1]));
		string tSlot = Path.Combine(tPath, "slot1.wmdata");
		Assert.True(File.Exists(tSlot));
		Assert.DoesNotContain("<", File.ReadAllText(tSlot));

		// The next start reads it back: slot 1 is used and the cursor starts on it. Right goes to
		// its delete button; the confirm starts on No.
		string tSecond = HostRun.run(tPath, _LAUNCH, "tap Return", "wait 60", "dump", "tap RightArrow", "wait 5", "tap Return", "wait 40", "dump",
			"tap LeftArrow", "wait 5", "tap Return", "wait 40", "dump");
		string[] tDumps = _dumps(tSecond);
		Assert.Contains("Loading File: ( PersistentData ) slot1", tSecond);
		Assert.Contains("text=\"Slot 1\"", tDumps[1]);
		Assert.Equal(2, Regex.Matches(tDumps[1], "text=\"New game\"").Count);
		Assert.Equal(new[] { "ScreenSaveSelect", "ScreenDeleteConfirm" }, _screens(tDumps[2]));
		Assert.Equal(new[] { "ScreenSaveSelect" }, _screens(tDumps[3]));
		Assert.Equal(3, Regex.Matches(tDumps[3], "text=\"New game\"").Count);
		Assert.False(File.Exists(tSlot));
	}

	//===============================================================================================
	// What's new and the analytics opt-in
	//===============================================================================================

	/// <summary>From the splash: Options, down to Privacy (the eighth row), and open it.</summary>
	private static List<string> _toPrivacy()
	{
		List<string> tLines = new List<string> { _LAUNCH, "tap DownArrow", "wait 5", "tap Return", "wait 40" };
		for (int i = 0; i < 7; i++)
		{
			tLines.Add("tap DownArrow");
		}
		tLines.AddRange(new[] { "tap Return", "wait 40", "dump" });
		return tLines;
	}

	[Fact]
	public void WhatsNewOpensFromTheSplashAndTheAnalyticsChoiceIsKept()
	{
		string tPath = HostRun.newDataPath();
		// Options > Privacy > Deny, back to the splash, then what's new (left of the splash menu).
		List<string> tLines = _toPrivacy();
		tLines.AddRange(new[] { "tap RightArrow", "wait 5", "tap Return", "wait 40", "tap Escape", "wait 40", "tap LeftArrow", "wait 5", "tap Return", "wait 40", "dump" });
		string tFirst = HostRun.run(tPath, tLines.ToArray());
		string[] tDumps = _dumps(tFirst);
		Assert.Equal(new[] { "ScreenSplash", "ScreenOptions", "ScreenPrivacy" }, _screens(tDumps[1]));
		Assert.Equal(new[] { "ScreenSplash", "ScreenWhatsNew" }, _screens(tDumps[2]));
		// Its title, beside the splash button of the same name.
		Assert.Equal(2, Regex.Matches(tDumps[2], "text=\"What's new\"").Count);
		Assert.DoesNotContain("[Analytics] FLOW / WhatsNew", tFirst);

		// The next start logs nothing; Options > Privacy > Confirm turns it on.
		tLines = _toPrivacy();
		tLines.AddRange(new[] { "tap Return", "wait 40" });
		string tSecond = HostRun.run(tPath, tLines.ToArray());
		Assert.DoesNotContain("[Analytics] FLOW / GameLaunch", tSecond);
		Assert.Contains("[Analytics] FLOW / AcceptPrivacy", tSecond);

		Assert.Contains("[Analytics] FLOW / GameLaunch", HostRun.run(tPath, "wait 5"));
	}

	//===============================================================================================
	// Pause menu
	//===============================================================================================

	[Fact]
	public void PauseMenuStopsTheRunResumesAndLeadsToOptionsForfeitAndQuit()
	{
		string tOutput = HostRun.run(HostRun.newDataPath(), _inNewRun("dump",
			// Paused, W does not move the player; Options and back.
			"tap Escape", "wait 40", "down W", "wait 30", "up W", "dump", "tap DownArrow", "wait 3", "tap DownArrow", "wait 3", "tap Return", "wait 40", "dump",
			// Escape resumes: W walks up into the portal, to world 1 (Onward).
			"tap Escape", "wait 40", "tap Escape", "wait 40", "down W", "wait 150", "up W", "wait 400", "dump", "tap Return", "wait 240",
			// Forfeit (the fourth row there) and Yes: the run ends.
			"tap Escape", "wait 40", "tap DownArrow", "wait 3", "tap DownArrow", "wait 3", "tap DownArrow", "wait 3", "tap Return", "wait 40", "dump",
			"tap LeftArrow", "wait 3", "tap Return", "wait 400", "dump",
			// Continue, back in the velvet room: Quit game (the last row) and Yes.
			"tap Return", "wait 600", "tap Return", "wait 400", "tap Escape", "wait 40", "tap DownArrow", "wait 3", "tap DownArrow", "wait 3", "tap DownArrow", "wait 3",
			"tap Return", "wait 40", "dump", "tap LeftArrow", "wait 3", "tap Return", "wait 60", "dump"));
		string[] tDumps = _dumps(tOutput);

		// The Escape that closed the tutorial did not open the pause menu when released.
		Assert.Equal(new[] { "ScreenGameplay" }, _screens(tDumps[1]));
		string tStart = Regex.Match(tDumps[1], @"^  Player \([^)]*\)", RegexOptions.Multiline).Value;
		Assert.Equal(new[] { "ScreenGameplay", "ScreenGameplayMenu" }, _screens(tDumps[2]));
		Assert.Contains("text=\"Paused\"", tDumps[2]);
		Assert.Contains(tStart, tDumps[2]);
		Assert.Equal(new[] { "ScreenGameplay", "ScreenGameplayMenu", "ScreenOptions" }, _screens(tDumps[3]));
		Assert.Equal(new[] { "ScreenTransition" }, _screens(tDumps[4]));
		Assert.Equal(new[] { "ScreenGameplay", "ScreenGameplayMenu", "ScreenForfeitConfirm" }, _screens(tDumps[5]));
		Assert.Equal(new[] { "ScreenEndGame" }, _screens(tDumps[6]));
		Assert.Contains("[Analytics] FLOW / RunForfeit", tOutput);
		Assert.Equal(new[] { "ScreenGameplay", "ScreenGameplayMenu", "ScreenQuitConfirm" }, _screens(tDumps[7]));
		Assert.Equal(new[] { "ScreenSplash" }, _screens(tDumps[8]));
		Assert.Contains("[Analytics] FLOW / RunQuit", tOutput);
	}

	[Fact]
	public void TheReleaseOfAKeyThatClosedAScreenDoesNotReachTheScreenBelow()
	{
		// The HUD opens the character screen when C is released; that screen closes at once when C
		// goes down, so the release must not open it again.
		string[] tDumps = _dumps(HostRun.run(HostRun.newDataPath(), _inNewRun("tap C", "wait 40", "dump", "tap C", "wait 40", "dump")));

		Assert.Equal(new[] { "ScreenGameplay", "ScreenCharacter" }, _screens(tDumps[1]));
		Assert.Equal(new[] { "ScreenGameplay" }, _screens(tDumps[2]));
	}

	//===============================================================================================
	// Options
	//===============================================================================================

	[Fact]
	public void VolumesTogglesGraphicsAndRebindingAreKeptAcrossStarts()
	{
		string tPath = HostRun.newDataPath();
		// Options: music down three steps, auto item on.
		List<string> tLines = new List<string> { _LAUNCH, "tap DownArrow", "wait 5", "tap Return", "wait 40" };
		for (int i = 0; i < 3; i++)
		{
			tLines.AddRange(new[] { "tap LeftArrow", "wait 5", "dump" });
		}
		tLines.AddRange(new[] { "tap DownArrow", "tap DownArrow", "wait 5", "tap Return", "wait 5" });
		// Controls (two rows above Done): Move up, listen, K.
		for (int i = 0; i < 6; i++)
		{
			tLines.Add("tap DownArrow");
		}
		tLines.AddRange(new[] { "tap Return", "wait 40", "tap DownArrow", "wait 5", "tap DownArrow", "wait 5", "tap Return", "wait 20", "tap K", "wait 20" });
		// Four rows down, Potion: listen, and Escape cancels the rebind only.
		for (int i = 0; i < 4; i++)
		{
			tLines.AddRange(new[] { "tap DownArrow", "wait 5" });
		}
		tLines.AddRange(new[] { "tap Return", "wait 20", "tap Escape", "wait 40", "dump",
			// Interact (right, down): G; the H after it finds no rebind pending.
			"tap RightArrow", "wait 5", "tap DownArrow", "wait 5", "tap Return", "wait 20", "tap G", "wait 40", "tap H", "wait 40", "dump",
			"tap Escape", "wait 40", "tap Escape", "wait 40",
			// Graphics: from Back, left to the first resolution (1280x720), then to the fullscreen toggle.
			"tap DownArrow", "wait 5", "tap Return", "wait 40", "tap LeftArrow", "wait 5", "tap Return", "wait 5", "tap LeftArrow", "wait 5", "tap LeftArrow", "wait 5", "tap Return", "wait 5", "tap Escape", "wait 40" });
		string[] tDumps = _dumps(HostRun.run(tPath, tLines.ToArray()));

		Assert.Equal("90%", _valueOf(tDumps[1], "Music"));
		Assert.Equal("80%", _valueOf(tDumps[2], "Music"));
		Assert.Equal("70%", _valueOf(tDumps[3], "Music"));
		Assert.Contains("ScreenModifyControls", _screens(tDumps[4]));
		Assert.Equal("R", _valueOf(tDumps[4], "Potion"));
		Assert.Equal("G", _valueOf(tDumps[5], "Interact"));

		tLines = new List<string> { _LAUNCH, "tap DownArrow", "wait 5", "tap Return", "wait 40", "dump" };
		for (int i = 0; i < 8; i++)
		{
			tLines.Add("tap DownArrow");
		}
		tLines.AddRange(new[] { "tap Return", "wait 40", "dump", "tap Escape", "wait 40", "tap Escape", "wait 40", "tap DownArrow", "wait 5", "tap Return", "wait 40", "dump" });
		tDumps = _dumps(HostRun.run(tPath, tLines.ToArray()));

		Assert.Equal("70%", _valueOf(tDumps[1], "Music"));
		Assert.Equal("100%", _valueOf(tDumps[1], "Sound"));
		Assert.Equal("On", _valueOf(tDumps[1], "Auto item"));
		Assert.Equal("Off", _valueOf(tDumps[1], "Mouse control"));
		Assert.Contains("ScreenModifyControls", _screens(tDumps[2]));
		Assert.Equal("K", _valueOf(tDumps[2], "Move up"));
		Assert.Equal("G", _valueOf(tDumps[2], "Interact"));
		Assert.Equal(new[] { "ScreenOptionsGraphics" }, _screens(tDumps[3]));
		Assert.Contains("text=\"1280 x 720 (16:9, Windowed) \"", tDumps[3]);
		// Only the resolutions of the current aspect are shown.
		Assert.DoesNotContain("TrayASPECT_OTHER", tDumps[3]);
	}
}
