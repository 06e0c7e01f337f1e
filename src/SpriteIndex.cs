/// <summary>
/// Where a SPRITE lives: the resource path of its sheet and its frame in that sheet's LoadAll
/// array.
/// </summary>
public class SpriteIndex
{
	public string path;
	public int index;

	public SpriteIndex(string pPath, int pIndex)
	{
		path = pPath;
		index = pIndex;
	}
}
