/*
 * Request packet naming the arena opponent to visit, by serial number and account id; it
 * serializes itself with JsonFx and deserializes JSON into a new instance.
 */
namespace Packet
{
    public class PKTArenaOpponentVisit : Packet.Base.JSONWebPacketBase
    {
        public long OpponentAccountSN { get; set; }
        public string OpponentAccountId { get; set; }

        /// <summary>
        /// Both identifiers start at 0 and empty until the caller sets them.
        /// </summary>
        public PKTArenaOpponentVisit()
            : base()
        {
            OpponentAccountSN = 0;
            OpponentAccountId = string.Empty;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaOpponentVisit;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaOpponentVisit>(data);
        }
    }
}
