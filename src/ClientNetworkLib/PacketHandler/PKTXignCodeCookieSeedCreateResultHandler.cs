/*
 * Forwards each XignCode cookie-seed creation result packet unchanged to
 * NetworkManager.inst.RecvPacket, without casting or reading it.
 */
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTXignCodeCookieSeedCreateResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
