/*
 * Request packet carrying a command type number and a command text, serialized to and from JSON.
 */
namespace Packet
{
    using Packet.Base;

    public class PKTTextCommandExecute : JSONWebPacketBase
    {
        public PKTTextCommandExecute()
        {
            // Starts at -1 rather than the int default of 0, so 0 is a type that must be set on
            // purpose.
            ServerCommandType = -1;
            ServerCommand = string.Empty;
        }

        public int ServerCommandType { get; set; }
        public string ServerCommand { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTTextCommandExecute;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new deserialized instance. ServerCommandType keeps -1 only if the JSON
            // leaves it out.
            return JsonFx.Json.JsonReader.Deserialize<PKTTextCommandExecute>(data);
        }
    }
}
