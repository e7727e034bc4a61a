/*
 * Handles a story-dungeon start result. It writes its ResultCode into MessageManager.Message, then
 * forwards the packet to NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTStoryDungeonStartResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            // The cast throws on a packet of another type, and then nothing is forwarded.
            PKTStoryDungeonStartResult result = (PKTStoryDungeonStartResult)packet;
            MessageManager.Message = String.Format("PKTStoryDungeonStartResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
