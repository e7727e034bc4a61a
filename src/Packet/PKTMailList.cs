/*
 * Requests the mail list from the server. It declares no properties, so only inherited members can
 * reach its JSON, which JsonFx writes and reads.
 */
using Packet.Base;

namespace Packet
{
	//------------------------------------------------
	public class PKTMailList : JSONWebPacketBase
	{
		// message PKTMailList : IPacket
		// {
		// }

		//----------------------------------------------
		public PKTMailList()
		{
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTMailList;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			// With nothing declared here, the output holds only what the serializer finds on the
			// base type.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTMailList>(data);
		}
	}
}
