/*
 * A JSON request packet carrying a guild name to check for repetition; the name starts as an empty
 * string rather than null, and JsonFx serializes the packet in both directions.
 */
using Packet.Base;

namespace Packet
{
    public class PKTGuildNameCheckRepetition : JSONWebPacketBase
    {
        public PKTGuildNameCheckRepetition()
        {
            GuildName = string.Empty;
        }
        
        public string GuildName { get; set; }       //! 중복 확인할 이름
        
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildNameCheckRepetition;
		}

		public override string Marshal()
		{
            return JsonFx.Json.JsonWriter.Serialize(this);
		}

        public override IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildNameCheckRepetition>(data);
        }
	}
}
