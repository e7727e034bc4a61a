/*
 * Describes the client's report that an ordeal tower stage has stopped (how it stopped, the clear
 * time and a market type) and converts it to and from JSON with JsonFx.
 */
using Packet.Base;
using Packet.Define;
using Packet.Data;
using Packet.DataType;

namespace Packet
{
    public class PKTOrdealTowerStop : JSONWebPacketBase
    {
        public eStageStopType StageStopType { get; set; }
        public int StageClearTime { get; set; }
        public eMarketType MarketType { get; set; }

        public PKTOrdealTowerStop()
        {
            // Both enum properties default to their Max member rather than their first, so a
            // sender that never sets them reports Max.
            StageStopType = eStageStopType.Max;
            StageClearTime = 0;
            MarketType = eMarketType.Max;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTOrdealTowerStop;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTOrdealTowerStop>( data );
        }
    }
}
