// SEEDED RANDOM
// If you ever need to make some pseudo random numbers in a more dynamic way, you can 
// always set seed from outside.


public class WMSeededRandom
{
	private int _seed;
	
	public WMSeededRandom(int pSeed = 1)
	{
		_seed = pSeed;
	}
	
	public int seed
	{
		get { return _seed; }
		
		set 
		{
			// A zero seed would stay zero forever, so 1 is used instead.
			if (value == 0)
			{
				_seed = 1;
				return;
			}
			
			// Seeding advances the state once, dropping the first output.
			_seed = value; _randomInt(); 
		}
	}
	
	private int _randomInt()
	{
		return (_seed = _seed * 16807 % int.MaxValue) & 0x3fffffff;
	}
	
	public double random()
	{
		return _randomInt() / (double)0x3fffffff;
	}
}
