/*
 * Handles a skill-transcend result by writing its ResultCode to MessageManager.Message before
 * forwarding the packet to NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSkillTranscendResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            // The cast throws if another packet type reaches this handler, and then nothing is
            // forwarded.
            PKTSkillTranscendResult result = (PKTSkillTranscendResult)packet;
            MessageManager.Message = String.Format("PKTSkillTranscendResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
