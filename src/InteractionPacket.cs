/// <summary>
/// What one entity hands another through takeInteraction: a type and keyed values, read with the
/// typed getters of WMDictionary (data.getFloat("dmg")).
/// </summary>
public class InteractionPacket
{
	public INTERACTION type;
	public WMDictionary<string, object> data;

	public InteractionPacket( INTERACTION pType )
	{
		type = pType;
		data = new WMDictionary<string, object>();
	}

	/// <summary>
	/// pKeysAndValues alternate key, value: pass(INTERACTION.DAMAGE, "dmg", 2f, "angle", 90f).
	/// </summary>
	public static InteractionPacket pass( INTERACTION pType, params object[] pKeysAndValues )
	{
		InteractionPacket tPacket = new InteractionPacket( pType );
		for( int i = 0; i + 1 < pKeysAndValues.Length; i += 2 )
			tPacket.data[ (string)pKeysAndValues[i] ] = pKeysAndValues[i + 1];
		return tPacket;
	}
}
