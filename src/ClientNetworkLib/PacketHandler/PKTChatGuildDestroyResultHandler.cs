using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTChatGuildDestroyResultHandler : IPacketHandler
    {
        /// <summary>
        /// A chat server reply: it goes to the chat request's callback.
        /// </summary>
        public void Execute(IPeer peer, IPacket packet)
        {
            NetworkManager.inst.RecvChatPacket(packet);
        }
    }
}
