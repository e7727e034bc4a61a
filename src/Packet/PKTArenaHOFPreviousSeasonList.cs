/*
 * Request packet for a page of the previous season's hall of fame. The start rank and count
 * default to 0, and the calculation time defaults to DateTime.MinValue. It is serialized as JSON
 * by JsonFx under its packet id.
 */
namespace Packet
{
    using System;
    using JsonFx.Json;
    using Packet.Base;

    public class PKTArenaHOFPreviousSeasonList : JSONWebPacketBase
    {
        #region public constructor

        public PKTArenaHOFPreviousSeasonList()
        {
            FindStartRank           = 0;
            FindCount               = 0;
            // MinValue gives an unset time a defined serialized value.
            CalculateDateTime       = DateTime.MinValue;
        }
        #endregion public constructor

        #region public property

        public Int32 FindStartRank { get; set; }
        public Int32 FindCount { get; set; }
        public DateTime CalculateDateTime { get; set; }
        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaHOFPreviousSeasonList;
        }

        public override String Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(String data)
        {
            // Returns a new deserialized object.
            var result = JsonReader.Deserialize<PKTArenaHOFPreviousSeasonList>(data);
            return result;
        }

        #endregion public method
    }
}
