/*
 * Handles a taboo-tower stop result. Its ResultCode is written into MessageManager.Message before
 * the packet is forwarded to NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTTabooTowerStopResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            // An exception from this cast stops the packet from being forwarded.
            PKTTabooTowerStopResult result = (PKTTabooTowerStopResult)packet;
            MessageManager.Message = String.Format("PKTTabooTowerStopResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
