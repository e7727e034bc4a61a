/*
 * Maps each packet id to one handler and dispatches incoming packets to it. The first registration
 * for an id wins, and later Add calls for that id return false.
 */
using System.Collections.Generic;
using Packet;
using Packet.Base;
using Network.Base;


namespace Network.Packet
{
    public class PacketHandlerManager : IPacketHandlerManager
    {
        private Dictionary<ePacketId, IPacketHandler> PacketHandlerMap { get; set; }

        public PacketHandlerManager()
        {
            PacketHandlerMap = new Dictionary<ePacketId, IPacketHandler>();
        }

        public bool Add(ePacketId packetId, IPacketHandler packetHandler)
        {
            if (PacketHandlerMap.ContainsKey(packetId) == true)
            {
                return false;
            }

            PacketHandlerMap.Add(packetId, packetHandler);
            return true;
        }

        /// <summary>
        /// Returns false only when no handler is registered. The handler's own outcome is not
        /// reported, so true just means the handler was called.
        /// </summary>
        public bool Execute(IPeer peer, IPacket packet)
        {
            if (PacketHandlerMap.ContainsKey(packet.GetPacketId()) == false)
            {
                return false;
            }

            var packetHandler = PacketHandlerMap[packet.GetPacketId()];
            packetHandler.Execute(peer, packet);
            return true;
        }
    }
}
