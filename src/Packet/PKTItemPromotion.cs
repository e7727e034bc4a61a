/*
 * Request to promote the item in one storage slot, converted to and from JSON; the slot id starts
 * at 0.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;

namespace Packet
{
	public class PKTItemPromotion : JSONWebPacketBase
	{
		public PKTItemPromotion()
		{
			ItemStorageSlotId = 0;
		}

		public int ItemStorageSlotId { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemPromotion;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize< PKTItemPromotion >(data);
		}
	}
}
