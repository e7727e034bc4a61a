/*
 * Handles a weekly-maze start result. It casts the packet to PKTWeeklyMazeStartResult and sets
 * MessageManager.Message from its ResultCode. The same packet then goes to
 * NetworkManager.inst.RecvPacket.
 */
using System;
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTWeeklyMazeStartResultHandler : IPacketHandler
    {
        /// <summary>
        /// Logs the result code, then forwards the packet.
        /// </summary>
        public void Execute(IPeer peer, IPacket packet)
        {
            // The cast throws if another packet type is routed here, and then RecvPacket is not
            // called. The message line also depends on this cast for ResultCode.
            PKTWeeklyMazeStartResult result = (PKTWeeklyMazeStartResult)packet;
            MessageManager.Message = String.Format("PKTWeeklyMazeStartResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());

            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
