using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Played through the host: the velvet room's character stones and info screens,
/// and its collection books (tutorial, unlocks, bestiary, items) and the desecration hint.
/// </summary>
public class JobCollectionTests
{
	/// <summary>Launch, Play, pick slot 1; a new game skips its intro cutscene.</summary>
	private static List<string> _toVelvetRoom(bool pNewGame)
	{
		List<string> tLines = new List<string> { "wait 600", "tap Return", "wait 120", "tap DownArrow", "wait 10", "tap Return", "wait 120" };
		if (pNewGame)
		{
			tLines.AddRange(new[] { "tap F", "wait 30", "tap F" });
		}
		tLines.Add("wait 600");
		return tLines;
	}

	/// <summary>From the start tile, up to the books along the top wall, pFrames sideways.</summary>
	private static void _walkToBook(List<string> pLines, string pKey, int pFrames)
	{
		HostRun.walk(pLines, "W", 91);
		HostRun.walk(pLines, pKey, pFrames);
		HostRun.walk(pLines, "W", 30);
	}

	[Fact]
	public void CharacterSelectKeepsLockedCharactersAndShowsCharacterInfo()
	{
		// A new save whose Seeker has won one of three runs at desecration 0.
		string tPath = HostRun.loadNewSlot("slot1");
		for (int i = 0; i < 3; i++)
		{
			ConstantsPlayer.instance.slotData.modifyPlayerEndGameStats(i == 0, 0, PLAYER_TYPE.SEEKER, 60, 0, false, 1);
		}
		ConstantsPlayer.instance.saveSlot();
		File.Delete(Path.Combine(tPath, "prefs.wmdata"));

		List<string> tLines = _toVelvetRoom(true);
		tLines.AddRange(new[] { "tap Return", "wait 30" });
		// To the Scar's stone (locked on a new save), and interact.
		HostRun.walk(tLines, "W", 45);
		HostRun.walk(tLines, "A", 30);
		tLines.AddRange(new[] { "tap F", "wait 10", "dump" });
		// Back down and over to the character book; move to the Seeker and open its info.
		HostRun.walk(tLines, "S", 45);
		HostRun.walk(tLines, "D", 30);
		_walkToBook(tLines, "D", 91);
		tLines.AddRange(new[] { "tap F", "wait 60", "tap RightArrow", "wait 5", "tap RightArrow", "wait 5", "tap Return", "wait 60", "dump" });
		string[] tDumps = HostRun.run(tPath, tLines.ToArray()).Split("== frame");

		// The new save's default, the Seeker, is worn (the HUD shows the cosmetic); the Scar's
		// stone says locked and interacting with it changes nothing.
		Assert.Equal(3, tDumps.Length);
		Assert.Contains("text=\"Locked\"", tDumps[1]);
		Assert.Contains("COSMETIC_WOMAN (", tDumps[1]);
		Assert.DoesNotContain("COSMETIC_SCAR (", tDumps[1]);

		// The character select lists the Seeker and locks the others; its info screen opens.
		Assert.Contains("ScreenSelectCharInfo", tDumps[2]);
		Assert.Contains("text=\"Seeker\"", tDumps[2]);
		Assert.Contains("ScreenCharInfo", tDumps[2]);
		// Normal wins read wins over runs.
		Assert.Contains("\\n1/3\\n", tDumps[2]);
		Assert.DoesNotContain("text=\"Scar\"", tDumps[2]);
	}

