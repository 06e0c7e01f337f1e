using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The gameplay glue: drop-table draws, the routing of ConstantsEvent calls to the World's
/// delegates and events, enemy batches and the bullet colours.
/// </summary>
public class GameplayTests
{
	[Fact]
	public void DropTableDrawIsRepeatableAndFollowsTheWeights()
	{
		string folder = Path.Combine(Path.GetTempPath(), "gameplay-tests-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = folder;
		try
		{
			ConstantsApp.prefs = new DataPrefs(null);
			ConstantsApp.prefs.defaultSlot = "slot3";
			ConstantsPlayer.instance.loadAllSavesFromDisk(() => { });
			bool isNew;
			ConstantsPlayer.instance.loadSlot(out isNew);
			ConstantsPlayer.instance.buildOrLoadGameState();
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_DROP_SEED, 1234);

			// 21 entries at chance 1 always drop; the 9 at 0.5 drop now and then.
			List<DropResult> gold = ConstantsDrops.instance.getDropsFromTable(DROP_TABLE.LOTS_OF_GOLD, false, 7, false);
			Assert.InRange(gold.Count, 21, 30);
			Assert.All(gold, d => Assert.Equal(DROP_RESULT_TYPE.GOLD, d.type));

			// The same entity on the same floor drops the same.
			List<DropResult> again = ConstantsDrops.instance.getDropsFromTable(DROP_TABLE.LOTS_OF_GOLD, false, 7, false);
			Assert.Equal(gold.Count, again.Count);

			// A single sure potion entry gives one real potion.
			List<DropResult> potion = ConstantsDrops.instance.getDropsFromTable(DROP_TABLE.ONLY_POTION, false, 1, false);
			Assert.Single(potion);
			Assert.Equal(DROP_RESULT_TYPE.POTION, potion[0].type);
			Assert.InRange(potion[0].itemId, (int)POTION_TYPE.SMALL_HEAL, (int)POTION_TYPE.HALLUCINATE);

			// A table with no class drops nothing.
			Assert.Empty(ConstantsDrops.instance.getDropsFromTable(DROP_TABLE.NONE, false, 1, false));
		}
		finally
		{
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void ParticleAndDropCallsReachTheWorldDelegatesInTheirOrder()
	{
		float[] particle = null;
		Color tint = new Color(0, 0, 0);
		object[] drop = null;
		ConstantsEvent.instance.setSpawnParticleDelegate(
			(WMPoint pSource, PARTICLE_TYPE pType, float pAngle, float pX, float pY, int pNum, float pOffX, float pOffY, Color pColor, float pZ) => {
				particle = new float[] { pAngle, pX, pY, pNum, pOffX, pOffY, pZ };
				tint = pColor;
				return null;
			},
			(DROP_TABLE pTable, int pIndex, bool pTrace, float pX, float pY) => {
				drop = new object[] { pTable, pIndex, pTrace, pX, pY };
				return new List<DropResult>();
			});
		try
		{
			ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.GIB_MEAT, 90f, 10, 100f, 200f, 1f, 2f, -45f);
			Assert.Equal(new float[] { 90f, 100f, 200f, 10f, 1f, 2f, -45f }, particle);
			// Without a colour the particle gets the neutral mid-grey.
			Assert.Equal(0.5f, tint.r);

			// The layer form spawns one particle.
			ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.BLOOD_FLY, 0f, LAYER.PLAYER_HUD_ABOVE, 0f, 0f, 0f, 6f);
			Assert.Equal(1f, particle[3]);

			ConstantsEvent.instance.spawnDrop(30f, 40f, DROP_TABLE.BASIC_CHEST, 5, true);
			Assert.Equal(new object[] { DROP_TABLE.BASIC_CHEST, 5, true, 30f, 40f }, drop);
		}
		finally
		{
			ConstantsEvent.instance.setSpawnParticleDelegate(null, null);
		}

		// With no World listening the calls do nothing.
		Assert.Null(ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.GIB_MEAT));
		Assert.Null(ConstantsEvent.instance.spawnDrop(0f, 0f, DROP_TABLE.BASIC_CHEST, 1));
	}

	[Fact]
	public void BossAndShakeEventsCarryTheKeysTheWorldReads()
	{
		WMEvent boss = null;
		WMEvent shake = null;
		WMEventDispatcher.EventDelegate onBoss = (WMEvent pEvent) => { boss = pEvent; };
		WMEventDispatcher.EventDelegate onShake = (WMEvent pEvent) => { shake = pEvent; };
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.REGISTER_BOSS, onBoss);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.SHAKE_SCREEN, onShake);
		try
		{
			ConstantsEvent.instance.registerBoss(null, true);
			Assert.True(boss.data.getBool("health"));
			// No offset means the World's default camera offset.
			Assert.Equal(-1f, boss.data.getFloat("offset"));

			ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
			Assert.Equal(90f, shake.data.getFloat("angle"));
			Assert.Equal(2f, shake.data.getFloat("time"));
			Assert.Equal(10f, shake.data.getFloat("amp"));
			Assert.Equal(50f, shake.data.getFloat("rate"));
			Assert.True(shake.data.getBool("over"));
		}
		finally
		{
			SolterexCloud.instance.dispatcher.removeEventListener(EVENT.REGISTER_BOSS, onBoss);
			SolterexCloud.instance.dispatcher.removeEventListener(EVENT.SHAKE_SCREEN, onShake);
		}
	}

	[Fact]
	public void EnemyBatchClosesWhenItsLastMemberLeaves()
	{
		List<string> closed = new List<string>();
		WMEventDispatcher.EventDelegate onClose = (WMEvent pEvent) => { closed.Add(pEvent.data.getString("id")); };
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.BATCH_CLOSE, onClose);
		try
		{
			ConstantsGameplay.instance.modifyEnemyBatch("gameplay-test");
			ConstantsGameplay.instance.modifyEnemyBatch("gameplay-test");
			ConstantsGameplay.instance.modifyEnemyBatch("gameplay-test", -1);
			Assert.Equal(1, ConstantsGameplay.instance.getEnemyBatchCount("gameplay-test"));
			Assert.Empty(closed);

			ConstantsGameplay.instance.modifyEnemyBatch("gameplay-test", -1);
			Assert.Equal(new[] { "gameplay-test" }, closed);
			Assert.Equal(0, ConstantsGameplay.instance.getEnemyBatchCount("gameplay-test"));
		}
		finally
		{
			SolterexCloud.instance.dispatcher.removeEventListener(EVENT.BATCH_CLOSE, onClose);
		}
	}

	[Fact]
	public void BulletColourFollowsWhatTheBulletTargets()
	{
		Assert.IsType<BulletPropEnemyGreenShort>(ConstantsBullet.enemyGreenShort);

		// With no player in the world, shots at enemies take the player's default pink.
		string hex;
		Color mine = ConstantsBullet.getBulletColor(TARGET_TYPE.ENEMY, out hex);
		Assert.Equal("FF3399", hex);
		Assert.Equal(0.2f, mine.g, 3);

		// Shots at the player keep their sprites' colours.
		Color theirs = ConstantsBullet.getBulletColor(TARGET_TYPE.PLAYER, out hex);
		Assert.Equal("FFFFFF", hex);
	}
}
