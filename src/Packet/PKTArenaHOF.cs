/*
 * Request packet for a page of the arena hall of fame, with a start rank and count that default to
 * 0. It is converted to and from JSON with JsonFx and identified by its ePacketId value.
 */
namespace Packet
{
    using System;
    using JsonFx.Json;
    using Packet.Base;

    public class PKTArenaHOF : JSONWebPacketBase
    {
        #region public constructor

        public PKTArenaHOF()
        {
            FindStartRank = 0;
            FindCount = 0;
        }
        #endregion public constructor

        #region public property

        public Int32 FindStartRank { get; set; }
        public Int32 FindCount { get; set; }
        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaHOF;
        }

        public override String Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(String data)
        {
            // Builds a new instance from the text; this instance is not modified.
            var result = JsonReader.Deserialize<PKTArenaHOF>(data);
            return result;
        }

        #endregion public method
    }
}
