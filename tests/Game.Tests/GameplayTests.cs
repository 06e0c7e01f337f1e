using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The gameplay glue: drop-table draws, enemy batches and the bullet colours.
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

			// A single sure potion entry gives one potion, drawn by the potions' weights: those of
			// weight 0 never drop.
			HashSet<POTION_TYPE> potions = new HashSet<POTION_TYPE>();
			for (int i = 0; i < 300; i++)
			{
				List<DropResult> potion = ConstantsDrops.instance.getDropsFromTable(DROP_TABLE.ONLY_POTION, false, i, false);
				Assert.Single(potion);
				Assert.Equal(DROP_RESULT_TYPE.POTION, potion[0].type);
				potions.Add((POTION_TYPE)potion[0].itemId);
			}
			Assert.DoesNotContain(POTION_TYPE.NONE, potions);
			Assert.DoesNotContain(POTION_TYPE.HALLUCINATE, potions);
			Assert.DoesNotContain(POTION_TYPE.SPELL_DRAIN, potions);
			Assert.DoesNotContain(POTION_TYPE.SPELL_POWER, potions);
			Assert.Equal(11, potions.Count);

			// A table with no class drops nothing.
			Assert.Empty(ConstantsDrops.instance.getDropsFromTable(DROP_TABLE.NONE, false, 1, false));
		}
		finally
		{
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void ADroppedCoinPlaysTheGoldAnimationOfThePickupsSheet()
	{
		// As World's cache and _requestGold give a coin out.
		PickupGoldBase coin = new PickupGoldBase();
		coin.setTween(new WMTweener());
		coin.init(0, 0);
		Assert.Equal("Pickups_gold_big", coin.root.GetComponent<SpriteRenderer>().sprite.name);
	}

	/// <summary>An enemy that shows the statuses it carries.</summary>
	private class StatusProbe : EnemyBase
	{
		public StatusProbe() : base(0, 0) {}

		protected override float _getInitialHealth() { return 10; }

		public List<StatusBase> statuses { get { return _statusEffectInfos; } }
	}

	[Fact]
	public void AStatusOfATypeAnEnemyCarriesMergesIntoItAndKeepsTheStronger()
	{
		HostRun.loadNewSlot("slot1");
		ConstantsPlayer.instance.buildOrLoadGameState();
		StatusProbe tEnemy = new StatusProbe();
		tEnemy.takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, "status", new StatusBase(STATUS_TYPE.DOT_PLAGUE, 4, 2)));
		tEnemy.takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, "status", new StatusBase(STATUS_TYPE.DOT_FIRE, 4, 1)));
		// Plague again, weaker, while fire is the newer entry.
		tEnemy.takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, "status", new StatusBase(STATUS_TYPE.DOT_PLAGUE, 8, 1)));

		Assert.Equal(2, tEnemy.statuses.Count);
		Assert.Equal(2, tEnemy.statuses[0].magnitude);
		Assert.Equal(4, tEnemy.statuses[0].durationRemaining);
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
