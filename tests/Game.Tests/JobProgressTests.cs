using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Played through the host: a boss floor with its bar, the exit out of the
/// velvet room into World 1, death with its end-game and stats screens and the credits, and
/// unlocks earned in a run kept in the save; then the rules they rest on: boss phases, the HUD as
/// an endless stretch ends, the end-game screenshot, and achievements kept across starts.
/// </summary>
public class JobProgressTests
{
	/// <summary>Launch, Play, pick slot 1.</summary>
	private static List<string> _toSlot()
	{
		return new List<string> { "wait 600", "tap Return", "wait 120", "tap DownArrow", "wait 10", "tap Return" };
	}

	/// <summary>
	/// A new game: skip the intro, close the tutorial, walk up into the velvet room's portal; the
	/// transition to World 1 is left open.
	/// </summary>
	private static List<string> _toWorldOne()
	{
		List<string> tLines = _toSlot();
		tLines.AddRange(new[] { "wait 120", "tap F", "wait 30", "tap F", "wait 600", "tap Return", "wait 30", "down W", "wait 110", "up W", "wait 300" });
		return tLines;
	}

	/// <summary>Loads slot 1 of a new save folder in this process, as the game does.</summary>
	private static string _newSlot()
	{
		string tPath = HostRun.loadNewSlot("slot1");
		ConstantsPlayer.instance.buildOrLoadGameState();
		return tPath;
	}

	[Fact]
	public void TheWorldOneBossFloorOpensTheBossBarWithTheBossName()
	{
		// A run saved on the World 1 boss floor (its seed draws the lich), continued from slot 1.
		string tPath = _newSlot();
		DataGame tGame = ConstantsPlayer.instance.gameData;
		tGame.setFlag(FLAG.WORLD_GAME_SEED, 1000);
		tGame.buildWorldPlaylist(true);
		tGame.setFlag(FLAG.WORLD_PLAYLIST_INDEX, 2);
		ConstantsPlayer.instance.saveGameData();
		ConstantsPlayer.instance.saveSlot();
		File.Delete(Path.Combine(tPath, "prefs.wmdata"));

		List<string> tLines = _toSlot();
		tLines.AddRange(new[] { "wait 300", "tap Return", "wait 200" });
		HostRun.walk(tLines, "W", 40);
		tLines.AddRange(new[] { "wait 60", "dump" });
		string tOutput = HostRun.run(tPath, tLines.ToArray());

		Assert.DoesNotContain("Error", tOutput);
		Assert.Contains("EnterWorld / WORLD1_BOSS", tOutput);
		Assert.Contains("SeeBoss / ENEMY_W1_BOSS_LICH", tOutput);
		Assert.Contains("EnemyW1BossLich(Clone)", tOutput);
		// The boss registered: its name and description are up and the bar opened to its wings.
		Assert.Contains("text=\"W1lich\"", tOutput);
		Assert.Contains("text=\"About w1lich.\"", tOutput);
		Assert.Contains("Element (-87, -0) sprite=Sprites/hud_bossmeter_health_frame_slice01", tOutput);
		Assert.Contains("Element (87, -0) sprite=Sprites/hud_bossmeter_health_frame_slice03", tOutput);
	}

	[Fact]
	public void TheVelvetRoomPortalLeadsThroughTheTransitionIntoWorldOne()
	{
		string tPath = HostRun.newDataPath();
		List<string> tLines = _toWorldOne();
		tLines.AddRange(new[] { "dump", "tap Return", "wait 200", "dump" });
		string tOutput = HostRun.run(tPath, tLines.ToArray());
		string[] tDumps = tOutput.Split("== frame");

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(3, tDumps.Length);
		Assert.Contains("ScreenTransition", tDumps[1]);
		Assert.Contains("text=\"Onward\"", tDumps[1]);
		// World 1's first floor: its HUD line, its enemies, and the run saved beside the slot.
		Assert.DoesNotContain("ScreenTransition", tDumps[2]);
		Assert.Contains("text=\"World1 1 - Depth 1\\n\"", tDumps[2]);
		Assert.Contains("EnemyWorld1", tDumps[2]);
		Assert.True(File.Exists(Path.Combine(tPath, "slot1_game.wmdata")));
	}

