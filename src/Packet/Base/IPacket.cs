/*
 * Packets convert to and from strings, and creators rebuild a packet of their id from a string.
 */
namespace Packet.Base
{
    public interface IPacket
    {
        ePacketId GetPacketId();
        string Marshal();
        IPacket Unmarshal(string data);
    }

    public interface IPacketCreator
    {
        ePacketId GetPacketId();
        IPacket Unmarshal(string data);
    }
}
