/*
 * Handles the result of a skill sale. It casts the packet to PKTSkillSellResult, writes its
 * ResultCode into MessageManager.Message, then hands the same packet to
 * NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSkillSellResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTSkillSellResult result = (PKTSkillSellResult)packet;
            MessageManager.Message = String.Format("PKTSkillSellResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
