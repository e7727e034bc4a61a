/*
 * Request packet carrying a single int Level, 0 by default. Marshal serializes it to JSON with
 * JsonFx, and Unmarshal parses a string into a new instance.
 */
namespace Packet {

    public class PKTGuildLevel
        : Base.JSONWebPacketBase {

        public PKTGuildLevel() {

            this.Level = 0;
        }

        public int Level { get; set; }

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildLevel;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildLevel> (data);
        }
    }
}
