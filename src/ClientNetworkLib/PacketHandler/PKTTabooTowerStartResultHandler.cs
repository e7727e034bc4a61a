/*
 * Handles a taboo-tower start result. It casts the packet to PKTTabooTowerStartResult, writes its
 * ResultCode into MessageManager.Message, then forwards the packet to
 * NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTTabooTowerStartResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTTabooTowerStartResult result = (PKTTabooTowerStartResult)packet;
            MessageManager.Message = String.Format("PKTTabooTowerStartResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            // This line runs only if the cast above succeeded.
            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
