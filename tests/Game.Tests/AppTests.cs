/*
 * Checks that ConstantsApp pauses nest, staying paused until every pause has its unpause, and that
 * an unpause while not paused is dropped rather than cancelling a later pause.
 */
using Xunit;

/// <summary>
/// The app part: nested pausing.
/// </summary>
public class AppTests
{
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
}
