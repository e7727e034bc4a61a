/*
 * Handles a skill-storage slot-extension result. It records the ResultCode in
 * MessageManager.Message, then forwards the packet unchanged to NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSkillStorageSlotCountExtendResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            // A packet of any other type makes this cast throw, and then RecvPacket is never
            // reached.
            PKTSkillStorageSlotCountExtendResult result = (PKTSkillStorageSlotCountExtendResult)packet;
            MessageManager.Message = String.Format("PKTSkillStorageCountExtendResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
