/*
 * Request packet whose only field of its own is PeerAccountSN, a long that defaults to 0. Marshal
 * writes it as JSON with JsonFx, and Unmarshal returns a new PKTGuildJoinPermit parsed from a
 * string, leaving this one untouched.
 */
namespace Packet {

    public class PKTGuildJoinPermit
        : Base.JSONWebPacketBase {

        public PKTGuildJoinPermit() {

            this.PeerAccountSN = 0;
        }

        public long PeerAccountSN { get; set; }

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildJoinPermit;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildJoinPermit> (data);
        }
    }
}
