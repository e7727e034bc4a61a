/*
 * Tracks a packet sequence number together with the id and string data of a result packet.
 */
using System;

using Packet;

namespace Packet.Data.Redis
{
    public class PacketValidationRedisData
    {
        public Int32 PacketSequenceNo { get; set; }
        public ePacketId ResultPacketId { get; set; }
        public string ResultPacketData { get; set; }


        public PacketValidationRedisData()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Both helpers zero the sequence number, so after this call the sequence is 0, the id
            // is ePacketId.Max and the data is empty.
            InitializePacketSequence();
            InitializeResultPacket();
        }

        public void InitializePacketSequence()
        {
            PacketSequenceNo = 0;
        }

        /// <summary>
        /// Also zeroes the sequence number, so calling this alone resets the sequence as well as
        /// the stored result.
        /// </summary>
        public void InitializeResultPacket()
        {
            PacketSequenceNo = 0;
            ResultPacketId = ePacketId.Max;
            ResultPacketData = String.Empty;
        }
    }
}
