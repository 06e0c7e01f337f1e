/// <summary>
/// Handed to a pooled element through setReturnFunction; the element calls it from dispose to
/// go back to its pool instead of being destroyed.
/// </summary>
public delegate void CacheReturn<T>( T pElement );