	[Fact]
	public void CollectionBooksOpenAndCloseInTheVelvetRoom()
	{
		List<string> tLines = _toVelvetRoom(true);
		// The first visit opens the tutorial by itself.
		tLines.Add("dump");
		tLines.AddRange(new[] { "tap Return", "wait 30" });
		_walkToBook(tLines, "A", 30);
		tLines.AddRange(new[] { "tap F", "wait 60", "dump", "tap Escape", "wait 60" });
		// Along the row below the books, clear of the exit between them.
		HostRun.walk(tLines, "S", 30);
		HostRun.walk(tLines, "D", 61);
		HostRun.walk(tLines, "W", 30);
		tLines.AddRange(new[] { "tap F", "wait 60", "dump", "tap Escape", "wait 60" });
		HostRun.walk(tLines, "S", 30);
		HostRun.walk(tLines, "D", 30);
		HostRun.walk(tLines, "W", 30);
		tLines.AddRange(new[] { "tap F", "wait 60", "dump", "tap Escape", "wait 60", "dump" });
		string tOutput = HostRun.run(HostRun.newDataPath(), tLines.ToArray());
		string[] tDumps = tOutput.Split("== frame");

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(6, tDumps.Length);
		Assert.Contains("ScreenTutorial", tDumps[1]);
		Assert.Contains("text=\"How to play\"", tDumps[1]);
		// Nothing is unlocked yet: every entry is unknown, and the count says so.
		Assert.Contains("ScreenUnlocks", tDumps[2]);
		Assert.Contains("text=\"Unknown\"", tDumps[2]);
		Assert.Matches("text=\"0/[1-9][0-9]*\"", tDumps[2]);
		Assert.Contains("ScreenBestiary", tDumps[3]);
		Assert.Contains("ScreenItems", tDumps[4]);
		// A locked item shows no icon.
		Assert.DoesNotContain("Items(Clone) (80, 110) sprite=", tDumps[4]);
		Assert.DoesNotContain("ScreenItems", tDumps[5]);
		Assert.DoesNotContain("ScreenGameplayMenu", tDumps[5]);
		Assert.Contains("ScreenGameplay", tDumps[5]);
	}

	/// <summary>
	/// A slot that has lost once (the Scar unlocks), died (first death) and reached world 2 (hard
	/// mode): the desecration hint comes first; the Scar's stone can be worn; insanity can be chosen.
	/// </summary>
	[Fact]
	public void UnlockedSaveShowsDesecrationHintAndSwapsToAnUnlockedCharacter()
	{
		string tPath = HostRun.loadNewSlot("slot1");
		DataSlot tSlot = ConstantsPlayer.instance.slotData;
		tSlot.setProgress(SAVE_PROGRESS.LOSSES, 1);
		tSlot.setProgress(SAVE_PROGRESS.HAS_PLAYED, 1);
		tSlot.modifyWorldVisits(WORLD_DEF.WORLD2, 1);
		ConstantsPlayer.instance.saveSlot();
		File.Delete(Path.Combine(tPath, "prefs.wmdata"));

		List<string> tLines = _toVelvetRoom(false);
		tLines.AddRange(new[] { "dump", "tap Return", "wait 30" });
		HostRun.walk(tLines, "W", 45);
		HostRun.walk(tLines, "A", 30);
		tLines.AddRange(new[] { "tap F", "wait 10", "dump" });
		// Along the stones to the mode terminal in the far corner.
		HostRun.walk(tLines, "D", 152);
		HostRun.walk(tLines, "W", 68);
		tLines.AddRange(new[] { "tap F", "wait 60", "dump" });
		string[] tDumps = HostRun.run(tPath, tLines.ToArray()).Split("== frame");

		Assert.Equal(4, tDumps.Length);
		Assert.Contains("ScreenDesecrationHint", tDumps[1]);
		Assert.DoesNotContain("ScreenTutorial", tDumps[1]);
		Assert.DoesNotContain("ScreenDesecrationHint", tDumps[2]);
		Assert.Contains("text=\"Scar\"", tDumps[2]);
		Assert.Contains("COSMETIC_SCAR (", tDumps[2]);
		Assert.Matches(@"\n    Player\(Clone\) \([^)]*\) sprite=Player_scar_idle_", tDumps[2]);
		// After a first death the mode select offers insanity besides normal.
		Assert.Contains("ScreenSelectMode", tDumps[3]);
		Assert.Contains("text=\"Insanity\"", tDumps[3]);
	}
}
