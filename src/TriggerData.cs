/// <summary>
/// One tile named by a stamp trigger. ProceduralMapData keeps them by id; TileCollisionMap reports
/// the player entering, staying on, leaving and interacting with them.
/// </summary>
public class TriggerData
{
	public string id;
	public WMIntPoint tilePos;

	public TriggerData( string pId, int pX, int pY )
	{
		id = pId;
		tilePos = new WMIntPoint( pX, pY );
	}
}
