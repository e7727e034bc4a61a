using System;
using Network.Base;
using Packet;
using Packet.Base;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTWeeklyMazeStopResultHandler : IPacketHandler
    {
        /// <summary>
        /// Only logs the result code; no NetworkManager call is made here.
        /// </summary>
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTWeeklyMazeStopResult result = (PKTWeeklyMazeStopResult)packet;
            MessageManager.Message = String.Format("PKTWeeklyMazeStopResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());
        }
    }
}
