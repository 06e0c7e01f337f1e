/*
 * Base for level layout builders. A stamp grid is sized by calcCompleteMapSize, a start and exit
 * column come from calcPlayerStartAndExit, and two passes work on the map data. The base gives a
 * 1×1 grid, start and exit at column 1, and empty passes. Until the calc methods run, every getter
 * returns -1.
 */
using System.Collections.Generic;

public class ProceduralBuilderBase {
    protected int _stampW;
    protected int _stampH;

    protected int _playerX;
    protected int _endX;

    public ProceduralBuilderBase() {
        _stampW = -1;
        _stampH = -1;
        _playerX = -1;
        _endX = -1;
    }
    public virtual void dispose() { }

    public int stampW { get { return _stampW; } }
    public int stampH { get { return _stampH; } }
    public int playerX { get { return _playerX; } }
    public int endX { get { return _endX; } }

    public virtual void calcCompleteMapSize() {
        _stampW = 1;
        _stampH = 1;
    }
    public virtual void runFirstPass(ProceduralMapData pData, StampDef[] pStampArray, Dictionary<TILE_TYPES, int> pIndexes) { }
    public virtual void calcPlayerStartAndExit() {
        _playerX = 1;
        _endX = 1;
    }
    public virtual void runSecondPass(ProceduralMapData pData, StampDef[] pStampArray, Dictionary<TILE_TYPES, int> pIndexes) { }

    protected void _logProcess(string pLog) {
    }
}
