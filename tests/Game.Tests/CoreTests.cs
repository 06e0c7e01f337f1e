using Xunit;

/// <summary>
/// The first commit's own helpers that saves, levels and aiming rest on: unreadable save data,
/// seeded draws, and the angle rules.
/// </summary>
public class CoreTests
{
	[Fact]
	public void EncryptedSaveDataReadAsPlainOrCutShortReadsAsNoData()
	{
		SaveDataPrefs tPrefs = new SaveDataPrefs();
		tPrefs.defaultSlot = "slot3";
		string tSecret = WMUtils.serialize(tPrefs, true);

		Assert.Null(WMUtils.deserialize<SaveDataPrefs>(tSecret, false));
		Assert.Null(WMUtils.deserialize<SaveDataPrefs>(tSecret.Substring(0, tSecret.Length / 2), true));
	}

	[Fact]
	public void ASeededSessionRepeatsItsDrawsAndAZeroSeedStillMoves()
	{
		WMRandom tFirst = new WMRandom();
		WMRandom tSecond = new WMRandom();
		tFirst.setSeed("level", 1234);
		tSecond.setSeed("level", 1234);
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(tFirst.getRandomInt(0, 99, "level"), tSecond.getRandomInt(0, 99, "level"));
		}

		WMSeededRandom tZero = new WMSeededRandom();
		tZero.seed = 0;
		Assert.NotEqual(tZero.random(), tZero.random());
	}

	[Fact]
	public void AnglesWrapAndMapOntoFaces()
	{
		Assert.Equal(20f, WMMath.differenceBetweenAngles(350, 10));
		Assert.Equal(-20f, WMMath.differenceBetweenAngles(10, 350));
		Assert.Equal(330f, WMMath.normalizeAngle(-30));
		// Face 1 is centred on -90 degrees; with four faces 0 degrees is face 2.
		Assert.Equal(1, WMMath.angleToFaceMapping(-90, 4));
		Assert.Equal(2, WMMath.angleToFaceMapping(0, 4));
		Assert.Equal(3, WMMath.angleToFaceMapping(90, 4));
	}
}
