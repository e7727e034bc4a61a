/*
 * Request to evolve the item in one storage slot using the item in a second, material slot,
 * converted to and from JSON; both slot ids start at 0.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;

namespace Packet
{
	public class PKTItemEvolution : JSONWebPacketBase
	{
		public PKTItemEvolution()
		{
			SourceItemStorageSlotId = 0;
			MaterialItemStorageSlotId = 0;
		}

		public int SourceItemStorageSlotId { get; set; }
		public int MaterialItemStorageSlotId { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemEvolution;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize< PKTItemEvolution >(data);
		}
	}
}
