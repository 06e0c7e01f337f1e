using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Played through the host: a new game's intro, transition and velvet room, the
/// portal's transition with its dialogue; then play on World 1's first floor (move, dodge, the
/// character's ability, firing, fights); then the drop rule the pickups rest on.
/// </summary>
public class JobPlayTests
{
	/// <summary>Launch, Play, pick slot 1 (a new game).</summary>
	private static List<string> _toNewGame()
	{
		return new List<string> { "wait 600", "tap Return", "wait 60", "tap DownArrow", "wait 10", "tap Return" };
	}

	/// <summary>Holds pKey for pFrames, dumping every 50 frames; with pCast, Q as the walk starts.</summary>
	private static void _roam(List<string> pLines, string pKey, int pFrames, bool pCast)
	{
		pLines.Add("down " + pKey);
		if (pCast)
		{
			pLines.Add("tap Q");
		}
		for (int i = 0; i < pFrames / 50; i++)
		{
			pLines.AddRange(new[] { "wait 50", "dump" });
		}
		pLines.Add("up " + pKey);
	}

	/// <summary>The player's position in a dump.</summary>
	private static Vector2 _player(string pDump)
	{
		Match tMatch = Regex.Match(pDump, @"^  Player \((-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline);
		Assert.True(tMatch.Success, "no player in the dump");
		return new Vector2(float.Parse(tMatch.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(tMatch.Groups[2].Value, CultureInfo.InvariantCulture));
	}

	//===============================================================================================
	// Start a run
	//===============================================================================================

	[Fact]
	public void ANewGamePlaysTheIntroThenTheVelvetRoomWhosePortalShowsTheFirstDialogue()
	{
		List<string> tLines = _toNewGame();
		// The intro plays to its end by itself, then the transition builds the velvet room.
		tLines.AddRange(new[] { "wait 300", "dump", "wait 900", "dump", "wait 1080", "dump", "wait 120", "dump" });
		// Close the tutorial, walk up into the portal.
		tLines.AddRange(new[] { "wait 60", "tap Return", "wait 30", "down W", "wait 110", "up W", "wait 200", "dump" });
		string tOutput = HostRun.run(HostRun.newDataPath(), tLines.ToArray());
		string[] tDumps = tOutput.Split("== frame");

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(6, tDumps.Length);
		Assert.Contains("ScreenCutscene", tDumps[1]);
		Assert.Contains("text=\"Intro 1\"", tDumps[1]);
		Assert.Contains("text=\"Intro 3\"", tDumps[2]);
		Assert.DoesNotContain("ScreenCutscene", tDumps[3]);
		Assert.Contains("ScreenTransition", tDumps[3]);
		// The velvet room: its portal and character stones, and the HUD with full health, 50
		// magic and the Seeker's stone in the ability slot.
		Assert.Contains("ScreenGameplay", tDumps[4]);
		Assert.Contains("sprite=Sprites/sprite_portal_01", tDumps[4]);
		Assert.Contains("sprite=Sprites/sprite_item_aspectstone_scar", tDumps[4]);
		Assert.Equal(6, Regex.Matches(tDumps[4], "hud_health_pip_full").Count);
		Assert.Contains("text=\"50\"", tDumps[4]);
		Assert.Contains("COSMETIC_WOMAN (", tDumps[4]);
		// The portal's transition tells the first part of the story, with its speaker.
		Assert.Contains("ScreenTransition", tDumps[5]);
		Assert.Contains("text=\"Quest main 1.\"", tDumps[5]);
		Assert.Contains("sprite=Sprites/sprite_entities_player_professor_01", tDumps[5]);
	}

	//===============================================================================================
	// Play
	//===============================================================================================

	[Fact]
	public void OnWorldOneThePlayerMovesDodgesCastsFiresKillsAndIsAttacked()
	{
		List<string> tLines = _toNewGame();
		// Skip the intro (a key shows the prompt, F skips), close the tutorial, take the portal and
		// pass the transition.
		tLines.AddRange(new[] { "wait 60", "tap Return", "wait 30", "tap F", "wait 300", "tap Return", "wait 30",
			"down W", "wait 100", "up W", "wait 200", "tap Return", "wait 250", "dump" });
		// Q: the Seeker's ring of bullets. Then a dodge left (aim left and Space) without walking.
		tLines.AddRange(new[] { "tap Q", "wait 5", "dump", "down LeftArrow", "tap Space", "wait 20", "up LeftArrow", "dump" });
		// Walk the floor, casting on the first round; the player fires by himself at enemies in
		// range.
		for (int i = 0; i < 3; i++)
		{
			_roam(tLines, "W", 150, i == 0);
			_roam(tLines, "D", 250, i == 0);
			_roam(tLines, "W", 150, i == 0);
			_roam(tLines, "A", 400, i == 0);
			_roam(tLines, "S", 100, i == 0);
		}

		// Each run is a new random floor, where one walk may meet no fight (or lose it before a
		// kill): up to three floors are walked until a kill and an attack on the player are seen.
		bool tKilled = false;
		bool tAttacked = false;
		for (int tRun = 0; tRun < 3 && !(tKilled && tAttacked); tRun++)
		{
			string tOutput = HostRun.run(HostRun.newDataPath(), tLines.ToArray());
			string[] tDumps = tOutput.Split("== frame");

			Assert.DoesNotContain("Error", tOutput);
			Assert.Contains("text=\"World1 1 - Depth 1\\n\"", tDumps[1]);
			Assert.Contains("text=\"50\"", tDumps[1]);
			// The ability spends 4 magic and fires its 16 bullets.
			Assert.Contains("text=\"46\"", tDumps[2]);
			Assert.True(Regex.Matches(tDumps[2], "sprite=Bullets_bullet_black").Count >= 16);
			// The dodge carries the player 50 to the left.
			Vector2 tBefore = _player(tDumps[2]);
			Vector2 tAfter = _player(tDumps[3]);
			Assert.InRange(tBefore.x - tAfter.x, 40f, 60f);
			Assert.Equal(tBefore.y, tAfter.y);
			Assert.NotEqual(tAfter, _player(tDumps[4]));
			// Wherever the Seeker is in a dump, she shows her sprite: standing, walking, firing or dead.
			MatchCollection tImages = Regex.Matches(tOutput, @"\n  Player \([^)]*\)\n    Player\(Clone\) [^\n]*");
			Assert.True(tImages.Count >= 4);
			foreach (Match tImage in tImages)
			{
				Assert.Matches("sprite=Player_woman_(idle|attack|dead)", tImage.Value);
			}

			// Bullets kill enemies; enemies hurt the player or fire at him.
			string tPlay = string.Join("", tDumps, 4, tDumps.Length - 4);
			tKilled |= Regex.IsMatch(tPlay, "sprite=EnemyWorld1\\w*_dead");
			tAttacked |= tPlay.Contains("hud_health_pip_empty") || tPlay.Contains("sprite=Bullets_bullet_small");
		}
		Assert.True(tKilled, "no enemy killed");
		Assert.True(tAttacked, "no enemy attack");
	}

	[Fact]
	public void TheInventoryShowsWhatAnOrgansStatAddsAndHasEveryStringItNeeds()
	{
		// A saved run with a cyan eye (one point of damage percent, 10 a point) in the brain socket.
		string tPath = HostRun.saveTestRoomRun(pGame => pGame.addDropToInventory(ConstantsItems.instance.getItemDef(ITEM.ORGAN_BRAIN_CYAN_EYE), false, false));
		// Loading the run puts the eye back without counting or listing it a second time.
		ConstantsPlayer.instance.buildOrLoadGameState();
		Assert.Equal(1, ConstantsPlayer.instance.gameData.getFlag(FLAG.BRAIN_EQUIP_TOTAL));
		Assert.Single(ConstantsPlayer.instance.gameData.serializeableData().equippedItems);

		// Continue, open the inventory and click the brain socket (UI (-313, 53)).
		List<string> tLines = _toNewGame();
		tLines.AddRange(new[] { "wait 300", "tap Return", "wait 200", "tap C", "wait 40", "mouse 300 652", "wait 5", "click", "wait 60", "dump" });
		string tOutput = HostRun.run(tPath, tLines.ToArray());

		Assert.DoesNotContain("ERROR", tOutput);
		Assert.Contains("ScreenCharacter", tOutput);
		Assert.Contains("text=\"Stats\"", tOutput);
		Assert.Contains("text=\"Cyan eye\"", tOutput);
		Assert.Contains("text=\"+10% Dmg\"", tOutput);
	}

	//===============================================================================================
	// Rules
	//===============================================================================================

	/// <summary>Loads slot 2 of a new save folder in this process, as the game does.</summary>
	private static string _newGameState()
	{
		string tPath = HostRun.loadNewSlot("slot2");
		ConstantsPlayer.instance.buildOrLoadGameState();
		return tPath;
	}

	[Fact]
	public void DropTablesOnlyGiveItemsThatHaveADefinition()
	{
		string tPath = _newGameState();
		try
		{
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_DROP_SEED, 77);

			// Items with no definition have no slot to go to; the pools name many (all the weapons
			// and relics), and the tables skip them.
			int tItems = 0;
			foreach (DROP_TABLE tTable in new[] { DROP_TABLE.ONLY_WEAPONS, DROP_TABLE.ONLY_ITEM, DROP_TABLE.BASIC_BOSS })
			{
				for (int i = 0; i < 100; i++)
				{
					foreach (DropResult tDrop in ConstantsDrops.instance.getDropsFromTable(tTable, false, i, false))
					{
						if (tDrop.type != DROP_RESULT_TYPE.ITEM) continue;
						Assert.True(ConstantsItems.instance.hasItemDef((ITEM)tDrop.itemId), (ITEM)tDrop.itemId + " has no definition");
						Assert.NotEqual(CHARACTER_SLOT.NONE, ConstantsItems.instance.getItemDef((ITEM)tDrop.itemId).slot());
						tItems++;
					}
				}
			}
			Assert.True(tItems > 50);
		}
		finally
		{
			Directory.Delete(tPath, true);
		}
	}

	[Fact]
	public void TheWorldFourBossFloorBringsThePrinceOnlyWithTheQueen()
	{
		string tPath = _newGameState();
		try
		{
			// The prince takes half his damage over to the queen, who spawns him beside her; a
			// prince drawn alone would have no twin to hit.
			ConstantsLevel.instance.getWorldDef(WORLD_DEF.WORLD4_BOSS).populateEnemyWeights();
			HashSet<ENEMY_TYPE> tBosses = new HashSet<ENEMY_TYPE>();
			for (int i = 0; i < 200; i++)
			{
				tBosses.Add(SolterexCloud.instance.random.getWeight<ENEMY_TYPE>("ent_boss"));
			}
			Assert.Equal(new HashSet<ENEMY_TYPE> { ENEMY_TYPE.ENEMY_W4_BOSS_MINOTAUR, ENEMY_TYPE.ENEMY_W4_BOSS_QUEEN }, tBosses);
		}
		finally
		{
			Directory.Delete(tPath, true);
		}
	}
}
