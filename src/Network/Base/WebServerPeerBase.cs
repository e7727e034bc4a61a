/*
 * Base for peers that receive into a caller-supplied byte segment and process packets through an
 * explicit ExecutePacket call. It keeps the peer id, marshaller and crypto key. CryptoKey stays
 * null here, whereas the TCP peer base sets it to an empty string.
 */
using System;
using System.Net.Sockets;
using Packet.Base;
using Network.TCP;
using Network.Utility;


namespace Network.Base
{
    public abstract class WebServerPeerBase : IPeer
    {
        public string PeerId { get; set; }
        public IMarshaller Marshaller { get; set; }
        public string CryptoKey { get; set; }

        public abstract void Send(IPacket packet);

        public abstract bool Receive(ArraySegment<byte> receiveBuffer,
                                     int receiveBufferSize);

        public abstract bool ExecutePacket(IPacketManager packetManager,
                                           IPacketHandlerManager packetHandlerManager);

        public WebServerPeerBase(IMarshaller marshaller)
        {
            PeerId = string.Empty;
            Marshaller = marshaller;
        }

        public string GetPeerId()
        {
            return PeerId;
        }

        /// <summary>
        /// Same rule as the TCP peer: an empty id gives -1, and any other id must parse as a 64-bit
        /// integer or Convert.ToInt64 throws.
        /// </summary>
        public Int64 GetPeerIdByInt64()
        {
            if (string.Empty == PeerId)
            {
                return -1;
            }

            return Convert.ToInt64(PeerId);
        }

        public IMarshaller GetMarshaller()
        {
            return Marshaller;
        }

        public string GetCryptoKey()
        {
            return CryptoKey;
        }
    }
}
