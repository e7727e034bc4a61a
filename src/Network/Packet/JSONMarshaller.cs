/*
 * Turns packets into strings and back. A crypto converter set after construction can transform the
 * text; without one, the text passes through unchanged. Unmarshal decrypts first and then lets the
 * packet manager build the packet for the id.
 */
using VELDANIA.Utility;
using Packet;
using Packet.Base;
using Network.Base;


namespace Network.Packet
{
    public class JSONMarshaller : IMarshaller
    {
        private ICryptoConverter CryptoConverter { get; set; }

        public JSONMarshaller()
        {
        }

        public void SetCryptoConverter(ICryptoConverter cryptoConverter)
        {
            CryptoConverter = cryptoConverter;
        }
            
        public string Marshal(IPacket packet, string cryptoKey)
        {
            // The converter is applied only if SetCryptoConverter was called, and the key is
            // passed through as given.
            if (CryptoConverter != null)
            {
                return CryptoConverter.Encrypt(cryptoKey, packet.Marshal());
            }

            return packet.Marshal();
        }

        /// <summary>
        /// Returns null when the packet manager has no creator for packetId.
        /// </summary>
        public IPacket Unmarshal(ePacketId packetId, string packetData, string cryptoKey, IPacketManager packetManager)
        {
            string plainPacketData = packetData;

            if (CryptoConverter != null)
            {
                plainPacketData = CryptoConverter.Decrypt(cryptoKey, packetData);
            }

            return packetManager.Allocate(packetId, plainPacketData);
        }
    }
}
