/*
 * Turns packets into strings and back under a key, with a settable crypto converter.
 */
using Packet;
using Packet.Base;

namespace Network.Base
{
    public interface IMarshaller
    {
        void SetCryptoConverter(ICryptoConverter cryptoConverter);
        string Marshal(IPacket packet, string cryptoKey);
        IPacket Unmarshal(ePacketId packetId, string packetData, string cryptoKey, IPacketManager packetManager);
    }
}
