using System;
using Network.Base;
using Packet;
using Packet.Base;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTWeeklyMazeStartResultHandler : IPacketHandler
    {
        /// <summary>
        /// Only logs the result code; this handler makes no call to NetworkManager.
        /// </summary>
        public void Execute(IPeer peer, IPacket packet)
        {
            PKTWeeklyMazeStartResult result = (PKTWeeklyMazeStartResult)packet;
            MessageManager.Message = String.Format("PKTWeeklyMazeStartResultHandler =====> ResultCode: {0}", result.ResultCode.ToString());               
        }
    }
}
