/*
 * Execute ignores the peer argument and forwards the packet as is to the shared
 * NetworkManager.inst.RecvPacket.
 */
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTGuildMatchUpDeckInitializeResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
