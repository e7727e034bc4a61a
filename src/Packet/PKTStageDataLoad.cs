/*
 * Request packet for loading stage data, carrying a LastIndex that starts at 0. The matching
 * result returns TotalIndex, LastIndex and a StageDataMap. JsonFx serializes all public
 * properties, and Unmarshal builds a new instance.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTStageDataLoad : Packet.Base.JSONWebPacketBase
    {
        public PKTStageDataLoad() : base()
        {
            LastIndex = 0;
        }

        public int LastIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTStageDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTStageDataLoad>(data);
        }
    }
}
