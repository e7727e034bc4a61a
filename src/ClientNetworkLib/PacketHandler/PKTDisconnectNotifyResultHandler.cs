using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTDisconnectNotifyResultHandler : IPacketHandler
    {
        /// <summary>
        /// A notice pushed by the chat server; nothing in the game takes it, so it is only logged.
        /// </summary>
        public void Execute(IPeer peer, IPacket packet)
        {
            MessageManager.Message = System.String.Format("PKTDisconnectNotifyResultHandler =====> ResultCode: {0}", ((PKTDisconnectNotifyResult)packet).ResultCode.ToString());
        }
    }
}
