using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSaySystemNotifyResultHandler : IPacketHandler
    {
        /// <summary>
        /// A system notice pushed by the chat server, with no request behind it.
        /// </summary>
        public void Execute(IPeer peer, IPacket packet)
        {
            MonoSingleton<DataManager, DontDestroyable>.inst.RecvPkt_SystemNotify(packet);
        }
    }
}
