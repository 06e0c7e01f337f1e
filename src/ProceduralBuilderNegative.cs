/*
 * Carves walkable floor out of a background layer that starts fully filled with roof tiles. A
 * random walk from the player's stamp in the last stamp row turns tiles into floor until half to
 * seven tenths of the interior tile count has changed. Then every non-null stamp cell that still
 * has no floor gets a path dug from its centre toward the map middle, until the path meets floor
 * or the edge. Grid size and player column come from the base calc methods, which must run before
 * this pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProceduralBuilderNegative : ProceduralBuilderBasic {

	public ProceduralBuilderNegative(int pMinX, int pMaxX, int pMinY, int pMaxY) : base(pMinX, pMaxX, pMinY, pMaxY) { }

    public override void runSecondPass(ProceduralMapData pData, StampDef[] pStampArray, Dictionary<TILE_TYPES, int> pIndexes) {
        LayerData layerBG = pData.layer[MAP_LAYER.BACKGROUND];
        layerBG.fillLayer(pIndexes[TILE_TYPES.ROOF]);
        //Noodle a path to the start
        int lastX = _playerX * pData.def.stampX;
        int nextY = (_stampH - 1) * pData.def.stampY;
        int curX = lastX;
        int curY = nextY;
        // Target count of newly carved tiles. Example: a 34×26 layer has 32×24 = 768 interior
        // tiles, giving 384 up to about 537.
        int numLoops = Mathf.FloorToInt((layerBG.width - 2) * (layerBG.height - 2) * (0.5f + 0.2f*SolterexCloud.instance.random.random("levelgen")));
        int dir;
        while (numLoops > 0) {
            dir = SolterexCloud.instance.random.getRandomInt(1, 4, "levelgen");
            switch (dir) {
                case 1://up
                    curY--;
                    break;
                case 2://right
                    curX++;
                    break;
                case 3://down
                    curY++;
                    break;
                case 4://left
                    curX--;
                    break;
            }
            // A step below index 1 or past the last index puts the walker back on its previous
            // tile instead of clamping it.
            if (curX < 1 || curY < 1 || curX >= layerBG.width || curY >= layerBG.height) {
                curX = lastX;
                curY = nextY;
            }
            // Only tiles that actually change to floor count down numLoops, so revisits and
            // bounced steps do not use up the budget.
            if (layerBG.getTileIndex(curX, curY) != pIndexes[TILE_TYPES.FLOOR]) {
                layerBG.setTile(pData, curX, curY, pIndexes[TILE_TYPES.FLOOR]);
                numLoops--;
            }
            // Saves the last valid position for the bounce-back above.
            lastX = curX;
            nextY = curY;
        }
        //Place all setpieces
        bool completed;
        int stampMinX;
        int stampMaxX;
        int stampMinY;
        int stampMaxY;
        int steps;
        int midMapX = pData.widthInTiles / 2;
        int midMapY = pData.heightInTiles / 2;
        int dirX = 0;
        int dirY = 0;
        bool hitAxisX = false;
        bool hitAxisY = false;
        for (int s = 0; s < pStampArray.Length; s++) {
            if (pStampArray[s] == null) { continue; }//Skip the start & end stamps
            //Search into the level for floor
            completed = false;
            // Stamp index s runs row by row across _stampW columns. Example: s 5 with _stampW 4 is
            // column 1, row 1, so with 8×6 stamps its tiles span x 8–15 and y 6–11.
            stampMinX = (s % _stampW) * pData.def.stampX;
            stampMaxX = stampMinX + pData.def.stampX;
            stampMinY = Mathf.FloorToInt(s / _stampW) * pData.def.stampY;
            stampMaxY = stampMinY + pData.def.stampY;
            steps = 1;
            // A single floor tile inside the stamp is enough to count the setpiece as reachable.
            for (int i = stampMinY; i < stampMaxY; i++) {
                if (completed) { break; }
                for (int j = stampMinX; j < stampMaxX; j++) {
                    if (layerBG.getTileIndex(j, i) == pIndexes[TILE_TYPES.FLOOR]) {
                        completed = true;
                        break;
                    }
                }
            }
            if (!completed) {
                //Search randomly downwards for the floor
                int numRuns = 1000;
                _logProcess("[ProceduralBuilderNegative](runSecondPass) Setpiece is unreachable, searching for floor tiles.");
                // Digging starts at the stamp's centre tile.
                curX = stampMinX + Mathf.FloorToInt(pData.def.stampX / 2);
                curY = stampMinY + Mathf.FloorToInt(pData.def.stampY / 2);
                // Directions are fixed at the start: a tile before the middle moves forward, and a
                // tile at or past the middle moves back.
                dirX = (curX < midMapX) ? 1 : -1;
                dirY = (curY < midMapY) ? 1 : -1;
                hitAxisX = false;
                hitAxisY = false;
                do {
                    steps++;
                    // Even steps move vertically and odd steps horizontally, which gives a
                    // staircase path. Because steps starts at 1, the first move is vertical.
                    if (steps % 2 == 0) {
                        // The first axis to reach the middle stops there, and the skipped step
                        // still counts as a run. Reaching it sets the other axis's flag, so that
                        // axis may then pass the middle and keep going until it finds floor or the
                        // edge.
                        if (curY == midMapY && !hitAxisY) {
                            hitAxisX = true;
                            continue;
                        }
                        curY += dirY;
                    } else {
                        if (curX == midMapX && !hitAxisX) {
                            hitAxisY = true;
                            continue;
                        }
                        curX += dirX;
                    }
                    // At the border the search stops without carving that tile. Tiles already
                    // carved stay as a dead-end corridor.
                    if (curX < 1 || curX > pData.widthInTiles - 1 || curY < 1 || curY > pData.heightInTiles - 1) {
                        completed = true;
                        _logProcess("[ProceduralBuilderNegative](runSecondPass) Reached map edge, search failed.");
                    } else if (layerBG.getTileIndex(curX, curY) != pIndexes[TILE_TYPES.FLOOR]) {
                        // Each roof tile on the path becomes floor, so the path itself is walkable
                        // once it joins existing floor.
                        layerBG.setTile(pData, curX, curY, pIndexes[TILE_TYPES.FLOOR]);
                    } else {
                        completed = true;
                        _logProcess("[ProceduralBuilderNegative](runSecondPass) Found floor tile, took "+steps+" steps.");
                    }

                    // numRuns caps the search at roughly 1000 iterations, skipped steps included.
                    // This check only logs; the loop condition is what ends the search.
                    if (numRuns <= 0) {
                        _logProcess("[ProceduralBuilderNegative](runSecondPass) Ran out of time, search failed.");
                    }
                } while (!completed && numRuns-- > 0);
            }
        }
        layerBG = null;
    }
}
