/*
 * Registers an IPacketHandler per ePacketId and executes a packet for a peer.
 */
using Packet;
using Packet.Base;

namespace Network.Base
{
    public interface IPacketHandlerManager
    {
        bool Add(ePacketId packetId, IPacketHandler packetHandler);
        bool Execute(IPeer peer, IPacket packet);
    }
}
