/*
 * Handles a skill-unequip result. It casts the packet to PKTSkillUnequipResult, puts its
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
    public class PKTSkillUnequipResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTSkillUnequipResult result = (PKTSkillUnequipResult)packet;
            MessageManager.Message = String.Format("PKTSkillUnequipResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
