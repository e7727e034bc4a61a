/*
 * Passes each skill-storage data-load result packet straight to NetworkManager.inst.RecvPacket.
 * Nothing is cast, read or written here.
 */
using Network.Base;
using Packet;
using Packet.Base;
using DORTATIA;

namespace ClientNetworkLib.PacketHandler
{
    public class PKTSkillStorageDataLoadResultHandler : IPacketHandler
    {
        public void Execute(IPeer peer, IPacket packet)
        {
            NetworkManager.inst.RecvPacket(packet);
        }
    }
}
