/*
 * Provides random floats, ints, bools and strings, plus weighted picks. Every draw goes through
 * randomDouble. For the empty session name it uses one shared unseeded System.Random; for a name
 * given to setSeed it uses that name's WMSeededRandom. Weighted picks keep one WeightTracker per
 * id: startWeight or addWeight creates it, addWeight fills it, getWeight draws from it and
 * endWeight drops it. Seed names and weight ids are kept in separate dictionaries, so the same
 * string can name both without conflict.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class WMRandom
{
	/// <summary>
	/// An empty weight id is mapped to this key, so "" and "def" address the same weight session.
	/// </summary>
	private const string _DEFAULT_SESSION = "def";
	
	private Dictionary<string, WeightTracker> _sessions;
	/// <summary>
	/// Only names passed to setSeed get an entry here; draws for any other non-empty name fall back
	/// to _random.
	/// </summary>
	private Dictionary<string, WMSeededRandom> _randomSeeds;
	
	private System.Random _random;
	
	public WMRandom()
	{
		_random				= new System.Random();
		_sessions			= new Dictionary<string, WeightTracker>();
		_randomSeeds		= new Dictionary<string, WMSeededRandom>();
	}
	
	// ----------------------------------
	// SEEDED RANDOM
	// ----------------------------------
	
	public void setSeed(string pSession, int pSeed)
	{
		// The empty name is reserved for the unseeded generator, so it cannot be seeded.
		if (pSession == string.Empty)
		{
			Debug.Log("[WMRandom](setSeed) Cannot set seed for default session.");
			return;
		}
		
		// The entry is created with a placeholder seed, then given the real one through the seed
		// setter, which also advances the generator once.
		if (!_randomSeeds.ContainsKey(pSession))
			_randomSeeds[pSession] = new WMSeededRandom(1);
		
		_randomSeeds[pSession].seed = pSeed;
	}
	
	public float random(string pSession = "")
	{
		return (float)randomDouble(pSession);
	}
	
	public double randomDouble(string pSession = "")
	{
		if (pSession == string.Empty)
			return _random.NextDouble();
		
		// An unknown name logs a message and still returns an unseeded value rather than failing.
		if (!_randomSeeds.ContainsKey(pSession))
		{
			Debug.Log("[WMRandom](random) No seed set for session " + pSession);
			return _random.NextDouble();
		}
		
		return _randomSeeds[pSession].random();
	}
	
	// ----------------------------------
	// STANDARD RANDOM
	// ----------------------------------
	public float getRandomFloat(float pMin, float pMax, string pSession = "")
	{
		return pMin + random(pSession) * (pMax - pMin);
	}
	
	public bool getRandomBool(string pSession = "")
	{
		// A result of 0 from the inclusive 0..1 range means true, so each outcome has about even
		// odds.
		return getRandomInt(0, 1, pSession) == 0;
	}
	
	public int getRandomInt(int pMin, int pMax, string pSession = "")
	{
		// Adding 1 makes pMax inclusive. The float lies in [pMin, pMax + 1), and flooring gives
		// each integer an equal slice; for (0, 1), draws below 0.5 give 0 and the rest give 1.
		return Mathf.FloorToInt(getRandomFloat(pMin, pMax + 1, pSession));
	}
	
	public string getRandomString(int pLen, string pChars = "", string pSession = "")
	{
		if (pChars == string.Empty)
			pChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		
		string ret	= string.Empty;
		
		char[] chars = pChars.ToCharArray();
		
		for (int i = 0; i < pLen; i ++)
			ret += chars[getRandomInt(0, chars.Length - 1, pSession)];
		
		chars = null;
		
		return ret;
	}
	
	// ----------------------------------
	// WEIGHTED RANDOM
	// ----------------------------------
	
	public void startWeight(string pId = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		// An existing session is disposed and replaced, which discards all of its weights.
		if (_sessions.ContainsKey(pId))
		{
			_sessions[pId].dispose();
			_sessions[pId] = new WeightTracker();
		}
		else
			_sessions.Add(pId, new WeightTracker());
	}
	
	public void addWeight(object pObject, double pWeight, string pId = "", bool pClearSession = false)
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		// Creates the session on first use; pClearSession empties it before the new weight is
		// added.
		if (pClearSession || !_sessions.ContainsKey(pId))
			startWeight(pId);
		
		_sessions[pId].add(pObject, pWeight);
	}
	
	public void removeWeight(object pObject, string pId = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		if (!_sessions.ContainsKey(pId))
			return;
		
		_sessions[pId].remove(pObject);
	}
	
	public int getWeightSize(string pId = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		if (!_sessions.ContainsKey(pId))
			return 0;
		
		return _sessions[pId].count;
	}
	
	public T getWeight<T>(string pId = "", string pSeedSession = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		if (!_sessions.ContainsKey(pId))
		{
			Debug.Log("[WMWeight](getRandomObjectFromSession) No session named " + pId + " exists! Returning null.");
			return default(T);
		}
		
		// Scales a draw in [0,1) to the total weight, then walks the items, subtracting each
		// weight until the remainder falls inside one. With weights 2 and 3 and a draw of 0.5, val
		// is 2.5; it passes the first item, leaving 0.5, and picks the second.
		double val = _sessions[pId].totalValue;
		
		val *= randomDouble(pSeedSession);
		
		for (int i = 0; i < _sessions[pId].objects.Count; i ++)
		{
			double curWeight = _sessions[pId].values[i];
			
			// Because the comparison is strict, zero-weight items are never chosen; if every
			// weight is zero, the loop ends and default(T) is returned.
			if (val < curWeight)
				return (T)_sessions[pId].objects[i];
			else
				val -= curWeight;
		}
		
		Debug.Log("[WMWeight](getRandomObjectFromSession) Get object failed! We've got an error somewhere!");
		return default(T);
	}
	
	public void endWeight(string pId = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		if (!_sessions.ContainsKey(pId))
			return;
		
		_sessions[pId].dispose();
		_sessions.Remove(pId);
	}
	
	public bool weightContainsItem(object pObject, string pId = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		if (!_sessions.ContainsKey(pId))
			return false;
		
		return _sessions[pId].contains(pObject);
	}
	
	public List<object> weightList(string pId = "")
	{
		if (pId == string.Empty)
			pId = _DEFAULT_SESSION;
		
		if (!_sessions.ContainsKey(pId))
			return null;
		
		// Returns the tracker's own list, not a copy, so changing it changes the session.
		return _sessions[pId].objects;
	}
}
