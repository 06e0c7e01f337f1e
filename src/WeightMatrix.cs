using System.Collections.Generic;

/// <summary>
/// A world's weight table for one WORLD_WEIGHT_TYPE, given as alternating entry and weight values:
/// (0, 100, 1, 10) weights entry 0 by 100 and entry 1 by 10. A repeated entry keeps its last
/// weight, and a trailing entry with no weight is ignored.
/// </summary>
public class WeightMatrix
{
	private Dictionary<int, int> _weights;

	public WeightMatrix( params int[] pParams )
	{
		_weights = new Dictionary<int, int>();

		for( int i = 0; i+1 < pParams.Length; i += 2 )
			_weights[ pParams[i] ] = pParams[i+1];
	}

	public void dispose()
	{
		_weights = null;
	}

	public Dictionary<int, int> weights { get { return _weights; } }
}
