//Push 활성화 비활성화 변경 요청 패킷
namespace Packet
{
    using Packet.Base;
    using Packet.DataType;

    public class PKTPushAlarmChange : JSONWebPacketBase
    {
        /// <summary>
        /// Sets nothing, so PushAlarmType starts at the zero value of ePushAlarm until it is
        /// assigned.
        /// </summary>
        public PKTPushAlarmChange()
        {
        }

        public ePushAlarm PushAlarmType { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTPushAlarmChange;
        }

        public override string Marshal()
        {
            // Writes PushAlarmType as JSON, together with any public properties from the base
            // class.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance built from the JSON, not the object it is called on.
            return JsonFx.Json.JsonReader.Deserialize<PKTPushAlarmChange>(data);
        }
    }
}