	[Fact]
	public void DyingEndsTheRunOnTheEndGameScreenTheStatsBookCountsTheLossAndTheCreditsRoll()
	{
		// Standing still in World 1: once the level's time runs out, a line rising from the
		// bottom of the map hurts the player.
		List<string> tLines = _toWorldOne();
		tLines.AddRange(new[] { "tap Return", "wait 21600", "dump", "tap Return", "wait 300", "tap Return", "wait 300" });
		// Up to the books along the top wall and over to the stats book.
		HostRun.walk(tLines, "W", 91);
		HostRun.walk(tLines, "A", 61);
		HostRun.walk(tLines, "W", 30);
		tLines.AddRange(new[] { "tap F", "wait 60", "dump", "tap Escape", "wait 60", "dump" });
		string tOutput = HostRun.run(HostRun.newDataPath(), tLines.ToArray());
		string[] tDumps = tOutput.Split("== frame");

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(4, tDumps.Length);
		Assert.Contains("PlayerDeath / WORLD1", tDumps[0]);
		Assert.Contains("ScreenEndGame", tDumps[1]);
		Assert.Contains("text=\"Game lose\"", tDumps[1]);
		Assert.Contains("text=\"Continue\"", tDumps[1]);
		// Continue goes back to the velvet room; its stats book lists one loss and no win.
		Assert.Contains("ScreenStats", tDumps[2]);
		Match tLabels = Regex.Match(tDumps[2], "text=\"(Game length[^\"]*)\"");
		Match tValues = Regex.Match(tDumps[2], "Text \\(48, [^)]*\\) text=\"([^\"]*)\"");
		Assert.True(tLabels.Success && tValues.Success);
		string[] tLabelLines = tLabels.Groups[1].Value.Split("\\n");
		string[] tValueLines = tValues.Groups[1].Value.Split("\\n");
		Assert.Equal("1", tValueLines[System.Array.IndexOf(tLabelLines, "Losses")]);
		Assert.Equal("0", tValueLines[System.Array.IndexOf(tLabelLines, "Wins")]);
		Assert.DoesNotContain("ScreenStats", tDumps[3]);
		Assert.Contains("ScreenGameplay", tDumps[3]);

		// The credits, from the title screen: they scroll, and deny closes them.
		tOutput = HostRun.run(HostRun.newDataPath(), "wait 600", "tap DownArrow", "wait 5", "tap DownArrow", "wait 5", "tap DownArrow", "wait 5", "tap Return", "wait 120", "dump", "tap Escape", "wait 120", "dump");
		tDumps = tOutput.Split("== frame");
		Assert.Contains("ScreenCredits", tDumps[1]);
		Assert.Contains("text=\"Header 0\"", tDumps[1]);
		Assert.DoesNotContain("ScreenCredits", tDumps[2]);
		Assert.Contains("ScreenSplash", tDumps[2]);
	}

	[Fact]
	public void UnlocksEarnedByDyingShowOnTheTransitionAndStayInTheSlotOnTheNextStart()
	{
		string tPath = HostRun.newDataPath();
		List<string> tLines = _toWorldOne();
		tLines.AddRange(new[] { "tap Return", "wait 21600", "tap Return", "wait 300", "dump" });
		string tFirst = HostRun.run(tPath, tLines.ToArray());
		// The next start: Play, and the save select's cursor is on slot 1 already.
		string tSecond = HostRun.run(tPath, "wait 600", "tap Return", "wait 120", "dump", "tap Return", "wait 400", "dump");
		string[] tDumps = tSecond.Split("== frame");

		Assert.DoesNotContain("Error", tFirst + tSecond);
		Assert.Contains("ScreenTransition", tFirst);
		Assert.Contains("text=\"First death\"", tFirst);
		Assert.Contains("text=\"Player scar\"", tFirst);
		// Slot 1 keeps the loss; the first death keeps the tutorial shut in the velvet room.
		Assert.Matches("text=\"Lose\"\\n *Text \\([^)]*\\) text=\"1\"", tDumps[1]);
		Assert.Contains("EnterWorld / VELVET_ROOM", tDumps[1]);
		Assert.Contains("ScreenGameplay", tDumps[2]);
		Assert.DoesNotContain("ScreenTutorial", tDumps[2]);
	}

