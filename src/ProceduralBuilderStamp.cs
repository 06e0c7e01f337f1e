public class ProceduralBuilderStamp : ProceduralBuilderBasic
{
    //Some classes might not need to override anything in here.

    public ProceduralBuilderStamp(int pMinX, int pMaxX, int pMinY, int pMaxY) : base(pMinX, pMaxX, pMinY, pMaxY)
    {
    }

    //The "runSecondPass" function is meant to be overridden with the desired procedural map's customized functionality.
    //Generally, the "runSecondPass" function goes unporcessed - it is used to just start fresh with a floor layer.
    public override void runSecondPass(ProceduralMapData pData, StampDef[] pStampArray, System.Collections.Generic.Dictionary <TILE_TYPES, int> pIndexes)
    {
        // The floor goes down before the FILL check, so every map gets a full floor layer even
        // when it has no FILL stamp.
        pData.layer[MAP_LAYER.BACKGROUND].fillLayer(pIndexes[TILE_TYPES.FLOOR]);

        //If the "ProceduralMapDef" that belongs to "ProceduralMapData" definitions has a valid stamp of "STAMP_TYPE.FILL",
        //attempt to populate the entire map with "FILL" stamps, if memory has not yet been allocated.
        //This is efficient for maps that have literally nothing placed initially,
        //as even checking if the stamp is already allocated costs some processing time.

        if (!pData.def.checkStamp(STAMP_TYPE.FILL))
        {
            // With no FILL stamp defined, every empty slot in pStampArray stays null.
            return;
        }

        for (int i = 0; i < pStampArray.Length; i++)
        {
            // Slots that already hold a stamp are kept; only null slots are filled.
            if (pStampArray[i] == null)
            {
                // Each empty slot is given the result of its own getStamp call.
                pStampArray[i] = pData.def.getStamp(STAMP_TYPE.FILL, false);
            }
        }
    }
}
