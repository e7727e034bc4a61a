/*
 * A JSON request packet to visit a guild member, carrying the member's account serial and the
 * guild serial, both zero by default; it serializes itself with JsonFx.
 */
using Packet.Base;
using VELDANIA;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberVisit : JSONWebPacketBase
    {
        public PKTGuildMemberVisit()
        {
            MemberAccountSN = 0;
            Guild_SN = 0;
        }

        public long MemberAccountSN { get; set; }       //! 계정 SN
        public long Guild_SN { get; set; }    //! 길드 SN
        
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberVisit;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberVisit>(data);
        }
	}
}