	[Fact]
	public void AContinuedRunUnlocksNothingUntilAFloorIsLeftUnhurtAndAWinPlaysTheOutroThenTheEndGameScreen()
	{
		// A run saved on its last floor, the test room, with END_GAME next.
		string tPath = HostRun.saveTestRoomRun(pGame => {});

		List<string> tLines = _toSlot();
		tLines.AddRange(new[] { "wait 300", "tap Return", "wait 200", "dump" });
		HostRun.walk(tLines, "W", 240);
		tLines.AddRange(new[] { "wait 60", "dump", "wait 1500", "dump" });
		string tOutput = HostRun.run(tPath, tLines.ToArray());
		string[] tDumps = tOutput.Split("== frame");

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(4, tDumps.Length);
		// Loading the saved floor earns nothing; leaving it unhurt does.
		Assert.Contains("EnterWorld / WORLDKM", tDumps[0]);
		Assert.DoesNotContain("[Achievement]", tDumps[0]);
		Assert.Contains("[Achievement] unlocked LEVEL_NO_DAMAGE", tDumps[1]);
		// The first win plays the standard outro, then opens the end-game screen.
		Assert.Contains("ScreenCutscene", tDumps[2]);
		Assert.Contains("text=\"Outro 1\"", tDumps[2]);
		Assert.DoesNotContain("ScreenCutscene", tDumps[3]);
		Assert.Contains("ScreenEndGame", tDumps[3]);
		Assert.Contains("text=\"Game win\"", tDumps[3]);
	}

	//==============================================================================================
	// Rules
	//==============================================================================================

