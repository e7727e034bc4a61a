/*
 * Request packet whose only field of its own is PeerAccountSN, a long that defaults to 0. Marshal
 * writes it as JSON with JsonFx, and Unmarshal returns a new PKTGuildJoinReject parsed from a
 * string, leaving this one untouched.
 */
namespace Packet {

    public class PKTGuildJoinReject
        : Base.JSONWebPacketBase {

        public PKTGuildJoinReject() {

            this.PeerAccountSN = 0;
        }

        public long PeerAccountSN { get; set; }

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildJoinReject;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildJoinReject> (data);
        }
    }
}
