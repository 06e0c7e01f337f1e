/*
 * Dictionary subclass whose typed getters return a default for a missing key instead of throwing:
 * 0, false, an empty string, null, or a default struct. Present values are read through Convert,
 * an as-cast, or an unboxing cast.
 */
using System;
using System.Collections.Generic;

public class WMDictionary<TKey,TValue>: Dictionary<TKey,TValue>
{
    public WMDictionary():base(){   }

    public float getFloat( TKey pKey )
    {
        if( !ContainsKey( pKey ) ){ return 0; }
        return Convert.ToSingle( this[pKey] );
    }

    public bool getBool( TKey pKey )
    {
        if( !ContainsKey( pKey ) ){ return false; }
        return Convert.ToBoolean( this[pKey] );
    }

    public string getString( TKey pKey )
    {
        if( !ContainsKey( pKey ) ){ return string.Empty; }
        return Convert.ToString( this[pKey] );
    }

    public int getInt( TKey pKey )
    {
        if( !ContainsKey( pKey ) ){ return 0; }
        return Convert.ToInt32( this[pKey] );
    }

    public R getObject<R>( TKey pKey ) where R:class
    {
        if( !ContainsKey( pKey ) ){ return null; }
        // A value of another reference type also gives null.
        return this[ pKey ] as R;
    }

    public R getValue<R>( TKey pKey ) where R:struct
    {
        if( !ContainsKey( pKey ) ){ return new R(); }
        // The unboxing cast needs the stored value to be exactly R; for example, an int read as
        // float throws InvalidCastException.
        return (R)(object)this[ pKey ];
    }    

    public object getObject( TKey pKey )
    {
        // Uses the plain indexer, so a missing key throws KeyNotFoundException, unlike the getters
        // above.
        return this[ pKey ];
    }
}
