/*
 * Request packet for a page of arena battle ranks. The caller sets the start rank, the count and
 * the top-ranker list time. Marshal and Unmarshal convert the whole object to and from JSON with
 * JsonFx, and GetPacketId supplies the numeric id written as the first text field.
 */
namespace Packet
{
    using System;
    using JsonFx.Json;
    using Packet.Base;

    public class PKTArenaBattleRankList : JSONWebPacketBase
    {
        #region public constructor

        /// <summary>
        /// Zero and DateTime.MinValue defaults mean properties left unset still serialize with
        /// defined values.
        /// </summary>
        public PKTArenaBattleRankList()
        {
            this.FindStartRank                  = 0;
            this.FindCount                      = 0;
            this.TopRankerListUpdateDateTime    = DateTime.MinValue;
        }
        #endregion public constructor

        #region public property

        public Int32 FindStartRank { get; set; }
        public Int32 FindCount { get; set; }
        public DateTime TopRankerListUpdateDateTime { get; set; }
        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaBattleRankList;
        }

        public override String Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(String data)
        {
            // Returns a new deserialized instance; the object this is called on is left unchanged.
            var result = JsonReader.Deserialize<PKTArenaBattleRankList>(data);
            return result;
        }

        #endregion public method
    }
}
