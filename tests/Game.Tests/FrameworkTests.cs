/*
 * Tests WMEventDispatcher, WMTweener and WMLocalization, each on a fresh instance. The dispatcher
 * test removes listeners during and after a send. The tween tests step time by hand with update
 * and read the property that is tweened by name. The localization test looks ids up after parsing
 * the data.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The framework: the event dispatcher, tweens and localization lookups.
/// </summary>
public class FrameworkTests
{
	/// <summary>
	/// Tweens name the field to change as "value", so the target gives a public property with a
	/// setter.
	/// </summary>
	public class TweenTarget
	{
		public float value { get; set; }
	}

	//===============================================================================================
	// Dispatcher
	//===============================================================================================

	[Fact]
	public void ListenersRunInAddOrderAndOneRemovedDuringASendIsSkipped()
	{
		WMEventDispatcher tDispatcher = new WMEventDispatcher();
		List<string> tLog = new List<string>();
		WMEventDispatcher.EventDelegate tSecond = e => tLog.Add("second");
		WMEventDispatcher.EventDelegate tFirst = e =>
		{
			tLog.Add("first:" + e.data.getInt("n"));
			// tFirst removes tSecond mid-send, so tSecond never runs.
			tDispatcher.removeEventListener(EVENT.CLICK, tSecond);
		};
		tDispatcher.addEventListener(EVENT.CLICK, tFirst);
		tDispatcher.addEventListener(EVENT.CLICK, tSecond);
		tDispatcher.addEventListener(EVENT.DOWN, e => tLog.Add("down"));

		// Only CLICK is sent, so the DOWN listener never logs. After tFirst is removed, the second
		// send finds no CLICK listener.
		tDispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.CLICK, "n", 7));
		tDispatcher.removeEventListener(EVENT.CLICK, tFirst);
		tDispatcher.dispatchEvent(new WMEvent(EVENT.CLICK));

		Assert.Equal(new[] { "first:7" }, tLog);
	}

	//===============================================================================================
	// Tweens
	//===============================================================================================

	[Fact]
	public void ATweenAdvancesWithUpdateReachesItsEndAndCompletesOnce()
	{
		WMTweener tTweener = new WMTweener();
		TweenTarget tTarget = new TweenTarget();
		int tCompletes = 0;
		// Linear, 0 to 10 over 1 s.
		tTweener.tween(tTarget, 1f, new Dictionary<string, float> { { "value", 10f } }, true, EASE.LINEAR).onComplete(() => tCompletes++);

		tTweener.update(0.5f);
		// Half of 1 s gives 5, checked to 3 decimals.
		Assert.Equal(5f, tTarget.value, 3);
		Assert.Equal(0, tCompletes);

		tTweener.update(0.5f);
		// This update comes after the end; the value must stay at 10 and onComplete must not fire
		// again.
		tTweener.update(0.5f);
		Assert.Equal(10f, tTarget.value);
		Assert.Equal(1, tCompletes);
	}

	[Fact]
	public void AChainedTweenWaitsForTheOneBeforeAndOverwriteDropsTheChain()
	{
		WMTweener tTweener = new WMTweener();
		TweenTarget tTarget = new TweenTarget();
		bool tChainDone = false;
		tTweener.tween(tTarget, 1f, new Dictionary<string, float> { { "value", 10f } }, true, EASE.LINEAR);
		tTweener.tween(tTarget, 1f, new Dictionary<string, float> { { "value", 0f } }, false, EASE.LINEAR).onComplete(() => tChainDone = true);

		// The second tween was passed false and waits; after 1 s the first is done at 10.
		tTweener.update(1f);
		Assert.Equal(10f, tTarget.value);
		tTweener.update(0.5f);
		// The chained tween is now halfway from 10 to 0.
		Assert.Equal(5f, tTarget.value, 3);

		// Passed true from 5, this tween drops the pending chain, so tChainDone stays false though
		// 2 s pass.
		tTweener.tween(tTarget, 1f, new Dictionary<string, float> { { "value", 20f } }, true, EASE.LINEAR);
		tTweener.update(1f);
		tTweener.update(1f);
		Assert.Equal(20f, tTarget.value);
		Assert.False(tChainDone);
	}

	//===============================================================================================
	// Localization
	//===============================================================================================

	[Fact]
	public void LocalizationFindsAnIdFromTheDataAndAMissingIdReadsEmpty()
	{
		WMLocalization tLocalization = new WMLocalization();
		// The lookups below read the data this parse loads.
		tLocalization.parseLocalization();

		Assert.Equal("{0}%", tLocalization.getLocalizationString("options_percent"));
		Assert.Equal(FONT.BasicWhiteFontAsset, tLocalization.getLocalizationFont("options_percent"));
		Assert.False(tLocalization.hasLocalizationData("no_such_id"));
		// A missing id reads as an empty string, not null.
		Assert.Equal(string.Empty, tLocalization.getLocalizationString("no_such_id"));
	}
}
