/*
 * Forwards each receipt-verification result packet to NetworkManager.inst.RecvPacket without
 * casting or inspecting it.
 */
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTVerifyReceiptResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
