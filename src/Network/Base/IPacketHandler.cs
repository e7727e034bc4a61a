/*
 * One Execute call receives an IPeer and an IPacket.
 */
using Packet.Base;

namespace Network.Base
{
    public interface IPacketHandler
    {
        void Execute(IPeer peer, IPacket packet);
    }
}
