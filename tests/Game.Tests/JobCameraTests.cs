using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Played through the host: the world camera's start zoom, follow and shake, and the
/// render targets following the window size; then the zoom and overlay rules the job rests on.
/// </summary>
public class JobCameraTests
{
	/// <summary>Launch, Play, pick slot 1, skip the intro: the velvet room loads.</summary>
	private static readonly string[] _NEW_GAME = { "wait 600", "tap Return", "wait 120", "tap DownArrow", "wait 10", "tap Return", "wait 120", "tap F", "wait 30", "tap F" };

	/// <summary>A dump's line for pName at the top of its tree: position, and size and target for a camera.</summary>
	private static Match _line(string pDump, string pName)
	{
		Match tMatch = Regex.Match(pDump, "^  " + Regex.Escape(pName) + @" \((-?[\d.]+), (-?[\d.]+)\)(?: size=([\d.]+))?(?: target=(\w+))?$", RegexOptions.Multiline);
		Assert.True(tMatch.Success, pName + " is not in the dump");
		return tMatch;
	}

	private static float _value(Match pLine, int pGroup)
	{
		return float.Parse(pLine.Groups[pGroup].Value, CultureInfo.InvariantCulture);
	}

	private static string[] _dumps(string pOutput)
	{
		string[] tParts = pOutput.Split("== frame");
		return tParts[1..];
	}

	[Fact]
	public void WorldCameraZoomsInAtTheStartThenFollowsThePlayer()
	{
		List<string> tLines = new List<string>(_NEW_GAME);
		// The room takes about 150 frames to load.
		tLines.Add("wait 120");
		for (int i = 0; i < 12; i++)
		{
			tLines.AddRange(new[] { "wait 6", "dump" });
		}
		// The tutorial opens by itself and closes; the player walks up.
		tLines.AddRange(new[] { "wait 120", "tap Return", "wait 30", "dump", "down W", "wait 40", "up W", "wait 30", "dump" });
		string tOutput = HostRun.run(HostRun.newDataPath(), tLines.ToArray());
		string[] tDumps = _dumps(tOutput);

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(14, tDumps.Length);
		// In play the view starts at half size and eases out to the full 128 without stepping back.
		List<float> tSizes = new List<float>();
		for (int i = 0; i < 13; i++)
		{
			if (tDumps[i].Contains("ScreenGameplay ("))
			{
				tSizes.Add(_value(_line(tDumps[i], "MainCamera"), 3));
			}
		}
		Assert.Equal(64f, tSizes[0]);
		Assert.Contains(tSizes, pSize => pSize > 64f && pSize < 128f);
		Assert.Equal(128f, tSizes[tSizes.Count - 1]);
		for (int i = 1; i < tSizes.Count; i++)
		{
			Assert.True(tSizes[i] >= tSizes[i - 1], "the zoom stepped back");
		}

		// The camera keeps the player 16 below its centre, and moves with them.
		Match tCamera = _line(tDumps[12], "MainCamera");
		Match tPlayer = _line(tDumps[12], "Player");
		Assert.Equal(_value(tPlayer, 2) + 16, _value(tCamera, 2));
		Match tCameraAfter = _line(tDumps[13], "MainCamera");
		Match tPlayerAfter = _line(tDumps[13], "Player");
		Assert.True(_value(tPlayerAfter, 2) > _value(tPlayer, 2) + 40, "the player did not walk up");
		Assert.Equal(_value(tPlayerAfter, 2) + 16, _value(tCameraAfter, 2));

		// The game's cameras draw into the 1024-high game image, the mask cameras into the mask.
		Assert.Equal("1821x1024", tCameraAfter.Groups[4].Value);
		Assert.Equal("1821x1024", _line(tDumps[13], "BgCamera").Groups[4].Value);
		Assert.Equal("256x256", _line(tDumps[13], "MaskWorldCamera").Groups[4].Value);
	}

	[Fact]
	public void AbilityShakesTheCameraAndItSettlesBack()
	{
		List<string> tLines = new List<string>(_NEW_GAME);
		// Close the tutorial, walk up into the portal, and pass the transition's prompts.
		tLines.AddRange(new[] { "wait 600", "tap Return", "wait 30", "down W", "wait 140", "up W",
			"wait 240", "tap Return", "wait 120", "tap Return", "wait 120", "tap Return", "wait 120", "dump", "tap Q" });
		for (int i = 0; i < 8; i++)
		{
			tLines.AddRange(new[] { "wait 3", "dump" });
		}
		tLines.AddRange(new[] { "wait 60", "dump" });
		string tOutput = HostRun.run(HostRun.newDataPath(), tLines.ToArray());
		string[] tDumps = _dumps(tOutput);

		Assert.DoesNotContain("Error", tOutput);
		Assert.Equal(10, tDumps.Length);
		Assert.Contains("ScreenGameplay (", tDumps[0]);
		Assert.Contains("EnemyWorld1", tDumps[0]);
		Match tRest = _line(tDumps[0], "MainCamera");
		Match tPlayer = _line(tDumps[0], "Player");

		// The Seeker's ring (Q) costs magic and shakes the view up and down.
		Assert.Contains("text=\"46\"", tDumps[1]);
		float tMaxSwing = 0;
		for (int i = 1; i < 9; i++)
		{
			tMaxSwing = Mathf.Max(tMaxSwing, Mathf.Abs(_value(_line(tDumps[i], "MainCamera"), 2) - _value(tRest, 2)));
		}
		Assert.True(tMaxSwing >= 4, "the camera did not shake");

		// Once the shake is over the camera is back where it was, over the player who stood still.
		Assert.Equal(tPlayer.Value, _line(tDumps[9], "Player").Value);
		Assert.Equal(tRest.Value, _line(tDumps[9], "MainCamera").Value);
	}

