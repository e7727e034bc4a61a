/*
 * Request packet for loading stage constraint data, sending a LastIndex that starts at 0. The
 * matching result returns TotalIndex, LastIndex and a constraint map. JsonFx serializes the
 * packet, and Unmarshal returns a new instance.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTStageConstraintDataLoad : Packet.Base.JSONWebPacketBase
    {
        public PKTStageConstraintDataLoad() : base()
        {
            LastIndex = 0;
        }

        public int LastIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTStageConstraintDataLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTStageConstraintDataLoad>(data);
        }
    }
}
