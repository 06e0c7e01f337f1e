/*
 * Builder that keeps the base 1×1 grid with start and exit at column 1; its second pass fills the
 * whole background layer with index -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProceduralBuilderSingleFill : ProceduralBuilderBase {

	public ProceduralBuilderSingleFill() : base() {
        
    }

    public override void runSecondPass(ProceduralMapData pData, StampDef[] pStampArray, Dictionary<TILE_TYPES, int> pIndexes) {
        LayerData layerBG = pData.layer[MAP_LAYER.BACKGROUND];
        layerBG.fillLayer(-1);
    }
}