	/// <summary>A boss-like enemy with a phase at each third of its health.</summary>
	private class PhaseProbe : EnemyBase
	{
		public PhaseProbe() : base(0, 0)
		{
			addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, new ModsAttackInfo(), ConstantsBullet.enemyGreenLarge));
			addPhase(2, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_TOP, new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, new ModsAttackInfo(), ConstantsBullet.enemyGreenLarge), new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, new ModsAttackInfo(), ConstantsBullet.enemyGreenLarge));
			addPhase(3, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_BOTTOM, new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, new ModsAttackInfo(), ConstantsBullet.enemyGreenLarge));
		}

		protected override float _getInitialHealth() { return 300; }

		public void damage(float pAmount) { _health -= pAmount; }

		/// <summary>One frame of the component attacks (not firing); the phase then in force.</summary>
		public int step()
		{
			_runComponentAttacks(1f / 60f, false);
			return _compPhaseCurrent.id;
		}

		public int components { get { return _componentAttacks.Count; } }
	}

	[Fact]
	public void BossPhasesSwitchAtTheirHealthThresholdsAndNeverGoBack()
	{
		_newSlot();
		PhaseProbe tBoss = new PhaseProbe();

		Assert.Equal(1, tBoss.step());
		tBoss.damage(100);
		Assert.Equal(1, tBoss.step());
		// 66% of 300 is 198: the second phase takes over with its two components.
		tBoss.damage(2);
		Assert.Equal(2, tBoss.step());
		Assert.Equal(2, tBoss.components);
		// 33% is 99: the third phase, which health coming back does not undo.
		tBoss.damage(99);
		Assert.Equal(3, tBoss.step());
		Assert.Equal(1, tBoss.components);
		tBoss.damage(-200);
		Assert.Equal(3, tBoss.step());
	}

	/// <summary>A new slot, the localization and a UI camera, for screens built in this process.</summary>
	private static WMScreenManager _screens()
	{
		_newSlot();
		try
		{
			SolterexCloud.instance.localization.hasLocalizationData("misc_yes");
		}
		catch (KeyNotFoundException)
		{
			SolterexCloud.instance.localization.parseLocalization();
		}
		if (GameObject.Find("UI Camera") == null)
		{
			new GameObject("UI Camera").AddComponent<Camera>();
		}
		return new WMScreenManager();
	}

	/// <summary>The HUD's level line (the world's name, depth and mode), or null when it shows none.</summary>
	private static string _levelLine()
	{
		foreach (TextMesh tText in GameObject.Find("ScreenGameplay").GetComponentsInChildren<TextMesh>())
		{
			if (tText.text.Contains(" - Depth ")) return tText.text;
		}
		return null;
	}

	[Fact]
	public void AnEndlessStretchsEndClearsTheHudLevelLineUntilTheNextStretchIsQueued()
	{
		WMScreenManager tManager = _screens();
		tManager.addScreen(SCREEN.GAMEPLAY, typeof(ScreenGameplay));
		// The HUD reads the input bindings, which exist once input is enabled (Main.OnEnable).
		SolterexCloud.instance.input.enable();
		DataGame tGame = ConstantsPlayer.instance.gameData;
		tGame.buildWorldPlaylist(true);
		tGame.setFlag(FLAG.WORLD_PLAYLIST_INDEX, 0);
		tManager.openScreen(SCREEN.GAMEPLAY, false);
		Assert.StartsWith("World1 1 - Depth 1", _levelLine());

		// As World does when an endless stretch runs out: past the playlist's end, desecration
		// rises before the next stretch is queued.
		tGame.setFlag(FLAG.WORLD_PLAYLIST_INDEX, tGame.worldPlaylist.Count);
		tGame.desecration++;
		Assert.Null(_levelLine());
		tGame.buildWorldPlaylist(false);
		tGame.desecration++;
		Assert.StartsWith("World1 ", _levelLine());
		tManager.closeScreen(SCREEN.GAMEPLAY, false);
		tManager.update(0);
	}

	[Fact]
	public void TheEndGameScreenShowsTheFrameCopiedWhenABossDiedAndTakesItOver()
	{
		WMScreenManager tManager = _screens();
		tManager.addScreen(SCREEN.END_GAME, typeof(ScreenEndGame));
		RenderTexture tShot = RenderTexture.GetTemporary(1920, 1080);
		ConstantsApp.screenshot = tShot;

		tManager.openScreen(SCREEN.END_GAME, true);

		Assert.Null(ConstantsApp.screenshot);
		GameObject tImage = GameObject.Find("TextureCube(Clone)");
		Assert.Same(tShot, tImage.GetComponent<Renderer>().material.mainTexture);
		tManager.closeScreen(SCREEN.END_GAME, false);
		tManager.update(0);
	}

	[Fact]
	public void AnEarnedAchievementIsWrittenOnceAndReadBackOnTheNextStart()
	{
		string tPath = _newSlot();
		AchievementManager.instance.init();
		ConstantsPlayer.instance.gameData.setFlag(FLAG.WIN_NO_BOOK, 1);
		AchievementManager.instance.testAchievements();
		AchievementManager.instance.update(0);
		Assert.True(File.Exists(Path.Combine(tPath, "achievements.wmdata")));

		// A new start reads it back: meeting it again leaves nothing to write, a new one does.
		AchievementManager.instance.init();
		File.Delete(Path.Combine(tPath, "achievements.wmdata"));
		AchievementManager.instance.testAchievements();
		AchievementManager.instance.update(0);
		Assert.False(File.Exists(Path.Combine(tPath, "achievements.wmdata")));
		ConstantsPlayer.instance.gameData.setFlag(FLAG.WIN_NO_WEAPON, 1);
		AchievementManager.instance.testAchievements();
		AchievementManager.instance.update(0);
		Assert.True(File.Exists(Path.Combine(tPath, "achievements.wmdata")));
	}
}
