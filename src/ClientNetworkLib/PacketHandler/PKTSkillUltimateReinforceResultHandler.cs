/*
 * Handles an ultimate-skill reinforce result. Its ResultCode is formatted into
 * MessageManager.Message, and the packet is then handed on to NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSkillUltimateReinforceResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            // The cast is needed only to read ResultCode; the uncast packet is what gets
            // forwarded.
            PKTSkillUltimateReinforceResult result = (PKTSkillUltimateReinforceResult)packet;
            MessageManager.Message = String.Format("PKTSkillUltimateReinforceResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
