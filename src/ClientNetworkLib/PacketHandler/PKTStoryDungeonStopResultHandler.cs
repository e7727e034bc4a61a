/*
 * Handles a story-dungeon stop result the same way as the start result. ResultCode goes to
 * MessageManager.Message first, then the packet goes to NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTStoryDungeonStopResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTStoryDungeonStopResult result = (PKTStoryDungeonStopResult)packet;
            MessageManager.Message = String.Format("PKTStoryDungeonStopResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
