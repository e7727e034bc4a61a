/*
 * Registry of prototype packets keyed by packet id, used to build packets from their data string,
 * plus a table of per-id encryption and resend flags. Allocate asks the registered prototype to
 * unmarshal the data, so each prototype acts as a factory for its id.
 */
using System.Collections.Generic;
using Packet;
using Packet.Base;
using Network.Base;


namespace Network.Packet
{
    public class PacketManager : IPacketManager
    {
        private Dictionary<ePacketId, IPacket> PacketCreator { get; set; }
        private Dictionary<ePacketId, PacketConstraintInfo> PacketConstraintInfoMap { get; set; }

        public PacketManager()
        {
            PacketCreator = new Dictionary<ePacketId, IPacket>();
            PacketConstraintInfoMap = new Dictionary<ePacketId, PacketConstraintInfo>();
        }

        /// <summary>
        /// A second prototype for an id already registered is ignored without any signal.
        /// </summary>
        public void AddPacketCreator(IPacket packetCreator)
        {
            if (PacketCreator.ContainsKey(packetCreator.GetPacketId()) == true)
            {
                return;
            }

            PacketCreator.Add(packetCreator.GetPacketId(), packetCreator);
        }

        public IPacket Allocate(ePacketId packetId, string data)
        {
            if (PacketCreator.ContainsKey(packetId) == false)
            {
                return null;
            }

            return PacketCreator[packetId].Unmarshal(data);
        }

        /// <summary>
        /// Uses Dictionary.Add, so registering flags twice for one id throws ArgumentException,
        /// unlike AddPacketCreator.
        /// </summary>
        public void AddPacketConstraintInfo(ePacketId packetId, bool isEncrypted, bool isResend)
        {
            PacketConstraintInfoMap.Add(packetId, new PacketConstraintInfo(isEncrypted, isResend));
        }

        /// <summary>
        /// Returns null when no flags were registered for the id.
        /// </summary>
        public PacketConstraintInfo FindPacketConstraintInfo(ePacketId packetId)
        {
            PacketConstraintInfo packetConstraintInfo = null;
            if (PacketConstraintInfoMap.TryGetValue(packetId, out packetConstraintInfo) == false)
            {
                return null;
            }

            return packetConstraintInfo;
        }
    }
}
