/// <summary>
/// One cell of a ContiguousChunk. isChecked marks a cell whose neighbours the flood fill has
/// already visited.
/// </summary>
public class ContiguousPoint
{
	public int x;
	public int y;
	public bool isChecked;

	public ContiguousPoint( int pX, int pY )
	{
		x = pX;
		y = pY;
		isChecked = false;
	}
}
