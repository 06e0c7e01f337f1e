/*
 * Contract for objects that write themselves to and read themselves back from binary streams.
 */
using System.IO;

public interface ISaveData
{
    void toBytes(BinaryWriter pWriter);
    void fromBytes(BinaryReader pReader);
    void dispose();
}
