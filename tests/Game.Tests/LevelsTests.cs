using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The levels part: stamp files read into stamps, weighted draws from a world's tables, the
/// bestiary entries, and levels built from a seed for every world a run reaches.
/// </summary>
[Collection("Save data")]
public class LevelsTests
{
	/// <summary>
	/// A 19x19 stamp for the test room (WORLDKM), with one roof cell, a three-cell setpiece and a
	/// trigger, and a second stamp of the wrong size.
	/// </summary>
	private static string _testStampText()
	{
		StringBuilder text = new StringBuilder();
		text.Append("world WORLDKM\n");
		text.Append("stamp levels_test_stamp SET\nsubid levels_test\ntrigger levels_test_trigger 4 7\nsetpiece 1 10 5\nrows\n");
		for (int y = 0; y < 19; y++) {
			string[] row = new string[19];
			for (int x = 0; x < 19; x++) row[x] = "0";
			if (y == 2) row[3] = "1";
			if (y == 6) { row[5] = "p01s"; row[6] = "p01s"; }
			if (y == 7) row[5] = "p01s";
			text.Append(string.Join(" ", row)).Append('\n');
		}
		text.Append("end\n");
		text.Append("stamp levels_test_small SET\nrows\n0 0\n0 0\nend\n");
		return text.ToString();
	}

	[Fact]
	public void StampFileCellsTriggersAndSetpiecesLandWhereTheFileSays()
	{
		// The small stamp does not fit the test room's 19x19 stamps and is left out.
		Assert.Equal(1, ConstantsLevel.instance.parseStamps(_testStampText()));
		Assert.Null(ConstantsLevel.instance.getStamp(WORLD_DEF.WORLDKM, "levels_test_small"));

		StampDef stamp = ConstantsLevel.instance.getStamp(WORLD_DEF.WORLDKM, "levels_test_stamp");
		Assert.Equal(STAMP_TYPE.SET, stamp.type);
		Assert.Equal("levels_test", stamp.subId);
		// Rows are y and columns x.
		Assert.Equal("1", stamp.getStringAt(3, 2));
		Assert.Equal("0", stamp.getStringAt(2, 3));
		Assert.True(stamp.getTriggerList("levels_test_trigger")[0].equals(4, 7));

		// The setpiece's cells make one chunk from (5,6); column 5 sorts at its lowest row, 7.
		Assert.Single(stamp.setdefs);
		SetpieceDef setdef = stamp.setdefs[0];
		Assert.Equal(3, setdef.chunk.array.Count);
		Assert.True(setdef.chunk.origin().equals(5, 6));
		Assert.Equal(7, setdef.zsort[5]);
		Assert.Equal(6, setdef.zsort[6]);
		Assert.True(stamp.setpiece[1].equals(10, 5));
	}

	[Fact]
	public void WeightDrawNeverPicksAZeroWeightEntry()
	{
		WeightMatrix matrix = new WeightMatrix(0, 100, 1, 0, 2, 50, 7);
		Assert.Equal(3, matrix.weights.Count);
		Assert.Equal(50, matrix.weights[2]);

		WMRandom random = new WMRandom();
		random.setSeed("levels_test", 99);
		random.startWeight("levels_test_pool");
		foreach (int key in matrix.weights.Keys) {
			random.addWeight(key, matrix.weights[key], "levels_test_pool");
		}

		int[] counts = new int[3];
		for (int i = 0; i < 300; i++) {
			counts[random.getWeight<int>("levels_test_pool", "levels_test")]++;
		}
		Assert.Equal(0, counts[1]);
		// 100 against 50: entry 0 comes up about twice as often as entry 2.
		Assert.InRange(counts[0], 160, 240);
		Assert.Equal(300, counts[0] + counts[2]);
	}

