/*
 * Asks the server to extend the item storage slot count. It declares no properties of its own, so
 * only inherited members can appear in its JSON, which JsonFx writes and reads.
 */
using Packet.Base;

namespace Packet
{
	//----------------------------------------------
	public class PKTItemStorageSlotCountExtend : JSONWebPacketBase
	{
		// message PKTItemStorageSlotCountExtend : IPacket
		//{
		//
		//}

		//----------------------------------------------
		public PKTItemStorageSlotCountExtend()
		{
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemStorageSlotCountExtend;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			// With no declared properties, the written JSON holds only what the serializer finds
			// on the base type.
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTItemStorageSlotCountExtend>(data);
		}

	}
}