	[Fact]
	public void RenderTargetsFollowTheWindowSize()
	{
		// Graphics from the splash; the other aspect's only size, 1366x768.
		string tOutput = HostRun.run(HostRun.newDataPath(), "wait 600", "tap DownArrow", "wait 5", "tap DownArrow", "wait 5", "tap Return", "wait 40",
			"dump", "tap LeftArrow", "wait 5", "tap LeftArrow", "wait 5", "tap DownArrow", "wait 5", "tap Return", "wait 5", "tap RightArrow", "wait 5", "tap Return", "wait 5", "dump");
		string[] tDumps = _dumps(tOutput);

		Assert.Equal(2, tDumps.Length);
		Assert.Contains("ScreenOptionsGraphics", tDumps[0]);
		Assert.Equal("1821x1024", _line(tDumps[0], "MainCamera").Groups[4].Value);
		// 1366/768 is a touch wider than 16:9, so the 1024-high game image gains a column.
		Assert.Contains("text=\"1366 x 768 (", tDumps[1]);
		foreach (string tCamera in new[] { "BgCamera", "MainCamera", "UI Camera" })
		{
			Assert.Equal("1822x1024", _line(tDumps[1], tCamera).Groups[4].Value);
		}
		Assert.Equal("256x256", _line(tDumps[1], "MaskStaticCamera").Groups[4].Value);
	}

	//===============================================================================================
	// Rules
	//===============================================================================================

	[Fact]
	public void ZoomPotionHoldsItsZoomUntilTheBuffEndsAndALevelBringsItsTint()
	{
		// A see-less potion's zoom eases in and holds for as long as the buff, not just its ease.
		List<ZoomData> tStack = new List<ZoomData>();
		ConstantsEvent.instance.setZoomStackDelegate((pZoom, pRate, pLifetime, pOverride) =>
		{
			ZoomData tData = new ZoomData(pZoom, pLifetime, pRate, pOverride);
			tStack.Add(tData);
			return tData;
		});
		try
		{
			BuffZoomIn tBuff = new BuffZoomIn(new WMTweener(), -1);
			tBuff.doActivate();
			Assert.Single(tStack);
			Assert.Equal(0.5f, tStack[0].zoom);
			Assert.Equal(1.25f, tStack[0].rate);
			for (int i = 0; i < 14; i++)
			{
				tBuff.update(1);
				tStack[0].update(1);
			}
			Assert.False(tStack[0].doDelete);
			tBuff.update(1.5f);
			Assert.True(tBuff.doDelete);
			Assert.True(tStack[0].doDelete);
		}
		finally
		{
			ConstantsEvent.instance.setZoomStackDelegate(null);
		}

		// Each level built lays its world's tint over the world overlay, in place of the last one.
		Application.persistentDataPath = HostRun.newDataPath();
		ConstantsApp.prefs = new DataPrefs(null);
		ConstantsApp.prefs.defaultSlot = "slot1";
		ConstantsPlayer.instance.loadAllSavesFromDisk(() => { });
		bool tIsNew;
		ConstantsPlayer.instance.loadSlot(out tIsNew);
		ConstantsPlayer.instance.buildOrLoadGameState();
		ConstantsLevel.instance.parseStampFiles();
		OverlayManager.instance.startZone("world_zone");
		try
		{
			ProceduralGenerator tGenerator = new ProceduralGenerator(WORLD_DEF.WORLD1);
			tGenerator.createTileData(1234);
			OverlayParams tFirst = OverlayManager.instance.findParam("level_tint", "world_zone");
			Assert.NotNull(tFirst);
			Assert.Equal(TINT_TYPE.SACRED_CYCLE, tFirst.maskWorldTintType);
			tGenerator.createTileData(5678);
			tGenerator.dispose();
			OverlayManager.instance.update(0);
			OverlayParams tNext = OverlayManager.instance.findParam("level_tint", "world_zone");
			Assert.NotNull(tNext);
			Assert.NotSame(tFirst, tNext);
		}
		finally
		{
			OverlayManager.instance.releaseZone("world_zone");
		}
	}
}
