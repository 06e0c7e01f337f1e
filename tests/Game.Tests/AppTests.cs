using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The app part: game-flow events, nested pausing and the save slot written to disk and read back.
/// </summary>
public class AppTests
{
	[Fact]
	public void FlowEventReachesListenerWithItsId()
	{
		int received = -1;
		WMEventDispatcher.EventDelegate listener = (WMEvent pEvent) => { received = pEvent.data.getInt("id"); };
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.FLOW, listener);

		ConstantsApp.dispatchFlowEvent(FLOW.OPEN_OPTIONS);
		Assert.Equal((int)FLOW.OPEN_OPTIONS, received);

		// A cutscene opens through the flow event and leaves its id and next flow for the screen.
		ConstantsApp.gotoCutscene(CUTSCENE_ID.CUTSCENE_INTRO, FLOW.SAVE_SELECT);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.FLOW, listener);
		Assert.Equal((int)FLOW.CUTSCENE_OPEN, received);
		Assert.Equal((int)CUTSCENE_ID.CUTSCENE_INTRO, SolterexCloud.instance.getInt(CLOUD.INT_CUTSCENE_ID));
		Assert.Equal((int)FLOW.SAVE_SELECT, SolterexCloud.instance.getInt(CLOUD.INT_CUTSCENE_NEXT_FLOW));
	}

	[Fact]
	public void PausesNestAndAStrayUnpauseIsIgnored()
	{
		Assert.False(ConstantsApp.isPaused);
		ConstantsApp.pause();
		ConstantsApp.pause();
		ConstantsApp.unpause();
		Assert.True(ConstantsApp.isPaused);
		ConstantsApp.unpause();
		Assert.False(ConstantsApp.isPaused);

		ConstantsApp.unpause();
		ConstantsApp.pause();
		Assert.True(ConstantsApp.isPaused);
		ConstantsApp.unpause();
		Assert.False(ConstantsApp.isPaused);
	}

	[Fact]
	public void SavedSlotReadsBackEqualAndEncrypted()
	{
		string folder = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = folder;
		try
		{
			ConstantsApp.prefs = new DataPrefs(null);
			ConstantsApp.prefs.defaultSlot = "slot2";
			ConstantsPlayer.instance.loadAllSavesFromDisk(() => { });

			bool isNew;
			ConstantsPlayer.instance.loadSlot(out isNew);
			Assert.True(isNew);
			DataSlot slot = ConstantsPlayer.instance.slotData;
			slot.setProgress(SAVE_PROGRESS.WINS, 3);
			slot.modifyEnemyKillCount(ENEMY_TYPE.ENEMY_W1_BOSS_LICH, 2, 1);
			slot.setItemIdentified(ITEM.ORGAN_GUTS_OPTIC_GUT, true);
			slot.modifyWorldVisits(WORLD_DEF.WORLD2, 4);
			slot.modifyPlayerEndGameStats(true, 1, PLAYER_TYPE.SCAR, 300f, 1200, false, 9);
			slot.totalPlayTime = 456.25f;
			ConstantsPlayer.instance.saveSlot();

			string file = File.ReadAllText(Path.Combine(folder, "slot2.wmdata"));
			Assert.DoesNotContain("SaveDataSlot", file);

			// A fresh read from disk, as on the next start.
			ConstantsPlayer.instance.loadAllSavesFromDisk(() => { });
			DataSlot loaded = ConstantsPlayer.instance.getNewSlotData("slot2", out isNew);
			Assert.False(isNew);
			Assert.Equal(3, loaded.getProgress(SAVE_PROGRESS.WINS));
			Assert.Equal(WMUtils.serialize(slot.serlializeableData(), false), WMUtils.serialize(loaded.serlializeableData(), false));

			ConstantsPlayer.instance.deleteSlot("slot2");
			ConstantsPlayer.instance.getNewSlotData("slot2", out isNew);
			Assert.True(isNew);
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}
}
