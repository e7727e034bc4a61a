/*
 * A JSON request packet asking for a guild member's item list, identified by the member's account
 * serial and the guild serial; both default to zero and the packet serializes itself with JsonFx.
 */
using Packet.Base;
using VELDANIA;
using Packet.DataType;

namespace Packet
{
    public class PKTGuildMemberItemList : JSONWebPacketBase
    {
        public PKTGuildMemberItemList()
        {
            MemberAccountSN = 0;
            Guild_SN = 0;
        }

        public long MemberAccountSN { get; set; }      //! 계정 SN
        public long Guild_SN { get; set; }             //! 길드 SN

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildMemberItemList;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMemberItemList>(data);
        }
	}
}
