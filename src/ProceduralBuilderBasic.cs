/// <summary>
/// Builder that picks the stamp grid size and the start and exit columns from the random stream
/// named "levelgen", within the bounds given to the constructor. Both of its passes stay empty.
/// </summary>
public class ProceduralBuilderBasic : ProceduralBuilderBase {
    private int _minX;
    private int _maxX;
    private int _minY;
    private int _maxY;

	public ProceduralBuilderBasic(int pMinX, int pMaxX, int pMinY, int pMaxY) : base() {
        _minX = pMinX;
        _maxX = pMaxX;
        _minY = pMinY;
        _maxY = pMaxY;
    }
    public override void calcCompleteMapSize() {
        _stampW = SolterexCloud.instance.random.getRandomInt(_minX, _maxX, "levelgen");
        _stampH = SolterexCloud.instance.random.getRandomInt(_minY, _maxY, "levelgen");
    }
    public override void calcPlayerStartAndExit() {
        // The upper bound comes from _stampW, so calcCompleteMapSize must run first; while _stampW
        // is still -1 the range would be 0 to -2.
        _playerX = SolterexCloud.instance.random.getRandomInt(0, _stampW - 1, "levelgen");
        _endX = SolterexCloud.instance.random.getRandomInt(0, _stampW - 1, "levelgen");
    }
}
