/*
 * A JSON request packet asking for a guild member's skill list by account serial and guild serial,
 * both zero by default; it serializes itself with JsonFx and reports its own packet ID.
 */
using Packet.Base;
using VELDANIA;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberSkillList : JSONWebPacketBase
    {
        public PKTGuildMemberSkillList()
        {
            MemberAccountSN = 0;
            Guild_SN = 0;
        }

        public long MemberAccountSN { get; set; }      //! 계정 SN
        public long Guild_SN { get; set; }             //! 길드 SN
        
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberSkillList;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberSkillList>(data);
        }
	}
}