	[Fact]
	public void BestiaryCountsEveryShownEnemyAndKeepsEliteFlags()
	{
		Dictionary<ENEMY_TYPE, BestiaryData> bestiary = ConstantsGameplay.instance.bestiary;
		int shown = 0;
		foreach (BestiaryData data in bestiary.Values) {
			if (!data.hidden) shown++;
		}
		Assert.True(shown >= 40, "only " + shown + " bestiary entries are shown");

		// A common enemy can be an elite; a boss cannot; both are shown.
		Assert.True(bestiary[ENEMY_TYPE.ENEMY_W1_SKELETON].canBeElite);
		Assert.False(bestiary[ENEMY_TYPE.ENEMY_W1_SKELETON].hidden);
		Assert.False(bestiary[ENEMY_TYPE.ENEMY_W1_BOSS_LICH].canBeElite);
		Assert.Equal(ANIM.Bestiary_w1_boss_lich, bestiary[ENEMY_TYPE.ENEMY_W1_BOSS_LICH].anim);
	}

	[Fact]
	public void LevelBuiltFromASeedHasAnExitAndStartsOnOpenFloor()
	{
		string folder = Path.Combine(Path.GetTempPath(), "levels-tests-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = folder;
		try
		{
			ConstantsApp.prefs = new DataPrefs(null);
			ConstantsApp.prefs.defaultSlot = "slot4";
			ConstantsPlayer.instance.loadAllSavesFromDisk(() => { });
			bool isNew;
			ConstantsPlayer.instance.loadSlot(out isNew);
			ConstantsPlayer.instance.buildOrLoadGameState();
			ConstantsLevel.instance.parseStampFiles();

			WORLD_DEF[] worlds = {
				WORLD_DEF.VELVET_ROOM, WORLD_DEF.WORLD1, WORLD_DEF.WORLD2, WORLD_DEF.WORLD3, WORLD_DEF.WORLD4,
				WORLD_DEF.WORLD5, WORLD_DEF.WORLD6, WORLD_DEF.WORLD7, WORLD_DEF.BRANCH_DUNGEON_1,
				WORLD_DEF.WORLD1_BOSS, WORLD_DEF.WORLD2_BOSS, WORLD_DEF.WORLD3_BOSS, WORLD_DEF.WORLD4_BOSS,
				WORLD_DEF.WORLD5_BOSS, WORLD_DEF.WORLD6_BOSS, WORLD_DEF.WORLD7_BOSS, WORLD_DEF.WORLD6_BOSS_INSANITY
			};
			foreach (WORLD_DEF world in worlds) {
				ProceduralGenerator generator = new ProceduralGenerator(world);
				ProceduralMapData data = generator.createTileData(4321);
				generator.dispose();

				WorldDefinition def = data.def;
				Assert.Equal(world, def.world());
				Assert.True(data.trigger.ContainsKey("player_start"), world + " has no start");
				Assert.True(data.trigger.ContainsKey("player_exit"), world + " has no exit");

				// The start is floor (row 3 of the sheet) with no collision, reachable, and so is the exit.
				WMIntPoint start = data.trigger["player_start"][0].tilePos;
				Assert.Equal(3, def.get2DIndex(data.layer[MAP_LAYER.BACKGROUND].getTileIndex(start.x, start.y)).y);
				Assert.Equal(-1, data.layer[MAP_LAYER.COLLISION].getTileIndex(start.x, start.y));
				Assert.True(data.isSafeTile(start.x, start.y), world + " start is not safe");
				WMIntPoint exit = data.trigger["player_exit"][0].tilePos;
				Assert.True(data.isSafeTile(exit.x, exit.y), world + " exit is not reachable");

				// In a multi-stamp world the start stamp is in the bottom stamp row and the end stamp in
				// the top one, each with its trigger at the stamp's centre.
				if (data.heightInTiles > def.stampY) {
					Assert.Equal(data.heightInTiles - def.stampY + def.stampY / 2, start.y);
					Assert.Equal(def.stampX / 2, start.x % def.stampX);
					Assert.Equal(def.stampY / 2, exit.y);
				}
			}
		}
		finally
		{
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}
	}
}
