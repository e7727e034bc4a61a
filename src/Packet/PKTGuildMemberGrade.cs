/*
 * A JSON request packet naming a guild member's account serial and the grade to assign; it
 * serializes itself with JsonFx and reports PKTGuildMemberGrade as its packet ID.
 */
using Packet.Base;
using VELDANIA;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberGrade : JSONWebPacketBase
    {
        public PKTGuildMemberGrade()
        {
            MemberAccountSN = 0;
            // Defaults to eGuildGrade.Max until the caller sets a grade.
            MemberGrade = eGuildGrade.Max;
        }

        public long MemberAccountSN { get; set; }      //! 계정 SN
        public eGuildGrade MemberGrade { get; set; }   //! 길드원 등급

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberGrade;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberGrade>(data);
        }
	}
}
