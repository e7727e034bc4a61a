/*
 * Handles a skill-synthesis result. The packet is cast to PKTSkillSynthesisResult so its
 * ResultCode can be written into MessageManager.Message, and the packet is then forwarded to
 * NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSkillSynthesisResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTSkillSynthesisResult result = (PKTSkillSynthesisResult)packet;
            MessageManager.Message = String.Format("PKTSkillSyntheticResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
