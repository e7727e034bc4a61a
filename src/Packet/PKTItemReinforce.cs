/*
 * Request to reinforce the item in one storage slot using the items in a list of material slots,
 * converted to and from JSON.
 */
using JsonFx.Json;
using System.Collections.Generic;
using Packet.Base;
using VELDANIA;

namespace Packet
{
	public class PKTItemReinforce : JSONWebPacketBase
	{
		public PKTItemReinforce()
		{
			SourceItemStorageSlotId = 0;
			// The list starts empty, not null, so callers can add material slot ids directly.
			MaterialItemStorageSlotIdList = new List<int>();
		}

		public int SourceItemStorageSlotId { get; set; }
		public List<int> MaterialItemStorageSlotIdList { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemReinforce;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize< PKTItemReinforce >(data);
		}
	}
}
