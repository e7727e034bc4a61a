/*
 * Request packet naming the arena opponent whose skills are wanted, by serial number and account
 * id; it serializes itself with JsonFx and deserializes JSON into a new instance.
 */
namespace Packet
{
    public class PKTArenaOpponentSkillList : Packet.Base.JSONWebPacketBase
    {
        public long OpponentAccountSN { get; set; }
        public string OpponentAccountId { get; set; }

        /// <summary>
        /// Both identifiers start at 0 and empty until the caller sets them.
        /// </summary>
        public PKTArenaOpponentSkillList()
            : base()
        {
            OpponentAccountSN = 0;
            OpponentAccountId = string.Empty;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaOpponentSkillList;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaOpponentSkillList>(data);
        }
    }
}
