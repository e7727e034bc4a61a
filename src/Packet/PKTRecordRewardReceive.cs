/*
 * Request packet for receiving one record reward, picked by type and index. JsonFx writes every
 * public property to JSON, and Unmarshal returns a new deserialized instance instead of filling
 * this one.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTRecordRewardReceive : Packet.Base.JSONWebPacketBase
    {
        public PKTRecordRewardReceive() : base()
        {
            // Stays at the Max member, not a concrete reward type, until the caller sets it.
            RecordRewardType = DataType.eRecordRewardType.Max;
            RecordRewardIndex = 0;
        }

        public Packet.DataType.eRecordRewardType RecordRewardType { get; set; }
        public int RecordRewardIndex { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTRecordRewardReceive;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTRecordRewardReceive>(data);
        }
    }
}
